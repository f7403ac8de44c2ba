/*
 * Runs the app's login screen. It exposes bindable commands and flags for sign-up, sign-in,
 * "remember me" and password recovery, and on start or reload it decides whether to skip straight
 * to the home view. A sign-in validates the input and calls the remote Login behind a waiting
 * overlay. The result then goes, on the UI thread, through TreatLoginResult to OnLoged, which
 * stores the credentials and network-version flags in SettingsHelper. OnLoged continues through
 * LoginHelper.HandleAppVersion into OnLogedCore. That rebuilds the local database, then finds the
 * author row locally, pulls it, inserts one from the login data, or sends the user to Settings.
 */
using Newtonsoft.Json;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;
using System;
using System.Linq;
using System.Windows.Input;
using Selvolia.Inputs;
using System.Net.Http;
using I18NPortable;
using ReactiveUI;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Objects.Auteur;

namespace Selvolia.Medical.AlbuSoins.App
{
	/// <summary>
	/// With opt-in serialization, only the members marked JsonProperty are written:
	/// ConnectedSessionId and DeepLinkUri.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class LoginViewModel : AuthenticationViewModel
	{
		#region Binding
		private LoginBinding login;
		public LoginBinding Login {
			get
			{
				// Fetched from Factory.Bindings on first access and cached, so later reads keep
				// returning that same instance.
				return login ?? (login = Factory.Bindings.Login);
			}
		}

		private ICommand subscriptionViewCommand;

		/// <summary>
		/// Inscription: vers interface inscription coordonnées
		/// </summary>
		[CommandBinding(UIComponentName = "btSubscription")]
		public ICommand SubscriptionViewCommand
		{
			get
			{
				// Built once and cached. When the binding asks for client-type selection, sign-up
				// starts on that view; otherwise it goes straight to the coordinates view.
				return this.subscriptionViewCommand ?? (this.subscriptionViewCommand = this.BuildCommand(delegate
				{
					if (Login.ShowClientTypeSelection)
						Factory.Navigator.StartView(eViewKind.InscrClientType, false, false, true, true);
					else
						Factory.Navigator.StartView(eViewKind.InscrCoordinates, false, false, true, true);
				}));
			}
		}

		private bool inscriptionVisible;
		[OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "btSubscription")]
		public bool InscriptionVisible
		{
			get { return this.inscriptionVisible; }
			// RaiseAndSetIfChanged stores the value and raises a change notification only when the
			// value differs, so setting the same value again notifies nothing.
			set { this.RaiseAndSetIfChanged(ref this.inscriptionVisible, value); }
		}


		private bool rememberUser;

		/// <summary>
		/// Rester connecté ?
		/// </summary>
		[TWPropertyBinding(UIComponentName = "cbRememberUser")]
		public bool RememberUser
		{
			get { return this.rememberUser; }
			set { this.RaiseAndSetIfChanged(ref this.rememberUser, value); }
		}

		private ICommand connectionViewCommand;

		/// <summary>
		/// Se connecter
		/// </summary>
		[CommandBinding(UIComponentName = "btConnection")]
		public ICommand ConnectionViewCommand
		{
			get
			{
				return this.connectionViewCommand ?? (this.connectionViewCommand = this.BuildCommand(delegate
				{
					// When ValidateInput returns false, nothing else happens: the keyboard stays
					// open and no request is sent.
					if (this.ValidateInput())
					{
						this.Factory.UIHelper.HideKeyboard();
						this.RemoteLogin();
					}
				}));
			}
		}

		private ICommand passwordLostViewCommand;

		/// <summary>
		/// Mot de passe oublié
		/// </summary>
		[CommandBinding(UIComponentName = "btFogottenPassword")]
		public ICommand PasswordLostViewCommand
		{
			get
			{
				return this.passwordLostViewCommand ?? (this.passwordLostViewCommand = this.BuildCommand(delegate
				{
					this.PasswordLost();
				}));
			}
		}

		public override string ScreenTitle => "connection".Translate();

		private ICommand switchRememberUser;

		/// <summary>
		/// Rester connecté ?
		/// </summary>
		[CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "llRememberUser")]
		public ICommand SwitchRememberUser
		{
			get
			{
				return this.switchRememberUser ?? (this.switchRememberUser = this.BuildCommand(delegate
				{
					// Android-only binding on the row around the checkbox. Tapping the row flips
					// the same property the two-way checkbox binding uses, so both stay in step.
					RememberUser = !RememberUser;
					Factory.UIHelper.HideKeyboard();
				}));
			}
		}

		[JsonProperty]
		public Guid? ConnectedSessionId { get; set; }

		/// <summary>
		/// Uri d'accès à l'application
		/// </summary>
		[JsonProperty]
		public string DeepLinkUri { get; set; }
		#endregion

		#region Constructors and navigation
		public LoginViewModel() { }

		internal override void OnViewStarted()
		{
			base.OnViewStarted();
			// When no login has ever been stored, all three tutorial flags are set back to true
			// before anything else.
			if (SettingsHelper.Login == null)
			{
				SettingsHelper.TutoPatientsAdd = true;
				SettingsHelper.TutoPatientsAll = true;
				SettingsHelper.TutoPatientsRecents = true;
			}
			// The database manager is reset each time this view starts, before any navigation
			// decision.
			Factory.ResetDatabaseManager();

			// RememberUser is loaded from settings before GoToHome, which may leave this screen
			// right away.
			RememberUser = SettingsHelper.RememberUser;
			GoToHome();
			// The sign-up button is shown only for the Albus software mark.
			InscriptionVisible = Factory.SoftwareMark == eSoftwareMark.Albus;
		}

		private void GoToHome()
		{
			if (CanDirectlyAccessHome())
				Factory.Navigator.StartView(eViewKind.Home, true, false, true, true);
		}

		internal override void OnReload()
		{
			base.OnReload();
			GoToHome();
		}

		private bool CanDirectlyAccessHome()
		{
			// A deep link takes priority. When one is set, the stored credentials are not looked
			// at and only IsSameUserConnected decides.
			if (DeepLinkUri != null)
				return ASDeviceHelper.DeepLinking.IsSameUserConnected(DeepLinkUri);

			// All three conditions must hold. For example, a stored login and password with
			// RememberUser false keeps the user on the login screen.
			return !string.IsNullOrEmpty(SettingsHelper.Login) && !string.IsNullOrEmpty(SettingsHelper.Password) && SettingsHelper.RememberUser;
		}
		#endregion

		#region Methods
		private void RemoteLogin()
		{
			// When the connection check fails, no overlay is shown and no request is sent.
			if (Factory.DeviceManager.CheckConnectionAvailableWithLoginMessage())
				Factory.UIHelper.WaitingManager.Show("Connexion…", async () =>
				{
					ItemResult<LoginItem> lr = null;

					try
					{
						lr = await Factory.RemoteManager.AlbuSoins.Login(UserLogin, UserPassword, null);

						// The overlay is closed and the result is handled on the UI thread,
						// because the await may resume on another thread.
						this.Factory.UIHelper.RunOnUiThread(() =>
						{
							Factory.UIHelper.WaitingManager.Close();

							this.TreatLoginResult(lr);
						});

					}
					catch (Exception e)
					{
						this.Factory.UIHelper.RunOnUiThread(() =>
						{
							Factory.UIHelper.WaitingManager.Close();
							// Network-type failures (WebException, TaskCanceledException,
							// HttpRequestException) go to OnConnectionError with the full
							// exception text. Any other exception shows the generic error dialog.
							if (e is System.Net.WebException || e is System.Threading.Tasks.TaskCanceledException || e is HttpRequestException)
							{
								OnConnectionError(e.ToString());
							}
							else
							{
								ASUiHelper.ShowErrorDialog(e.ToString());
							}
						});
					}
				});
		}

		private void PasswordLost()
		{
			// For these two marks, password recovery is left to the desktop software, so no dialog
			// asks for an identifier.
			if (Factory.SoftwareMark == eSoftwareMark.EvbeTec || Factory.SoftwareMark == eSoftwareMark.AlbusReseauDistant)
			{
				ASUiHelper.ShowInfoDialog($"Veuillez utiliser le logiciel {GlobalConsts.LogicielType} pour retrouver le mot de passe.");
			}
			else
			{
				Factory.UIHelper.ShowRequestTextDialog("Votre identifiant", "Pour récupérer votre mot de passe, saisissez votre identifiant de connexion :", (string typedLogin) =>
				{
					if (string.IsNullOrWhiteSpace(typedLogin))
					{
						// A blank identifier shows an error and, once that is dismissed, calls
						// PasswordLost again, reopening the request dialog.
						ASUiHelper.ShowErrorDialog("Vous devez saisir votre identifiant de connexion.", () =>
						{
							PasswordLost();
						});
					}
					else
					{
						Factory.UIHelper.WaitingManager.Show("Récupération de votre\nmot de passe…", async () =>
						{
							var r = await Factory.RemoteManager.AlbuSoins.SendPassword(typedLogin);
							Factory.UIHelper.WaitingManager.Close();
							if (r.IsSuccess)
							{
								string title = "Compte Albus";
								switch (r.Data)
								{
									case ePasswordLostResult.MicrosoftAccount: Factory.UIHelper.ShowDialog(title, $"Votre identifiant est rattaché à un compte Albus Réseau Distant ou EvbeTec. Utilisez votre logiciel Albus pour retrouver votre mot de passe.", false); break;
									case ePasswordLostResult.NoAccount: Factory.UIHelper.ShowDialog(title, "Cet identifiant n'est rattaché à aucun compte. Vérifiez votre saisie ou essayez un autre identifiant.", false); break;
									case ePasswordLostResult.Error: ASUiHelper.ShowErrorDialog("Une erreur inconnue est survenue. Si le problème persiste, contactez l'assistance."); break;
									case ePasswordLostResult.InvalidFormat: ASUiHelper.ShowErrorDialog("Cet identifiant n'est pas valide. Si le problème persiste, Contactez l'assistance."); break;
									case ePasswordLostResult.EmailNotFound: ASUiHelper.ShowErrorDialog("Aucun numéro n'est renseigné pour cet identifiant."); break;
									case ePasswordLostResult.PasswordSent: Factory.UIHelper.ShowDialog("Félicitations !", $"Nous vous avons envoyé un email contenant votre mot de passe !", false); break;
									// Any ePasswordLostResult value not listed above throws.
									default: throw new InvalidEnumException<ePasswordLostResult>(r.Data);
								}
							}
							else
							{
								Factory.LogManager.AddError("Erreur lors de l'appel au serveur", r.Message);
								ASUiHelper.ShowErrorDialog(r.Message);
							}
						});
					}
				}, UserLogin, "emailExample".Translate());
			}
		}

		private void OnConnectionError(string message = null)
		{
			// A null or whitespace message is replaced by the stock "server unavailable" text.
			DisplayError(string.IsNullOrWhiteSpace(message) ? "Le serveur est indisponible ou votre connexion internet est instable. Veuillez réessayer." : message);
		}

		private void TreatLoginResult(ItemResult<LoginItem> lr)
		{
			// A non-null Error overrides Status entirely. Inside this branch Error is null, so the
			// ConnectionError case passes the stock text.
			if (lr.Error == null)
			{
				switch (lr.Status)
				{
					case eResultStatus.Success:
						this.OnLoged(lr.Data);
						break;

					case eResultStatus.LoginError:
					case eResultStatus.PasswordError:
						ASUiHelper.ShowErrorDialog("Identifiant ou mot de passe incorrect.");
						break;

					case eResultStatus.ConnectionError:
						OnConnectionError(string.IsNullOrWhiteSpace(lr.Error) ? "Le serveur est indisponible ou votre connexion internet est instable. Veuillez réessayer." : lr.Error);
						break;

					default:
						this.DisplayError($"La valeur de login {lr.Status} n'est pas supporté.");
						break;
				}
			}
			else
			{
				DisplayError(lr.Error);
			}
		}

		private void OnLoged(LoginItem lr)
		{
			// ForceNetworkVersion overrides the server flag before it is stored.
			if (Login.ForceNetworkVersion)
				lr.IsASNetworkOptionActivated = true;

			SettingsHelper.IsNetworkVersionGifted = lr.IsASNetworkOptionActivated;

			// An activated option grants the network version. When it is not activated, the stored
			// flag is cleared only if a different login than the stored one signs in. For example,
			// the same user with HasNetworkVersion already true keeps it.
			if (lr.IsASNetworkOptionActivated)
			{
				SettingsHelper.HasNetworkVersion = true;
			}
			else if (UserLogin != SettingsHelper.Login)
			{
				SettingsHelper.HasNetworkVersion = false;
			}

			// Debug overrides run after the server-based value. ForceDisableNetworkVersion runs
			// last, so it wins over HasNetworkVersion.
			if (DebugConfig.HasNetworkVersion)
				SettingsHelper.HasNetworkVersion = DebugConfig.HasNetworkVersion;

			if (DebugConfig.ForceDisableNetworkVersion)
				SettingsHelper.HasNetworkVersion = false;

			// A non-null DebugConfig.UserId replaces the server's user id. That id is then stored,
			// used as the session id and used for the author lookup.
			lr.UserId = DebugConfig.UserId ?? lr.UserId;

			// The credentials are saved even when RememberUser is false. CanDirectlyAccessHome
			// also checks RememberUser before skipping this screen.
			SettingsHelper.Login = UserLogin;
			SettingsHelper.Password = UserPassword;
			SettingsHelper.PasswordSavedDate = DateTime.Now;
			SettingsHelper.UserId = lr.UserId;
			SettingsHelper.RememberUser = RememberUser;
			SettingsHelper.LoginType = lr.LoginType;
			// The login-type header is added only after LoginType has been stored in settings.
			Factory.RemoteManager.AlbuSoins.AddHeaderLoginType(SettingsHelper.LoginType);

			ConnectedSessionId = lr.UserId;

			// OnLogedCore is passed as the continuation of the app-version handling rather than
			// called directly.
			LoginHelper.HandleAppVersion(lr, () => this.OnLogedCore(lr), true);
		}

		private void OnLogedCore(LoginItem lr)
		{
			this.Factory.UIHelper.WaitingManager.Show(() =>
			{
				// The database manager is reset again so that the tables are created for the user
				// who just signed in.
				Factory.ResetDatabaseManager();
				// GetUpdateNewData runs as the per-version update step. Its error callback closes
				// the overlay and shows the message.
				this.Factory.DatabaseManager.CreateTablesAndUpdates((version, callback) => this.GetUpdateNewData(version, (errorMessage) => {
					this.Factory.UIHelper.WaitingManager.Close();
					this.Factory.UIHelper.ShowError(errorMessage);
				}, callback), () =>
				{
					// This runs once the tables are ready: cabinets are handled first, then the
					// author is looked up by the user id.
					LoginHelper.HandleCabinets(lr);

					Auteur auteur = Factory.DatabaseManager.Find<Auteur>(lr.UserId);
					if (auteur != null)
					{
						this.Factory.UIHelper.WaitingManager.Close();
						Factory.UIHelper.RunOnUiThread(() => Factory.Navigator.StartView(eViewKind.Home, true, false, true, true));
					}
					else
					{
						// Pull auteur
						SynchronizerManager.New().FirstConnexionPull(result =>
						{
							try
							{
								Factory.UIHelper.WaitingManager.Close();
								if (result.IsSuccess)
								{
									// Items holds key/value pairs keyed by author. When nothing
									// matches, the default pair's Key is null. More than one match
									// makes SingleOrDefault throw, and the catch below only logs
									// that.
									Auteur auteurPulled = result.Items.SingleOrDefault(a => a.Key.AuteurId == lr.UserId).Key;
									if (auteurPulled != null)
									{
										Factory.Navigator.StartView(eViewKind.Home, true, false, true, true);
									}
									else if (!string.IsNullOrEmpty(lr.FirstName) && !string.IsNullOrEmpty(lr.Name) && UserLogin.IsValidEmail())
									{
										// Add auteur
										Auteur auteurToAdd = new Auteur()
										{
											AuteurId = lr.UserId,
											Nom = lr.Name,
											Prenom = lr.FirstName,
											Email = UserLogin,
											SyncStatus = eSyncStatus.UpdatedOnClient
										};
										// The new author row is inserted locally with status
										// UpdatedOnClient before navigating home.
										Factory.DatabaseManager.Insert(auteurToAdd);

										Factory.Navigator.StartView(eViewKind.Home, true, false, true, true);
									}
									else
									{
										// Inscription complète
										Factory.Navigator.StartView(eViewKind.Settings, true, false, true, true);
									}
								}
								else
								{
									Factory.LogManager.AddError("Erreur lors de l'appel au serveur", result.Message);
									// A failed pull is logged, and after the error dialog is
									// dismissed the user is sent to Settings.
									ASUiHelper.ShowErrorDialog(result.Message, () => Factory.Navigator.StartView(eViewKind.Settings, true, false, true, true));
								}
							}
							catch (Exception e)
							{
								// Exceptions here are only logged. The overlay was already closed
								// at the top of the try block.
								Factory.LogManager.AddError(e);
							}
						});
					}
				});
			});
		}

		private void DisplayError(string _error)
		{
			// The dismiss callback does nothing, so closing the dialog leaves the user on this
			// screen.
			ASUiHelper.ShowErrorDialog(_error, () => { });
		}

		public void ShowDisclaimer(Action _onDisclaimerAccepted = null)
		{
			// Once the disclaimer has been accepted, the callback runs at once. The flag is set
			// only by the dialog's button, so closing the dialog in any other way leaves it unset.
			if (SettingsHelper.DisclaimerShown)
			{
				_onDisclaimerAccepted?.Invoke();
				return;
			}

			Factory.UIHelper.ShowDialog("beCareful".Translate(), "disclaimer".Translate(GlobalConsts.SoftwareName, GlobalConsts.SoftwareName), null, null, new DialogButton("disclaimerBtn".Translate(), () =>
			{
				SettingsHelper.DisclaimerShown = true;
				_onDisclaimerAccepted?.Invoke();
			}), false);
		}

		private void GetUpdateNewData(int _version, Action<string> _onError, Action<bool> _callback)
		{
			// Reports success for every version without fetching anything, so table creation
			// always moves on to its completion step.
			_callback.Invoke(true);
		}

		/// <summary>
		/// Synchronisation des données communes
		/// </summary>
		private void PullSpecificData(eSynchronizerType[] _targets, Action<string> _onError, Action<bool> _callback)
		{
			this.Factory.UIHelper.WaitingManager.Update("downloadMajData".Translate());
			// When a sync is already running, the callback receives false first and the error
			// message is shown afterwards.
			if (SynchronizerManagerV2.Instance.Busy)
			{
				_callback.Invoke(false);
				_onError.Invoke("syncBusy".Translate());
				return;
			}

			// This captured flag links the two callbacks. The result handler reports false on
			// failure, and the completion handler reports true only when the pull succeeded, so
			// the callback receives exactly one outcome from them.
			bool isPullSuccess = false;
			SynchronizerManagerV2.Instance.Request(SyncBehaviorOptions.PullOnly,
				new SyncPullRequestOptions()
				{
					Targets = _targets,
				},
				null,
				(r) =>
				{
					isPullSuccess = r.IsSuccess;
					if (!isPullSuccess)
					{
						_callback.Invoke(false);
						_onError.Invoke("downloadMajDataError".Translate());
					}
				},
				null,
				() =>
				{
					if (isPullSuccess)
					{
						_callback.Invoke(true);
					}
				});
		}

		#endregion
	}
}
