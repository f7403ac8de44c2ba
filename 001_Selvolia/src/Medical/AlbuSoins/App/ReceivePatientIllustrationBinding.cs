/*
 * Binds the explanation text to the tvwExplanation view component on the patient illustration
 * screen.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ReceivePatientIllustrationBinding : SpecialBinding
    {
        [OTPropertyBinding(UIComponentName = "tvwExplanation")] public string TvExplanation { get; set; }
    }
}
