using System;
using System.ComponentModel;
using System.Linq;
using Selvolia.Collections;

namespace Selvolia.Reflection
{
    /// <summary>
    /// Contient des méthodes d'aide pour l'introspection d'une classe.
    /// </summary>
    public class EnumReflector : Reflector
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="EnumReflector"/>.
        /// </summary>
        private EnumReflector()
        { }


        /// <summary>
        /// Retourne toute les valeurs d'une énumération.
        /// </summary>
        /// <param name="_enum">Type énuméré sur lequel on souhaite avoir les informations.</param>
        /// <returns>Un tableau contenant toutes les valeurs de l'énumération.</returns>
        public static Enum[] GetValues(Type _enum)
        {
            // Enum.GetValues throws if _enum is not an enum type. The copy turns the untyped Array
            // into Enum[].
            var v = Enum.GetValues(_enum);
            var r = new Enum[v.Length];

            v.CopyTo(r, 0);
            return r;
        }

        /// <summary>
        /// Retourne toute les attributs de type <b>attributeType</b> sur l'énumération <b>enum</b>, au nom de la valeur 
        /// <b>enumValue</b>.
        /// </summary>
        /// <param name="enumValue"><see cref="Enum"/> sur lequel récupérer les attributs.</param>
        /// <param name="_attributeType">Type de l'attribut à récupéré.</param>
        /// <returns>Toute les attribut de type <b>attributeType</b> sur <b>enumValue</b>.</returns>
        public static Attribute[] GetAttributes(Enum enumValue, Type _attributeType)
        {
            var t = enumValue.GetType();
            // A combined flags value or an undefined value gives a ToString that is no field name,
            // so the lookup returns null.
            var fi = t.GetField(enumValue.ToString());

            if (fi == null) { throw new InvalidOperationException(String.Format("Impossible de retrouver le champ {0} sur le type {1}", enumValue.ToString(), t.FullName)); }

            // Inherited attributes are included, and derived attribute types match as well.
            return (Attribute[])fi.GetCustomAttributes(_attributeType, true);
        }

        /// <summary>
        /// Retourne l'attribut de type <b>attributeType</b> sur l'énumération <b>enum</b>, au nom de la valeur 
        /// <b>enumValue</b>.
        /// </summary>
        /// <param name="enumValue"><see cref="Enum"/> sur lequel récupérer les attributs.</param>
        /// <param name="attributeType">Type de l'attribut à récupéré.</param>
        /// <returns>L'attribut spécifié s'il existe, <code>null</code> dans le cas contraire.</returns>
        public static Attribute GetAttribute(Enum enumValue, Type attributeType)
        {
            var fi = enumValue.GetType().GetField(enumValue.ToString());

            if (fi != null)
            {
                // Unlike GetAttributes, this does not look at inherited attributes.
                var attribs = fi.GetCustomAttributes(attributeType, false);

                if (attribs != null && attribs.Length > 0)
                {
                    // Only the exact attribute type counts; subclasses are filtered out.
                    var q = from o in attribs.Cast<Attribute>() where o.GetType() == attributeType select o;

                    // When two or more attributes of the exact type are found, null is returned
                    // instead of picking one.
                    if (q.Count() == 1) { return q.First(); }
                }
            }

            return null;
        }

        /// <summary>
        /// Retourne la description de la valeur spécifiée de l'énumération courante ou la chaine spécifiée par <b>defDesc</b>
        /// s'il n'y a pas de description.
        /// </summary>
        /// <param name="enumValue"><see cref="Enum"/> sur lequel récupérer la description.</param>
        /// <param name="defDesc">Chaine par défaut si aucune description n'existe.</param>
        /// <returns>Description ou chaine par défaut si non trouvé.</returns>
        public static String GetDescription(Enum enumValue, String defDesc)
        {
            var attrib = GetAttribute(enumValue, typeof(DescriptionAttribute));

            // Also covers undefined or combined flags values, which get defDesc.
            if (attrib == null) { return defDesc; }
            else { return (attrib as DescriptionAttribute).Description; }
        }

        /// <summary>
        /// Retourne la description de la valeur spécifiée de l'énumération courant ou "Pas de description" s'il
        /// n'y en a pas.
        /// </summary>
        /// <param name="enumValue"><see cref="Enum"/> sur lequel récupérer la description.</param>
        /// <returns>Description ou "Pas de description" si non trouvé.</returns>
        public static String GetDescription(Enum enumValue)
        {
            return GetDescription(enumValue, "Pas de description");
        }

        /// <summary>
        /// Vecifie si la description existe pour l'énumération spécifiée.
        /// </summary>
        /// <param name="_type">L'énumération sur laquelle on souhaite valider.</param>
        /// <param name="_description">La description à vérifier.</param>
        /// <param name="_enum">Récupère l'élément énuméré correspondant à la description</param>
        /// <returns>True si la description existe, false sinon.</returns>
        public static Boolean DescriptionExists(Type _type, String _description, out object _enum)
        {
            try
            {
                // Only ArgumentException means "not found"; a null type throws
                // ArgumentNullException, which comes from ArgumentException and is therefore also
                // caught and gives false.
                _enum = EnumReflector.FromDescription(_type, _description);
                return true;
            }
            catch (ArgumentException)
            {
                _enum = null;
                return false;
            }
        }

        /// <summary>
        /// Retourne une énumération à partir de la description spécifiée.
        /// </summary>
        /// <param name="type"><see cref="Type"/> sur lequel récupérer l'énumération.</param>
        /// <param name="desc">Description qui correspond à l'énumération recherchée.</param>
        /// <returns><see cref="Enum"/> correspondant à la description spécifiée.</returns>
        public static Enum FromDescription(Type type, String desc)
        {
            if (type == null) { throw new ArgumentNullException("type"); }

            // Also goes through the static value__ field, which is not a member and has no
            // DescriptionAttribute.
            foreach (var fi in type.GetFields())
            {
                var attribs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                // Ordinal, case-sensitive match. A field with more than one DescriptionAttribute
                // is skipped. When two members share a description, the first in reflection order
                // wins.
                if (attribs != null && attribs.Length == 1 && (attribs[0] as DescriptionAttribute).Description == desc) { return (Enum)fi.GetValue(null); }
            }

            throw new ArgumentException("La description n'a pas été trouvé");
        }

        /// <summary>
        /// Retourne la valeur par défaut de l'énumération à partir d'<see cref="DefaultValueAttribute"/>.<br />
        /// </summary>
        /// <param name="type"><see cref="Type"/> Sur lequel cherché la valeur par défaut.</param>
        /// <returns>Si la valeur existe, <see cref="Enum"/> correspondant à la valeur sinon.</returns>
        public static Enum GetDefaultValue(Type type)
        {
            if (type == null) { throw new ArgumentNullException("type"); }

            var attribs = type.GetCustomAttributes(typeof(DefaultValueAttribute), true);
            // The attribute is read on the enum type itself, not on a member. Enum.ToObject throws
            // if the value is null or not an integral value or enum.
            if (attribs != null && attribs.Length == 1) { return Enum.ToObject(type, (attribs[0] as DefaultValueAttribute).Value) as Enum; }
            return null;
        }

        /// <summary>
        /// Retourne toutes les descriptions pour cette énumération.
        /// </summary>
        /// <param name="type"><see cref="Type"/> Sur lequel récupérer les descriptions.</param>
        /// <returns>Collection contenant toutes les données.</returns>
        public static List<String> GetAllDescriptions(Type type)
        {
            if (type == null) { throw new ArgumentNullException("type"); }

            var desc = new List<String>();
            foreach (var fi in type.GetFields())
            {
                var attribs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                // Follows GetFields order, and fields with no DescriptionAttribute or with several
                // are left out.
                if (attribs != null && attribs.Length == 1) { desc.Add((attribs[0] as DescriptionAttribute).Description); }
            }

            return desc;
        }
    }
}
