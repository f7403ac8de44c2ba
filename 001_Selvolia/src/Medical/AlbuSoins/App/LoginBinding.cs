/*
 * Carries two boolean binding flags, with no component mapping attributes.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class LoginBinding : SpecialBinding
    {
        public bool ForceNetworkVersion { get; set; }
        public bool ShowClientTypeSelection { get; set; }
    }
}
