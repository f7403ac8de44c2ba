using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Selvolia.Reflection
{
    /// <summary>
    /// Contient des méthodes d'aide pour l'introspection d'une classe.
    /// </summary>
    public class PropertyReflector : Reflector
    {
        /// <summary>
        /// Vérifie si la valeur de la propriété spécifiée est égal à la valeur spécifiée dans le <see cref="DefaultValueAttribute"/> pour l'objet courant.
        /// </summary>
        /// <param name="_pi">Objet <see cref="PropertyInfo"/> représentatant la propriété sur l'objet.</param>
        /// <param name="_obj">Objet sur lequel vérifié l'info. de la propriété.</param>
        /// <returns><code>true</code> si la valeur est défaut, <code>false</code> dans le cas contraire.</returns>
        public static Boolean IsDefaultValue(PropertyInfo _pi, Object _obj)
        {
            // Throws if _obj is null or the property has no public getter.
            var value = GetValue(_pi, _obj);
            var defaultValue = GetDefaultValue(_pi);

            // Equals is called on the property value; boxed values of different types are not
            // equal, so an Int64 property against DefaultValue(0), which is Int32, returns false.
            if (value == null && defaultValue == null) { return true; }
            else if (value != null) { return value.Equals(defaultValue); }
            else { return false; }
        }

        /// <summary>
        /// Retourne la valeur de l'attribut <see cref="DefaultValue"/> sur l'objet <see cref="PropertyInfo"/> spécifié.<br />
        /// </summary>
        /// <param name="_pi">Objet <see cref="PropertyInfo"/> représentatant la propriété sur l'objet.</param>
        /// <returns>Valeur par défaut de l'objet PropertyInfo spécifié ou <code>null</code>.</returns>
        /// <remarks>Si l'objet PropertyInfo ne possède pas cette attribut, la valeur retournée est toujours <code>null</code> peut importe le type.<br />
        /// L'appelant doit toujours vérifié si la valeur retournée est null.</remarks>
        public static object GetDefaultValue(PropertyInfo _pi)
        {
            var obj = GetAttribute(_pi, typeof(DefaultValueAttribute)) as DefaultValueAttribute;
            if (obj == null) { return null; }
            else { return obj.Value; }
        }

        /// <summary>
        /// Falls back to interface properties so explicitly implemented members can be found. The
        /// first interface that has the name wins, in GetInterfaces order. A null _obj throws
        /// NullReferenceException.
        /// </summary>
        private static PropertyInfo GetPropertyInfo(String _propertyName, Object _obj)
        {
            var t = _obj.GetType();
            var pi = t.GetProperty(_propertyName);

            if (pi == null)
            {
                foreach (var i in t.GetInterfaces())
                {
                    pi = i.GetProperty(_propertyName);
                    if (pi != null) { break; }
                }
            }
            return pi;
        }

        /// <summary>
        /// Retourne la valeur de la propriété spécifiée sur l'objet spécifié.
        /// </summary>
        /// <param name="_propertyName">Nom de la propriété à lire la valeur.</param>
        /// <param name="_obj">Objet sur lequel récupérer la valeur.</param>
        /// <param name="defaultValue">Valeur retournée si une propriété intermédiaire est <code>null</code>.</param>
        /// <returns>Valeur de la propriété de l'objet spécifié.</returns>
        public static Object GetValue(String _propertyName, Object _obj, Object defaultValue = null)
        {
            if (String.IsNullOrEmpty(_propertyName)) { throw new ArgumentNullException("_propertyName"); }

            // Only the first segment is read here; the rest of the path is handled by recursion.
            // "A.B.C" reads A, then "B.C" on A's value.
            var mainProperty = _propertyName.Split('.')[0];
            var pi = GetPropertyInfo(mainProperty, _obj);

            if (pi == null) { throw new ArgumentException(String.Format("Il n'existe pas de propriété {0} sur l'objet {1}", mainProperty, _obj.GetType().Name)); }
            var value = GetValue(pi, _obj);
            var index = _propertyName.IndexOf('.');
            // With no dot, a null value is returned as is and defaultValue is not used.
            if (index == -1) { return value; }

            if (value == null)
            {
                // Stops the walk at a null link instead of throwing on the next segment.
                return defaultValue;
            }

            index = index + 1;
            // defaultValue is passed on, so a null found two or more levels down returns the
            // caller's default.
            return GetValue(_propertyName.Substring(index, _propertyName.Length - index), value, defaultValue);
        }

        /// <summary>
        /// Retourne la valeur de la propriété spécifiée sur l'objet spécifié.
        /// </summary>
        /// <param name="_obj">Objet sur lequel récupérer la valeur.</param>
        /// <param name="_pi">Objet <see cref="PropertyInfo"/> représentatant la propriété sur l'objet.</param>
        /// <returns>Valeur de la propriété de l'objet spécifié.</returns>
        public static Object GetValue(PropertyInfo _pi, Object _obj)
        {
            if (_obj == null) { throw new ArgumentNullException("_obj"); }
            if (_pi == null) { throw new ArgumentNullException("_pi"); }

            // GetGetMethod only returns public accessors, so a property without a public getter
            // gives null here and Invoke throws NullReferenceException.
            var getMethod = _pi.GetGetMethod();
            return getMethod.Invoke(_obj, new object[0]);
        }

        /// <summary>
        /// Change la valeur d'une propriété de l'objet spécifié
        /// </summary>
        /// <param name="_obj">Objet sur lequel modifier la propriété.</param>
        /// <param name="_propertyName">Nom de la propriété à modifier.</param>
        /// <param name="_value">Nouvelle valeur de la propriété.</param>
        public static void SetValue(Object _obj, String _propertyName, Object _value)
        {
            if (String.IsNullOrEmpty(_propertyName)) { throw new ArgumentNullException("_propertyName"); }

            // An unknown segment gives a null pi, which GetValue below reports as
            // ArgumentNullException.
            var mainProperty = _propertyName.Split('.')[0];
            var pi = GetPropertyInfo(mainProperty, _obj);
            // The current value is read before any write, so a property without a getter cannot be
            // set through this overload.
            var value = GetValue(pi, _obj);
            var index = _propertyName.IndexOf('.');
            if (index == -1) { SetValue(_obj, pi, _value); }
            else
            {
                index = index + 1;
                // The intermediate object is modified in place. If it is a struct, the boxed copy
                // gets the write and is then assigned back to the owner when it has a public setter.
                var inner = GetValue(pi, _obj);
                SetValue(inner, _propertyName.Substring(index, _propertyName.Length - index), _value);
                if (pi.PropertyType.IsValueType && pi.GetSetMethod() != null) { SetValue(_obj, pi, inner); }
            }
        }

        /// <summary>
        /// Change la valeur d'une propriété de l'objet spécifié
        /// </summary>
        /// <param name="_obj">Objet sur lequel modifier la propriété.</param>
        /// <param name="_pi">Objet <see cref="PropertyInfo"/> représentatant la propriété sur l'objet.</param>
        /// <param name="_value">Nouvelle valeur de la propriété.</param>
        public static void SetValue(Object _obj, PropertyInfo _pi, Object _value)
        {
            if (_obj == null) { throw new ArgumentNullException("_obj"); }
            if (_pi == null) { throw new ArgumentNullException("_pi"); }

            // The variable holds the public setter; a read-only property gives null and Invoke
            // throws.
            var getMethod = _pi.GetSetMethod();
            getMethod.Invoke(_obj, new object[] { _value });
        }

        /// <summary>
        /// Retourne l'attribut spécifié sur l'objet spécifié.
        /// </summary>
        /// <param name="_property">Propriété sur laquelle récupérer l'attribut.</param>
        /// <param name="_type">Type de l'attribut à récupérer.</param>
        /// <returns>Attribut spécifié sur l'objet spécifié s'il existe, <code><c>null</c></code> dans le cas contraire.</returns>
        public static Attribute GetAttribute(PropertyInfo _property, Type _type)
        {
            var attributes = _property.GetCustomAttributes(_type, true);
            // Returns null when there are several matches, not only when there are none.
            if (attributes != null && attributes.Length == 1) { return attributes.GetValue(0) as Attribute; }

            return null;
        }

        /// <summary>
        /// Copy les propriétés trouvée sur l'objet spécifié à l'objet spécifié.
        /// </summary>
        /// <param name="_src">Objet source sur lequel les propriétés vont être tiré.</param>
        /// <param name="_dest">Objet cible sur lequel les propriétés vont être changé.</param>
        public static void Reflect(Object _src, Object _dest)
        {
            if (_src == null) { throw new ArgumentNullException("_src"); }
            if (_dest == null) { throw new ArgumentNullException("_dest"); }

            // Copies every public property of the source, including indexers, whose getters need
            // arguments and make Invoke throw.
            foreach (var pi in _src.GetType().GetProperties())
            {
                var value = pi.GetGetMethod().Invoke(_src, new object[0]);
                var destPi = _dest.GetType().GetProperty(pi.Name);
                // Any source property missing on the target stops the copy, and properties already
                // copied stay written.
                if (destPi == null) { throw new TargetInvocationException(String.Format("La propriété {0} n'a pas été trouvé dans l'objet cible {1}", pi.Name, _dest.GetType().Name), null); }
                // Values are assigned by reference; no deep copy is made. A target property without
                // a public setter is left as it is.
                destPi.GetSetMethod()?.Invoke(_dest, new Object[] { value });
            }
        }

        /// <summary>
        /// Vérifie si un objet générique implémente un <see cref="Type"/>
        /// </summary>
        /// <param name="objects">Objet à vérifié.</param>
        /// <param name="baseTypeOrInterface">Interface à vérifié</param>
        /// <returns>True si l'objet implémente l'interface, sinon false</returns>
        public static Boolean GenericImplementsType(IEnumerable objects, Type baseTypeOrInterface)
        {
            // Checks the runtime type of the collection, not its elements. A non-generic
            // collection returns false even when its items would match.
            foreach (var i in objects.GetType().GetInterfaces())
            {
                if (i.IsGenericType)
                {
                    if (i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    {
                        if (baseTypeOrInterface.IsAssignableFrom(i.GetGenericArguments()[0])) { return true; }
                    }
                }
            }
            return false;
        }
    }
}
