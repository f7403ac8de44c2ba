using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selvolia.Reflection
{
    /// <summary>
    /// Contient des méthodes d'aide pour l'introspection.
    /// </summary>
    public class Reflector
    {
        /// <summary>
        /// Internal, so only this assembly can derive from Reflector; the members are static.
        /// </summary>
        internal Reflector()
        { }

        /// <summary>
        /// Retourne tout les attributs d'un type spécifié.
        /// </summary>
        /// <param name="_mi"><see cref="MemberInfo"/> sur lequel récupérer les attributes.</param>
        /// <param name="_attributeType"><see cref="Type"/> sur lequel récupérer les <see cref="Attribute"/>s.</param>
        /// <returns>Tout les attributs d'un type spécifié.</returns>
        public static Attribute[] GetAttributes(MemberInfo _mi, Type _attributeType)
        {
            var attributes = _mi.GetCustomAttributes(_attributeType, true);
            return attributes.Cast<Attribute>().ToArray();
        }

        /// <summary>
        /// Vérifie si le type spécifié implémente l'interface spécifiée.
        /// </summary>
        /// <param name="_type">Type qui doit implémenté l'interface spécifiée.</param>
        /// <param name="_interface">Interface à vérifié.</param>
        /// <returns>True si le type spécifié implémente l'interface spécifiée, False dans les autres cas.</returns>
        public static Boolean ImplementsInterface(Type _type, Type _interface)
        {
            // Goes through the TypeExtensions lookup on the full name, so a generic interface
            // given by its open definition does not match a closed one, whose full name includes
            // the type arguments.
            return TypeExtensions.GetInterface(_type, _interface.FullName, false) != null;
        }

        /// <summary>
        /// Vérifie si le type spécifié implémente l'interface spécifiée générique pour le tableau de type spécifié dans le bon ordre.
        /// </summary>
        /// <param name="_type">Type qui doit implémenté l'interface spécifiée.</param>
        /// <param name="_interface">Interface à vérifié.</param>
        /// <param name="_generics">Tableau ordonner des types génériques.</param>
        /// <returns>True si le type spécifié implémente l'interface spécifiée avec les types génériques dans le bon ordre, False dans les autres cas.</returns>
        public static Boolean ImplementsInterface(Type _type, Type _interface, Type[] _generics)
        {
            _type.ThrowIfNull("_type");
            _interface.ThrowIfNull("_interface");
            _generics.ThrowIfNull("_generics");
            if (_generics.Length == 0) { throw new ArgumentException("_generics ne peut pas être un tableau vide"); }

            // The type itself is tested first, so an interface type passed as _type can match
            // itself.
            return ImplementsInterfaceCore(_type, _interface, _generics) || _type.GetInterfaces().Any(i => ImplementsInterfaceCore(i, _interface, _generics));
        }

        private static Boolean ImplementsInterfaceCore(Type _type, Type _interface, Type[] _generics)
        {
            // Compares name and namespace, not type identity, so the open definition can be passed
            // as _interface. The argument order must match: IDictionary<String, Int32> does not
            // match { Int32, String }.
            if (_type.IsGenericType && _type.Name == _interface.Name && _type.Namespace == _interface.Namespace && _type.GetGenericArguments().CompareContentTo(_generics) == eContentComparable.Equal) { return true; } else { return false; }
        }

        /// <summary>
        /// Vérifie si le type spécifié hérite de la classe spécifiée.
        /// </summary>
        /// <param name="_type">Type qui doit implémenté la classe spécifiée.</param>
        /// <param name="_baseType">Classe à vérifié.</param>
        /// <returns>True si le type spécifié hérite de la classe spécifiée, False dans les autres cas.</returns>
        public static Boolean IsBaseType(Type _type, Type _baseType)
        {
            // Goes up the class chain only; interfaces are not considered, and a type is never its
            // own base.
            if (_type.BaseType == null) { return false; }
            if (_type.BaseType == _baseType) { return true; }

            return IsBaseType(_type.BaseType, _baseType);
        }

        /// <summary>
        /// Vérifie si le type spécifié hérite de la classe spécifiée générique pour le tableau de type spécifié dans le bon ordre.
        /// </summary>
        /// <param name="_type">Type dont on veux vérifié s'il hérite de <paramref name="_baseType"/> avec les types génériques.</param>
        /// <param name="_baseType">Classe à laquelle le type <paramref name="_type"/> doit hérité avec les types génériques.</param>
        /// <param name="_generics">Tableau ordonner des types génériques.</param>
        /// <returns>True si le type spécifié hérite de la classe spécifiée avec les types génériques dans le bon ordre, False dans les autres cas.</returns>
        public static Boolean IsBaseType(Type _type, Type _baseType, Type[] _generics)
        {
            _type.ThrowIfNull("_type");
            _baseType.ThrowIfNull("_baseType");
            _generics.ThrowIfNull("_generics");
            if (_generics.Length == 0) { throw new ArgumentException("_generics ne peut pas être un tableau vide"); }

            // Unlike the other overload, _type itself is tested before its bases, so it returns
            // true when _type is the closed generic asked for.
            if (_type.IsGenericType && _type.Name == _baseType.Name && _type.Namespace == _baseType.Namespace && _type.GetGenericArguments().CompareContentTo(_generics) == eContentComparable.Equal) { return true; }
            if (_type.BaseType == null) { return false; }
            return IsBaseType(_type.BaseType, _baseType, _generics);
        }
    }
}
