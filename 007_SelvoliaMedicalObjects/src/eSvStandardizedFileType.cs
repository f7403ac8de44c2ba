/*
 * Marks a standardized file as a convention or a grouping, with 0 meaning unknown.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    public enum eSvStandardizedFileType : short
    {
        [DescriptionAttribute("Inconnu")]
        None = 0,
        [DescriptionAttribute("Convention")]
        Convention = 1,
        [DescriptionAttribute("Groupement")]
        Grouping = 2,
    }
}
