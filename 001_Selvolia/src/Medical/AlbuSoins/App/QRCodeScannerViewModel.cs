/*
 * Scans a QR code to receive a shared patient. The scanned text must parse as a Guid, which is
 * stored in ShareId before the import screen starts. Any other text shows an error and closes the
 * scanner once the error is dismissed. With opt-in serialization, ShareId is the only serialized
 * property.
 */
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Mobile.Common.Core;
using System;
using I18NPortable;
using ZXing;

namespace Selvolia.Medical.AlbuSoins.App
{
	[JsonObject(MemberSerialization.OptIn)]
	public class QRCodeScannerViewModel : QRCodeScannerViewModelBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>
	{
        [JsonProperty]
		public Guid ShareId { get; set; }

        public override string ScreenTitle
        {
            get { return "qrCodeScanner".Translate(); }
        }

		public QRCodeScannerViewModel() : base(Factory.Singleton)
		{
            AddInitiator<ReceivePatientIllustrationViewModel>(vm =>
            {
            });
		}

        QRCodeScannerBinding qrCodeScanner;
		[SubObjectBinding]
		public QRCodeScannerBinding QRCodeScanner
		{
			// Taken from the factory's bindings on first access and cached for later reads.
			get { return qrCodeScanner ??
				(qrCodeScanner = CurrentFactory.Bindings.QRCodeScanner); }
		}

		protected override void OnScanComplete(Result _scanResult)
		{
            Guid shareId;
            // Text such as a URL or a plain word fails the parse and takes the error path. Only a
            // well-formed Guid opens the import screen.
            if (Guid.TryParse(_scanResult.Text, out shareId))
            {
                ShareId = shareId;
                CurrentFactory.Navigator.StartView(eViewKind.ImportSharedPatient, false, false, true, true);

            }
            else
            {
                ASUiHelper.ShowErrorDialog("Le contenu du QRCode n'est pas au format attendu.",
                    () => CurrentFactory.Navigator.PopCurrentView(false));
            }
		}

	}
}
