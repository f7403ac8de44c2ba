using System;
using System.Linq;

namespace Selvolia
{
    /// <summary>
    /// Contient des méthodes d'extensions pour le type <see cref="Type"/>
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Retourne une interface spécifié par son nom.
        /// </summary>
        /// <param name="_type"><see cref="Type"/> sur lequel l'interface va être cherché.</param>
        /// <param name="_name">Nom de l'interface à retourné</param>
        /// <param name="_ignoreCase">Argument de casse, <code>true</code> pour ignorer la casse, <code>false</code> sinon</param>
        /// <returns>Interface dont le nom correspond au paramètre si elle existe, <code>null</code> sinon.</returns>
        public static Type GetInterface(this Type _type, String _name, Boolean _ignoreCase)
        {
            // Matches against the full name, namespace included, not the short name.
            // SingleOrDefault throws if two implemented interfaces have the same name under the
            // chosen case rule.
            return _type.GetInterfaces().SingleOrDefault(i => String.Compare(i.FullName, _name, (_ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) == 0);
        }
    }
}
