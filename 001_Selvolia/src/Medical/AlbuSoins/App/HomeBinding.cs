/*
 * Carries three boolean flags and a string caption for binding; only the caption names a UI
 * component, btShare, through its attribute.
 */
using System.Diagnostics.CodeAnalysis;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class HomeBinding : SpecialBinding
    {
        public bool EnableGeolocation { get; set; }

        public bool CanShare { get; set; }

        public bool ShowSequencesProm { get; set; }

        [OTPropertyBinding(UIComponentName = "btShare")]
        public string BtShareText { get; set; }
    }
}
