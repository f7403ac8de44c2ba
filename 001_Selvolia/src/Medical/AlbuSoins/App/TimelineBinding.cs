/*
 * Adds four boolean flags to SpecialBinding, each a settable property with no logic of its own.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class TimelineBinding : SpecialBinding
    {
        public bool ShowBtAdd { get; set; }
        public bool EnableSwipe { get; set; }
        public bool ShowBtShare { get; set; }
        public bool ShowBtSequence { get; set; }
    }
}
