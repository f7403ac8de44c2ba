/*
 * Carries three boolean binding flags, each a plain auto-property with no component mapping.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class PatientsListBinding : SpecialBinding
    {
        public bool ShowBtAdd { get; set; }

        public bool ShowTabs { get; set; }

        public bool ShowBtEdit { get; set; }
    }
}
