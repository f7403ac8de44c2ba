/*
 * Shows the screen for receiving a patient, with ShareReceivePatientViewModel and HomeViewModel
 * registered as initiators that have no setup action. It exposes a binding object taken from the
 * shared Factory bindings, and its go button opens the QR-code scanning view.
 */
using I18NPortable;
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;
using Newtonsoft.Json;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class ReceivePatientIllustrationViewModel : ViewModel
    {
        public override string ScreenTitle { get { return "receivePatientIllustration".Translate(); } }

        private ReceivePatientIllustrationBinding receivePatientIllustrationBinding;

        public ReceivePatientIllustrationViewModel() : base()
        {
            this.AddInitiator<ShareReceivePatientViewModel>(null);
            this.AddInitiator<HomeViewModel>(null);
        }

        [SubObjectBinding]
        public ReceivePatientIllustrationBinding ReceivePatientIllustration { get { return (receivePatientIllustrationBinding = receivePatientIllustrationBinding ?? Factory.Singleton.Bindings.ReceivePatientIllustration); } }

        private ICommand goCommand;
        [CommandBinding(UIComponentName="btGo")]
        public ICommand GoCommand
        {
            // The command is built once and reused for every press of btGo.
            get { return (goCommand = goCommand ?? BuildCommand(() =>
                {
                    Factory.Singleton.Navigator.StartView(eViewKind.ScanQRCode, false, false, true, true);
                })); }
        }
    }
}
