/*
 * Backs the settings screen, where the connected author edits their profile and reaches sync,
 * help, support and subscription actions. The constructor registers one initiator per caller: from
 * Home it loads the connected author from the database, and from Login it builds a new author from
 * the session id. Each initiator then calls Init to copy the author into the bound fields.
 * SaveAndClose validates those fields, writes them back to the author, saves it, pushes it in the
 * background when something changed and then navigates away. Commands are created on first use and
 * cached.
 */
namespace Selvolia.Medical.AlbuSoins.App {
    using System;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using I18NPortable;
    using ReactiveUI;
    using Selvolia.Mobile.Common.Core;
    using Selvolia.Medical.AlbuSoinsV2.Objects;
    using Selvolia.Inputs;

    public class SettingsViewModel : AddMediaViewModel {

        #region Fields

        /// <summary>
        /// UI component names used both in the binding attributes and in UIHelper.ScrollTo, so a
        /// validation error scrolls to the same field its error text is bound to.
        /// </summary>
        private const String EtFirstName = "etAuthorFirstname";
        private const String EtLastName = "etAuthorLastname";
        private const String EtEmail = "etAuthorEmail";
        private const String EtPhone = "etAuthorPhone";
        /// <summary>
        /// Counts taps on the version row for ShowErrorCommand. Init resets it to 0, so each
        /// initiation starts a new count.
        /// </summary>
        private int VersionClickCount;
        private SettingsBinding settings;
        private string firstName;
        private string firstNameError;
        private string lastName;
        private string lastNameError;
        private string email;
        private string emailError;
        private string phone;
        private string phoneError;
        private string versionNumber;
        private string version;
        private ICommand networkVersionCommand;
        private ICommand showErrorCommand;
        private bool showNetworkVersion;
        private ICommand disconnectCommand;
        private ICommand syncCommand;
        private ICommand helpCommand;
        private ICommand ideaCommand;
        private ICommand contactAssistanceCommand;
        private ICommand restoreNetworkVersionCommand;
        private bool showRestoreNetworkVersion;

        #endregion

        #region Init

        public override string ScreenTitle => "settings".Translate();

        /// <summary>
        /// Only the two registered callers can initiate this view model. Both must set Auteur
        /// before calling Init, because Init reads it.
        /// </summary>
        public SettingsViewModel() {
            // Coming from Home, the author already exists in the database. AccessFromHome makes
            // SaveAndClose use Update and skip starting Home after saving.
            AddInitiator<HomeViewModel>((vm) => {
                this.Auteur = Factory.Singleton.DatabaseManager.GetConnectedAuthor();
                this.AccessFromHome = true;
                this.Init();
            });
            // Coming from Login, the author has only an id and possibly an email. The stored login
            // is kept as the email only when it passes IsValidEmail, otherwise the email is null
            // and validation will ask for it. AccessFromHome stays false, so saving uses
            // InsertOrReplace and then opens Home.
            AddInitiator<LoginViewModel>((vm) => {
                this.Auteur = new Auteur {
                    AuteurId = vm.ConnectedSessionId.Value,
                    Email = SettingsHelper.Login.IsValidEmail() ? SettingsHelper.Login : null
                };

                this.Init();
            });
        }

        /// <summary>
        /// When Auteur is null the name, phone and email fields keep their current values. Version
        /// and network-version display are refreshed in both cases.
        /// </summary>
        private void Init() {
            this.VersionClickCount = 0;
            if(this.Auteur != null) {
                this.FirstName = this.Auteur.Prenom;
                this.LastName = this.Auteur.Nom;
                this.Phone = this.Auteur.Telephone;
                this.Email = this.Auteur.Email;
            }
            this.VersionNumber = Factory.Singleton.DeviceManager.GetAppVersionName();
            this.UpdateNetworkVersionDisplayInfos();
        }

        /// <summary>
        /// Recomputes the network-version display on reload, so the rows update after the user
        /// returns from another screen, such as the network version screen.
        /// </summary>
        internal override void OnReload() {
            base.OnReload();
            this.UpdateNetworkVersionDisplayInfos();
        }

        /// <summary>
        /// Both the network-version row and the iOS restore row are shown only while no network
        /// version is held. The version label picks the network or local translation key, formatted
        /// with the software name.
        /// </summary>
        private void UpdateNetworkVersionDisplayInfos() {
            this.ShowNetworkVersion = this.ShowRestoreNetworkVersion = !SettingsHelper.HasNetworkVersion;
            this.Version = SettingsHelper.HasNetworkVersion ? $"albuSoinsReseau".Translate(GlobalConsts.SoftwareName) : $"albuSoinsLocal".Translate(GlobalConsts.SoftwareName);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Author being edited. The edit properties below hold working copies until SaveAndClose
        /// writes them back.
        /// </summary>
        public Auteur Auteur { get; set; }

        public bool AccessFromHome { get; set; }

        /// <summary>
        /// Created lazily from the factory's bindings on first access and then reused.
        /// </summary>
        [SubObjectBinding]
        public SettingsBinding Settings => this.settings ?? (this.settings = Factory.Singleton.Bindings.Settings);

        /// <summary>
        /// Editable value paired with FirstNameError below. Both are bound to the same component
        /// name, the second through the Error logic.
        /// </summary>
        [TWPropertyBinding(UIComponentName = EtFirstName)]
        public String FirstName {
            get => this.firstName;
            set { this.RaiseAndSetIfChanged(ref this.firstName, value); }
        }
        
        [OWPropertyBinding(UIComponentName = EtFirstName, PropertyNameLogic = ePropertyNameLogic.Error)]
        public String FirstNameError {
            get => this.firstNameError;
            set { this.RaiseAndSetIfChanged(ref this.firstNameError, value); }
        }

        [TWPropertyBinding(UIComponentName = EtLastName)]
        public String LastName {
            get => this.lastName;
            set { this.RaiseAndSetIfChanged(ref this.lastName, value); }
        }

        [OWPropertyBinding(UIComponentName = EtLastName, PropertyNameLogic = ePropertyNameLogic.Error)]
        public String LastNameError {
            get => this.lastNameError;
            set { this.RaiseAndSetIfChanged(ref this.lastNameError, value); }
        }

        [TWPropertyBinding(UIComponentName = EtEmail)]
        public String Email {
            get => this.email;
            set { this.RaiseAndSetIfChanged(ref this.email, value); }
        }
        
        [OWPropertyBinding(UIComponentName = EtEmail, PropertyNameLogic = ePropertyNameLogic.Error)]
        public String EmailError {
            get => this.emailError;
            set { this.RaiseAndSetIfChanged(ref this.emailError, value); }
        }
        
        [TWPropertyBinding(UIComponentName = EtPhone)]
        public String Phone {
            get => this.phone;
            set { this.RaiseAndSetIfChanged(ref this.phone, value); }
        }
        
        [OWPropertyBinding(UIComponentName = EtPhone, PropertyNameLogic = ePropertyNameLogic.Error)]
        public String PhoneError {
            get => this.phoneError;
            set { this.RaiseAndSetIfChanged(ref this.phoneError, value); }
        }

        [OTPropertyBinding(UIComponentName = "tvVersionNumber")]
        public string VersionNumber {
            get => this.versionNumber;
            set { this.RaiseAndSetIfChanged(ref this.versionNumber, value); }
        }

        [OWPropertyBinding(UIComponentName = "tvVersion")]
        public string Version {
            get => this.version;
            set { this.RaiseAndSetIfChanged(ref this.version, value); }
        }
        
        /// <summary>
        /// Opens the network version screen only when none is held. Otherwise the tap does nothing,
        /// although the row is normally hidden in that case.
        /// </summary>
        [CommandBinding(UIComponentName = "flNetworkVersion")]
        public ICommand NetworkVersionCommand => this.networkVersionCommand ?? (this.networkVersionCommand = BuildCommand(() => {
            if (!SettingsHelper.HasNetworkVersion) {
                Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion);
            }
        }));

        /// <summary>
        /// On the fifth tap the counter resets, the Report view opens and EnableIAPLogs is toggled.
        /// For example, taps one to four only increment the counter; tap five triggers the action
        /// and leaves the counter at 0, so five more taps toggle the flag back.
        /// </summary>
        [CommandBinding(UIComponentName = "flVersion")]
        public ICommand ShowErrorCommand => this.showErrorCommand ?? (this.showErrorCommand = BuildCommand(() => {
            VersionClickCount++;
            if (VersionClickCount > 4) {
                VersionClickCount = 0;
                Factory.Singleton.Navigator.StartView(eViewKind.Report);

                SettingsHelper.EnableIAPLogs = !SettingsHelper.EnableIAPLogs;
            }
        }));

        /// <summary>
        /// Visibility of the network-version row, set together with ShowRestoreNetworkVersion in
        /// UpdateNetworkVersionDisplayInfos.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "flNetworkVersion", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowNetworkVersion {
            get => this.showNetworkVersion;
            set { this.RaiseAndSetIfChanged(ref this.showNetworkVersion, value); }
        }

        [CommandBinding(UIComponentName = "flDisconnect")]
        public ICommand DisconnectCommand => this.disconnectCommand ?? (this.disconnectCommand = BuildCommand(() => {
            Factory.Singleton.Navigator.Disconnect();
        }));

        /// <summary>
        /// Without a network version, sync redirects to the network version screen and returns.
        /// Otherwise nothing happens unless the connectivity check passes; that check receives the
        /// message it can show when offline.
        /// </summary>
        [CommandBinding(UIComponentName = "flSync")]
        public ICommand SyncCommand => this.syncCommand ?? (this.syncCommand = BuildCommand(() => {
            if (!SettingsHelper.HasNetworkVersion) {
                Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion);
                return;
            }
            if (Factory.Singleton.DeviceManager.CheckConnectionAvailableWithMessage("Vous devez être connecté à internet pour synchroniser. Vérifiez votre connectivité et/ou redémarrez votre téléphone.")) {
                // The waiting overlay wraps the whole global push and stays open until the push
                // callback runs.
                Factory.Singleton.UIHelper.WaitingManager.Show("Synchronisation en cours", () => {
                    SynchronizerManager.New().GlobalPush((pushResult) => {
                        // The push callback is marshalled to the UI thread, which closes the
                        // overlay and then shows the result dialog.
                        Factory.Singleton.UIHelper.RunOnUiThread(() => {
                            Factory.Singleton.UIHelper.WaitingManager.Close();

                            if (!pushResult.IsSuccess) {
                                ASUiHelper.ShowErrorDialog("L'envoi des données a échoué.\n\n" + pushResult.Message);
                                // The failure dialog is always shown, even with an empty message.
                                // The message is logged only when it is non-empty.
                                if (!string.IsNullOrEmpty(pushResult.Message)) { Factory.Singleton.LogManager.AddError(pushResult.Message); }
                            } else {
                                ASUiHelper.ShowInfoDialog("Les patients et leur dossier de soins ont été envoyés avec succès !");
                            }
                        });
                    });
                });
            }
        }));

        [CommandBinding(UIComponentName = "flDisplayHelp")]
        public ICommand HelpCommand => this.helpCommand ?? (this.helpCommand = BuildCommand(() => {
            Factory.Singleton.DeviceManager.OpenUrl(GlobalConsts.KnowledgebaseWebSite);
        }));

        [CommandBinding(UIComponentName = "flDisplayIdea")]
        public ICommand IdeaCommand => this.ideaCommand ?? (this.ideaCommand = BuildCommand(() => {
            Factory.Singleton.DeviceManager.OpenUrl(GlobalConsts.SuggestionWebSite);
        }));

        /// <summary>
        /// A fresh ReportViewModel is initialised with this view model and used to share by email
        /// to the assistance address.
        /// </summary>
        [CommandBinding(UIComponentName = "flContactAssistance")]
        public ICommand ContactAssistanceCommand => this.contactAssistanceCommand ?? (this.contactAssistanceCommand = BuildCommand(() => {
            var reportVM = new ReportViewModel();
            reportVM.Init(this);
            reportVM.ShareEmail(GlobalConsts.ContactAssistanceMailAddress);
        }));

        /// <summary>
        /// Bound on iOS only. On a successful restore it reports success through the in-app
        /// manager's purchase-success handler.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Ios, UIComponentName = "flRestoreNetworkVersion")]
        public ICommand RestoreNetworkVersionCommand => this.restoreNetworkVersionCommand ?? (this.restoreNetworkVersionCommand = BuildCommand(() => {
            Factory.Singleton.InAppManager.RestoreNetworkVersion(() => { Factory.Singleton.InAppManager.OnPurchaseSuccess("Votre abonnement a été correctement restauré."); });
        }));

        [OWPropertyBinding(Platform = eBindingPlatform.Ios, PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "flRestoreNetworkVersion")]
        public bool ShowRestoreNetworkVersion {
            get => this.showRestoreNetworkVersion;
            set { this.RaiseAndSetIfChanged(ref this.showRestoreNetworkVersion, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Nothing is saved or navigated while ValidateInputs fails. On success the author's fields
        /// are overwritten and the change flag drives both the sync status and the background push.
        /// </summary>
        public void SaveAndClose() {
            if (ValidateInputs()) {
                bool userHasBeenChanged = false;

                // The flag must be computed before the author's fields are overwritten below, or
                // every comparison would see equal values.
                userHasBeenChanged = userHasBeenChanged || this.Auteur.Email != this.Email;
                userHasBeenChanged = userHasBeenChanged || this.Auteur.Nom != this.LastName;
                userHasBeenChanged = userHasBeenChanged || this.Auteur.Prenom != this.FirstName;
                userHasBeenChanged = userHasBeenChanged || this.Auteur.Telephone != this.Phone;

                this.Auteur.Email = this.Email;
                this.Auteur.Nom = this.LastName;
                this.Auteur.Prenom = this.FirstName;
                this.Auteur.Telephone = this.Phone;

                // SyncStatus is only ever raised to Updated here and never reset, so an unchanged
                // save keeps whatever status the author already had.
                if (userHasBeenChanged) {
                    this.Auteur.SyncStatus = eSyncStatus.Updated;
                }

                // A database failure is logged and swallowed, so the push and navigation below
                // still run.
                try {
                    if(this.AccessFromHome) {
                        Factory.Singleton.DatabaseManager.Update(this.Auteur);
                    }
                    else {
                        Factory.Singleton.DatabaseManager.InsertOrReplace(this.Auteur);
                    }
                }
                catch(Exception ex) {
                    Factory.Singleton.LogManager.AddError(ex);
                }

                // The author push is started on a background task and not awaited. Its result only
                // reaches the log, and only when a message is present.
                if (userHasBeenChanged) {
                    Task.Run(() => {
                        SynchronizerManager.New().AuthorPush((pushResult) => {
                            if(!String.IsNullOrEmpty(pushResult.Message)) Factory.Singleton.LogManager.AddError(pushResult.Message);
                        });
                    });
                }

                // The settings view is popped first. After a login, Home is then started, because
                // there is no previous Home screen to return to.
                Factory.Singleton.Navigator.PopCurrentView(false);
                if(!this.AccessFromHome)
                    Factory.Singleton.Navigator.StartView(eViewKind.Home);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, setting a single error and scrolling
        /// to its field. First name, last name and email are required; the phone is optional but,
        /// when given, must pass IsValidPhoneNumber.
        /// </summary>
        private bool ValidateInputs() {
            if (String.IsNullOrEmpty(this.FirstName)) {
                this.FirstNameError = "Votre prénom n'est pas renseigné";
                Factory.Singleton.UIHelper.ScrollTo(EtFirstName);
                return false;
            }
            if (String.IsNullOrEmpty(this.LastName)) {
                this.LastNameError = "Votre nom n'est pas renseigné";
                Factory.Singleton.UIHelper.ScrollTo(EtLastName);
                return false;
            }
            if (String.IsNullOrEmpty(this.Email)) {
                this.EmailError = "Votre email n'est pas renseigné";
                Factory.Singleton.UIHelper.ScrollTo(EtEmail);
                return false;
            }
            if(!String.IsNullOrEmpty(this.Email) && !this.Email.IsValidEmail()) {
                this.EmailError = "Votre email n'est pas valide";
                Factory.Singleton.UIHelper.ScrollTo(EtEmail);
                return false;
            }
            if(!String.IsNullOrEmpty(this.Phone) && !this.Phone.IsValidPhoneNumber()) {
                this.PhoneError = "phoneNumberNotValid".Translate();
                Factory.Singleton.UIHelper.ScrollTo(EtPhone);
                return false;
            }

            return true;
        }

        #endregion

    }
}
