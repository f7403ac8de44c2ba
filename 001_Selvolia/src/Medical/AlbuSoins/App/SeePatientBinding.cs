/*
 * Carries flags for the patient screen: editing, sharing and signature, plus a default signature
 * description.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientBinding : SpecialBinding
    {
        public bool ShowBtEdit { get; set; }
        public bool EnableShare { get; set; }
        
        public bool EnableSignature { get; set; }
        public string DefaultSignatureDescription { get; set; }
    }
}
