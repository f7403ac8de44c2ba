/*
 * Offers the paid network version and registers eight initiating screens, none with setup code. An
 * iOS-only button opens the terms document. The purchase button connects to the in-app billing
 * service and, once connected, buys the network version and passes a thank-you message for the
 * success case.
 */
using System;
using System.Windows.Input;
using I18NPortable;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{

    public class NetworkVersionViewModel : ViewModel
    {
        public override string ScreenTitle
        {
            get { return "networkVersion".Translate(); }
        }

        public NetworkVersionViewModel()
        {
            AddInitiator<HomeViewModel>();
            AddInitiator<ShareReceivePatientViewModel>();
            AddInitiator<ExportTimelineInfoViewModel>();
            AddInitiator<TimelineViewModel>();
            AddInitiator<PatientsListViewModel>();
            AddInitiator<ImportPatientListViewModel>();
            AddInitiator<SettingsViewModel>();
            AddInitiator<SeePatientViewModel>();
        }

        ICommand readCguCommand;
        /// <summary>
        /// Bound only on iOS.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Ios, UIComponentName = "btReadCguCommand")]
        public ICommand ReadCguCommand
        {
            get
            {
                return readCguCommand ?? 
                    (readCguCommand = BuildCommand(() => CurrentFactory.DeviceManager.OpenUrl(@"http://terms-host.example/wp-content/uploads/2015/02/CGU-Final.pdf")));
            }
        }

        ICommand tryNetworkVersionCommand;
        [CommandBinding(UIComponentName = "btTryNetworkVersion")]
        public ICommand TryNetworkVersionCommand
        {
            get
            {
                // Built once on first access and reused afterwards. The purchase starts only from
                // the connection callback, never directly from the tap.
                return tryNetworkVersionCommand ??
                    (tryNetworkVersionCommand = BuildCommand(() => CurrentFactory.InAppManager
                        .ConnectBillingService(OnBillingServiceConnected)));
            }
        }

        /// <summary>
        /// Runs after the billing service connects. The success action is handed to
        /// BuyNetworkVersion, which decides when OnPurchaseSuccess is called with the message.
        /// </summary>
        void OnBillingServiceConnected()
        {
            Action OnPurchased = () => CurrentFactory.InAppManager.OnPurchaseSuccess("Merci de votre confiance. Vous pouvez maintenant synchroniser des patients avec d'autres infirmiers via le menu \"Partager ou recevoir des patients\" du menu \"Réglages\".");
            CurrentFactory.InAppManager.BuyNetworkVersion(OnPurchased);
        }
    }
}
