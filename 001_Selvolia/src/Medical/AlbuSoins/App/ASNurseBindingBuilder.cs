namespace Selvolia.Medical.AlbuSoins.App
{
    using I18NPortable;
    using Selvolia.Mobile.Common.Core;
    /// <summary>Represents the UI component binding bindigs for the nurse.</summary>
    class ASNurseBindingBuilder : BindingBuilder
    {
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override LoginBinding Login =>
            new LoginBinding()
            {
                ForceNetworkVersion = false,
                ShowClientTypeSelection = true

            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override HomeBinding Home =>
            new HomeBinding()
            {
                EnableGeolocation = true,
                CanShare = true,
                ShowSequencesProm = true,
                BtShareText = "sharePatients".Translate()
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override PatientsListBinding PatientsList =>
            new PatientsListBinding()
            {
                ShowBtAdd = true,
                ShowTabs = true,
                ShowBtEdit = true
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override TimelineBinding Timeline =>
            new TimelineBinding()
            {
                ShowBtAdd = true,
                EnableSwipe = true,
                ShowBtShare = true,
                ShowBtSequence = true
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override SeePatientBinding SeePatient =>
new SeePatientBinding()
{
    ShowBtEdit = true,
    EnableShare = true,
    EnableSignature = true,
    DefaultSignatureDescription = "askConsentOfPatient".Translate()
};

        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override SettingsBinding Settings =>
            new SettingsBinding()
            {
                ShowBtSync = true,
                ShowTvSync = true,
                ShowBtContactAssistance = true,
                ShowBtSuggestion = true
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override InscrCoordinatesBinding InscrCoordinates =>
            new InscrCoordinatesBinding()
            {
                ShowWelcomeExplanation = false,
                ShowInscrInfCountSelection = true
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override QRCodeScannerBinding QRCodeScanner =>
new QRCodeScannerBinding()
{
    TvExplanation = "scanQrcodeExplanation".Translate("yourCoworker".Translate())
};
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override ReceivePatientIllustrationBinding ReceivePatientIllustration =>
new ReceivePatientIllustrationBinding()
{
    TvExplanation = "receivePatientIllustrationExplanation".Translate()
};
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override DisplayQRCodeBinding DisplayQRCode =>
            new DisplayQRCodeBinding()
            {
                ShowBtSendToDoc = true
            };

    }
}
