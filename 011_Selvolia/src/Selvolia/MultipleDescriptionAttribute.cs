using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selvolia.Reflection;

namespace Selvolia
{
    /// <summary>
    /// Attribut appliquer à une classe ou un enum pour définir plusieurs descriptions
    /// par instance. 
    /// Cet attribut peut par exemple être utilisé pour définir des descriptions différentes
    /// pour le même membre d'un enum suivant le contexte d'appel.
    /// Cela permet par exemple de définir des libellés différents en fonction du contexe 
    /// d'appel pour un même member d'un enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class MultipleDescriptionAttribute : DescriptionAttribute
    {
        public MultipleDescriptionAttribute(string description)
            : base(description)
        {
        }

        public MultipleDescriptionAttribute(string description, object type)
            : this(description)
        {
            Type = type;
        }

        public object Type { get; set; }

        /// <summary>
        /// Looks up the description declared on a type for a given context value; returns null when
        /// no attribute matches.
        /// </summary>
        public static string GetDescription(Type type, object value)
        {
            return GetDescription(type.GetAttributes(typeof(MultipleDescriptionAttribute)), value);
        }

        /// <summary>
        /// Same lookup on the attributes read from an enum value, so one enum member can carry one
        /// label per context.
        /// </summary>
        public static string GetDescription(Enum type, object value)
        {
            return GetDescription(type.GetAttributes(typeof(MultipleDescriptionAttribute)), value);
        }

        private static string GetDescription(IEnumerable<Attribute> attributes, object value)
        {
            // A null context value is rejected before the search, since it could never match any
            // Type.
            value.ThrowIfNull("value");
            // Selects the single attribute whose Type equals the value; if two attributes share
            // the same Type, SingleOrDefault throws, and an attribute built without a type has a
            // null Type and is skipped.
            MultipleDescriptionAttribute d = attributes.Cast<MultipleDescriptionAttribute>().SingleOrDefault(a => a.Type != null && a.Type.Equals(value));
            return d == null ? null : d.Description;
        }
    }
}
