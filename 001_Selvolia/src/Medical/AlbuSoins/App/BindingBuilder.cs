namespace Selvolia.Medical.AlbuSoins.App
{
    using Selvolia.Mobile.Common.Core;

    /// <summary>Represents the builder to produce an <see cref="BindingBuilder"/>.</summary>
    abstract class BindingBuilder
    {
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract LoginBinding Login { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract HomeBinding Home { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract PatientsListBinding PatientsList { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract TimelineBinding Timeline { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract SeePatientBinding SeePatient { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract SettingsBinding Settings { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract InscrCoordinatesBinding InscrCoordinates { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract QRCodeScannerBinding QRCodeScanner { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract ReceivePatientIllustrationBinding ReceivePatientIllustration { get; }
        /// <summary>Gets the IViewBinding for the corresponding screen.</summary>
        public abstract DisplayQRCodeBinding DisplayQRCode { get; }
    }
}
