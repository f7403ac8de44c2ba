/*
 * Lists kilometer types with French descriptions. None, the default, carries a prompt label rather
 * than a type name.
 */
using System.ComponentModel;

namespace Selvolia.Medical.SesamVitale.Objects
{
    public enum eKilometerType : short
    {
        [Description("Sélectionner une valeur")]
        None = 0,
        [Description("Plaine")]
        Plain = 1,
        [Description("Montagne")]
        Montain = 2,
        [Description("Spécial")]
        Special = 3
    }
}
