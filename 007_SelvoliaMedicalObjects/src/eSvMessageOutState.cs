/*
 * Tracks an outgoing message through sending, waiting for acknowledgement, failure and
 * acknowledged success, with French labels.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    public enum eSvMessageOutState : short
    {
        /// <summary>Non transmis</summary>
        [DescriptionAttribute("Non transmis")]
        Created = 0,

        [DescriptionAttribute("Transmis attente ARL")]
        Transmitted = 10,

        /// <summary>
        /// Shows the same label as Transmitted, so a screen cannot tell the two apart.
        /// </summary>
        [DescriptionAttribute("Transmis attente ARL")]
        Service4015Received = 11,

        [DescriptionAttribute("En anomalie")]
        Failure = 20,

        [DescriptionAttribute("Transmis et acquitté")]
        Ok = 90,

        /// <summary>
        /// Undefined is 99; the default value is Created, which is 0.
        /// </summary>
        [DescriptionAttribute("Indéfini")]
        None = 99,
    }
}
