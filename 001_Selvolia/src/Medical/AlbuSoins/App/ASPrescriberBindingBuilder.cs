namespace Selvolia.Medical.AlbuSoins.App
{
    using I18NPortable;
    using Selvolia.Mobile.Common.Core;
    /// <summary>Represents the UI component binding bindigs for the prescriber.</summary>
    class ASPrescriberBindingBuilder : BindingBuilder
    {
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override LoginBinding Login =>
            new LoginBinding()
            {
                ForceNetworkVersion = true,
                ShowClientTypeSelection = false

            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override HomeBinding Home =>
            new HomeBinding()
            {
                EnableGeolocation = false,
                CanShare = false,
                ShowSequencesProm = false,
                BtShareText = "receiveSomePatients".Translate()
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override PatientsListBinding PatientsList =>
            new PatientsListBinding()
            {
                ShowBtAdd = false,
                ShowTabs = false,
                ShowBtEdit = false
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override TimelineBinding Timeline =>
            new TimelineBinding()
            {
                ShowBtAdd = false,
                EnableSwipe = false,
                ShowBtShare = false,
                ShowBtSequence = false
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override SeePatientBinding SeePatient =>
            new SeePatientBinding()
            {
                ShowBtEdit = false,
                EnableShare = false,
                EnableSignature = false,
                DefaultSignatureDescription = "nurseDoesNotAskConsentYet".Translate()
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override SettingsBinding Settings =>
            new SettingsBinding()
            {
                ShowBtSync = false,
                ShowTvSync = false,
                ShowBtContactAssistance = false,
                ShowBtSuggestion = false
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override InscrCoordinatesBinding InscrCoordinates =>
            new InscrCoordinatesBinding()
            {
                ShowWelcomeExplanation = true,
                ShowInscrInfCountSelection = false
            };
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override QRCodeScannerBinding QRCodeScanner =>
new QRCodeScannerBinding()
{
    TvExplanation = "scanQrcodeExplanation".Translate("theNurse".Translate())
};
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override ReceivePatientIllustrationBinding ReceivePatientIllustration =>
new ReceivePatientIllustrationBinding()
{
    TvExplanation = "scanQrcodeExplanation".Translate("theNurse".Translate())
};
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public override DisplayQRCodeBinding DisplayQRCode =>
            new DisplayQRCodeBinding()
            {
                ShowBtSendToDoc = true
            };

    }
}
