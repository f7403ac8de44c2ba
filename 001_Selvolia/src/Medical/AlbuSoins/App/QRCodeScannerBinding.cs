/*
 * Binds the QR scan explanation text to the tvScanQrCodeExplanation view component.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class QRCodeScannerBinding : SpecialBinding
    {
        [OTPropertyBinding(UIComponentName = "tvScanQrCodeExplanation")] public string TvExplanation { get; set; }
    }
}
