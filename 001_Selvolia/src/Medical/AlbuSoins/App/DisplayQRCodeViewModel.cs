/*
 * Shows a patient-sharing QR code and offers three ways to pass it on: mailing it to a nurse,
 * mailing it to a doctor, or handing a message and the code to the device's share feature.
 * Whichever of the three initiating view models opens the screen, Init copies its QR string and
 * patient ids. This puts QRCodeImage and PatientsToShare in place before the send and share paths
 * read them. The doctor button's visibility comes from the cached DisplayQRCode binding settings.
 */
using System;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using System.Windows.Input;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System.Linq;
using Selvolia.Inputs;
using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class DisplayQRCodeViewModel : ViewModel
    {
        public override string ScreenTitle { get { return "displayQRCode".Translate(); } }

        public DisplayQRCodeViewModel()
        {
            this.AddInitiator<SeePatientViewModel>(vm => { Init(vm.ShareQRCodeString, vm.PatientsToShare); });
            this.AddInitiator<TimelineViewModel>(vm => { Init(vm.ShareQRCodeString, vm.PatientsToShare); });
            this.AddInitiator<SharePatientListViewModel>(vm => { Init(vm.ShareQRCodeString, vm.PatientsToShare); });
        }

        DisplayQRCodeBinding displayQrCode;
        /// <summary>
        /// Fetched from Factory.Bindings on the first read and cached for the life of this view
        /// model.
        /// </summary>
        public DisplayQRCodeBinding DisplayQrCode
        {
            get
            {
                if (displayQrCode == null)
                    displayQrCode = this.Factory.Bindings.DisplayQRCode;

                return displayQrCode;
            }
        }

        System.Collections.Generic.IEnumerable<Guid> PatientsToShare;

        /// <summary>
        /// QRCodeImage goes through RaiseAndSetIfChanged, so the bound image refreshes only when
        /// the string differs from the current one.
        /// </summary>
        private void Init(string _qrCodeString, System.Collections.Generic.IEnumerable<Guid> _patientsToShare)
        {
            this.QRCodeImage = _qrCodeString;
            this.PatientsToShare = _patientsToShare;
            this.SendToDocVisible = this.DisplayQrCode.ShowBtSendToDoc;
        }

        string qrCodeImage;
        [ImageBinding(UIComponentName = "ivwQRCodeImage", Type = eImageSourceType.QRCode)]
        public string QRCodeImage
        {
            get { return qrCodeImage; }
            protected set
            {
                this.RaiseAndSetIfChanged(ref qrCodeImage, value);
            }
        }

        /// <summary>
        /// _toNurse picks the explanation text and is also forwarded to ShareQrCode. Only an
        /// address that passes IsValidEmail starts the send; otherwise an error is shown and
        /// nothing is sent. QRCodeImage must parse as a Guid, because Guid.Parse throws on any
        /// other string. The waiting overlay closes after the remote call completes, and then a
        /// non-modal confirmation names the recipient.
        /// </summary>
        void SendQrCodeByMail(eSoftwareMark _mark, bool _toNurse)
        {
            var userQ = _toNurse ? "sendQrCodeNurseExplanation" : "sendQrCodeDocExplanation";

            this.Factory.UIHelper.ShowRequestTextDialog("recipientMail".Translate(), userQ.Translate(), (recipientEmail => {

                if (recipientEmail.IsValidEmail())
                {
                    this.Factory.UIHelper.HideKeyboard();
                    this.Factory.UIHelper.WaitingManager.Show("sendingInProgress".Translate(), async () =>
                    {
                        await this.Factory.RemoteManager.AlbuSoins.ShareQrCode(Guid.Parse(QRCodeImage), SettingsHelper.UserId, recipientEmail, _mark, _toNurse);
                        this.Factory.UIHelper.WaitingManager.Close();
                        this.Factory.UIHelper.ShowInfoNotModal("mailSentWithSuccessTo".Translate(recipientEmail));
                    });
                }
                else
                {
                    this.Factory.UIHelper.ShowError("emailIsNotValid".Translate());
                }
            }),
            null, "emailExample".Translate(), eKeyboardType.EmailAddress);
        }

        ICommand sendToNurseCommand;
        [CommandBinding(UIComponentName = "btSendToNurse")]
        public ICommand SendToNurseCommand
        {
            get
            {
                // Created once on the first read. Both commands send the current SoftwareMark and
                // differ only in the nurse flag.
                if (sendToNurseCommand == null)
                {
                    sendToNurseCommand = BuildCommand(() =>
                    {
                        SendQrCodeByMail(Factory.SoftwareMark, true);
                    });
                }
                return sendToNurseCommand;
            }
        }

        ICommand sendToDocCommand;
        [CommandBinding(UIComponentName = "btSendToDoc")]
        public ICommand SendToDocCommand
        {
            get
            {
                if (sendToDocCommand == null)
                {
                    sendToDocCommand = BuildCommand(() =>
                    {
                        SendQrCodeByMail(Factory.SoftwareMark, false);
                    });
                }
                return sendToDocCommand;
            }
        }

        bool sendToDocVisible;
        /// <summary>
        /// Bound to a layout container on Android but to the button itself on iOS.
        /// </summary>
        [OTPropertyBinding(UIComponentName = "llSendToDoc", Platform = eBindingPlatform.Android, PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OTPropertyBinding(UIComponentName = "btSendToDoc", Platform = eBindingPlatform.Ios, PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool SendToDocVisible
        {
            get { return sendToDocVisible; }
            set { this.RaiseAndSetIfChanged(ref sendToDocVisible, value); }
        }

        /// <summary>
        /// Requires Init to have run with at least one patient id, since First throws on an empty
        /// sequence. It also needs exactly one stored Patient with that id, since Single throws
        /// otherwise. With 1 patient the text has just the name and "le patient". With 2 it adds "
        /// et d'un autre patient", and with 4 it adds " et de 3 autres patients", counting everyone
        /// after the first.
        /// </summary>
        public void ShareQRCode()
        {
            var firstPatientId = PatientsToShare.First();
            var firstPatient = Factory.Singleton.DatabaseManager.Table<Patient>(p => p.PatientId == firstPatientId).Single();

            var countPatients = PatientsToShare.Count();
            var patientsName = firstPatient.GetFullName();
            if (countPatients == 2)            
                patientsName += " et d'un autre patient";            
            else if (countPatients > 2)            
                patientsName += $" et de {countPatients - 1} autres patients";

            var patPlurialWording = countPatients == 1 ? "le patient" : "les patients";

            var _message = $"{Factory.Singleton.DatabaseManager.GetConnectedAuthor().FullName} souhaite partager avec vous le dossier de soins de {patientsName}. Scannez le QRCode pour importer {patPlurialWording} dans l'application {GlobalConsts.SoftwareName}.";

            Factory.DeviceManager.ShareQRCode(_message, QRCodeImage);
        }


    }
}
