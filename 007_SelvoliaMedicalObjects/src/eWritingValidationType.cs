/*
 * Filter for entries by validation state, stored as an int. Both is 0 and therefore the default,
 * so an unset filter selects validated and unvalidated entries alike.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    public enum eWritingValidationType
    {
        [DescriptionAttribute("Non validées et validées")]
        Both,

        [DescriptionAttribute("Validées")]
        Validated,
        
        [DescriptionAttribute("Non validées")]
        NotValidated
    }
}
