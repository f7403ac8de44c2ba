/*
 * Drives the home screen: it switches between a welcome or network-version banner and a
 * nearby-patient banner, and routes the screen's buttons to other views. Each time a login or
 * settings view model initializes it, Init connects billing to recompute the network-version flag,
 * starts a background cleanup and sync push, and requests the user's position. Patients are loaded
 * from the database, those without coordinates are geolocated and saved, and
 * DetectPatientProximity then picks the closest one. The patient list and the user's position are
 * shared by the location callback and the load path, and proximity is only evaluated once both are
 * present. OnReload refreshes the banner text, relocates the user when the last fix is stale, and
 * reloads patients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using I18NPortable;
using Newtonsoft.Json;
using Plugin.Geolocator.Abstractions;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
	#region Classes

	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public partial class HomeViewModel : ViewModel
	{
		#region Members
	
		/// <summary>
		/// Holds the cancellation source returned by GlobalPush while a push runs; the push
		/// callback sets it back to null.
		/// </summary>
		private CancellationTokenSource PushToken;

		/// <summary>
		/// Replaced as a whole by LoadPatients and read by DetectPatientProximity; while it is
		/// null, proximity detection does nothing.
		/// </summary>
		private List<Patient> patients;

		/// <summary>
		/// Stays null until the first location fix, which blocks proximity detection and makes
		/// OnReload request a location.
		/// </summary>
		private GpsCoordinates UserCoordinates;

		private HomeBinding home;

		private bool networkInfoVisible;

		private string textInfo;

		private ICommand tryNetworkVersionCommand;

		private bool patientInfoVisible;

		private string patientAvatarPath;

		private string patientTextInfo;

		private ICommand patientButtonCommand;

		private ICommand patientsViewCommand;

		private ICommand shareViewCommand;

		private ICommand settingsViewCommand;

		#endregion Members

		#region Properties

		public override string ScreenTitle
		{
			get { return "home".Translate(); }
		}

		/// <summary>
		/// Serialized under the opt-in policy; set by DetectPatientProximity and required by
		/// PatientButtonCommand before it opens the timeline.
		/// </summary>
		[JsonProperty] public Guid? NearPatientId { get; set; }

		[JsonProperty] public string DeepLinkUri { get; set; }

		#endregion Properties

		#region Constructor

		public HomeViewModel()
		{
			AddInitiator<LoginViewModel>(vm =>
			{
				// The deep link is moved rather than copied: the login view model's value is
				// cleared, so after the hand-off only this view model holds it.
				DeepLinkUri = vm.DeepLinkUri;
				vm.DeepLinkUri = null;

				Init();
			});

			AddInitiator<SettingsViewModel>(vm =>
			{
				Init();
			});

			// Initial banner state, kept until CheckNetworkVersion or DetectPatientProximity
			// changes it.
			TextInfo = GlobalConsts.WelcomeInAlbusoins;
			NetworkInfoVisible = true;
			PatientInfoVisible = false;
		}

		private void Init()
		{
			// The billing callback can trigger a second PushGlobal if the network version has just
			// become active; PushGlobal and LocateUser below start without waiting for it.
			Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.InAppManager.ConnectBillingService(OnBillingServiceConnected);

			PushGlobal();
			LocateUser();
		}

		#endregion Constructor

		#region Bindings

		[SubObjectBinding]
		public HomeBinding Home
		{
			// Fetched from the factory bindings on first access and cached in the field
			// afterwards.
			get => home ?? (home = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Bindings.Home);
		}

		[OWPropertyBinding(UIComponentName = "flHomeInfos", PropertyNameLogic = ePropertyNameLogic.Visible)]
		public bool NetworkInfoVisible
		{
			get => networkInfoVisible;

			set => this.RaiseAndSetIfChanged(ref networkInfoVisible, value);
		}

		[OWPropertyBinding(UIComponentName = "tvHomeInfos")]
		public string TextInfo
		{
			get { return textInfo; }

			set { this.RaiseAndSetIfChanged(ref textInfo, value); }
		}

		[CommandBinding(UIComponentName = "btFlHomeInfos")]
		public ICommand TryNetworkVersionCommand
		{
			// Like the other commands, it is built on first access and cached; it navigates only
			// when the network version is not owned and a connection is available, and otherwise
			// the tap does nothing.
			get => tryNetworkVersionCommand ?? (tryNetworkVersionCommand = BuildCommand(() =>
				{
					if (!SettingsHelper.HasNetworkVersion && Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DeviceManager.CheckConnectionAvailable())
					{
						Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Navigator.StartView(eViewKind.NetworkVersion, _withPop: false, _animate: false, _clearStack: true);
					}
				}
				));
		}

		[OWPropertyBinding(UIComponentName = "flHomePatient", PropertyNameLogic = ePropertyNameLogic.Visible)]
		public bool PatientInfoVisible
		{
			get => patientInfoVisible;

			set => this.RaiseAndSetIfChanged(ref patientInfoVisible, value);
		}

		[ImageBinding(UIComponentName = "ivAvatar",
			Type = eImageSourceType.ValueDetermined,
			Way = eBindingWay.OneWay,
			Target = "PatientAvatarMedium")]
		public string PatientAvatarPath
		{
			get => patientAvatarPath;

			set => this.RaiseAndSetIfChanged(ref patientAvatarPath, value);
		}

		[OWPropertyBinding(UIComponentName = "tvPatientName")]
		public string PatientTextInfo
		{
			get { return patientTextInfo; }

			set { this.RaiseAndSetIfChanged(ref patientTextInfo, value); }
		}

		[CommandBinding(UIComponentName = "btFlHomePatient")]
		public ICommand PatientButtonCommand
		{
			get => patientButtonCommand ?? (patientButtonCommand = BuildCommand(() =>
				{
					// Stays inert until proximity detection has found a patient.
					if (NearPatientId != null)
					{
						Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Navigator.StartView(eViewKind.Timeline, _withPop: false, _animate: false, _clearStack: true);
					}
				}
				));
		}

		[CommandBinding(UIComponentName = "btPatients")]
		public ICommand PatientViewCommand
		{
			get
			{
				return patientsViewCommand ?? (patientsViewCommand = BuildCommand(() =>
				{
					Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Navigator.StartView(eViewKind.PatientsList, _withPop: false, _animate: false, _clearStack: true);
				}
				));
			}
		}

		[CommandBinding(UIComponentName = "btShare")]
		public ICommand ShareViewCommand
		{
			get
			{
				return shareViewCommand ?? (shareViewCommand = BuildCommand(() =>
				{
					// CanShare chooses between the in-app share view and the helper's share
					// activity; ShowSharePatientsActivity returns a delegate that is invoked at
					// once.
					if (Home.CanShare)
					{
						Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Navigator.StartView(eViewKind.ShareReceivePatient, _withPop: false, _animate: false, _clearStack: true);
					}
					else
					{
						SharePatientHelper.ShowSharePatientsActivity(eDataSource.ReceivePatient)();
					}
				}));
			}
		}

		[CommandBinding(UIComponentName = "btSettings")]
		public ICommand SettingsViewCommand
		{
			get
			{
				return settingsViewCommand ?? (settingsViewCommand = BuildCommand(() =>
				{
					// Positional arguments mean no pop, no animation and a cleared stack, the same
					// as the named arguments in the other commands.
					Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Navigator.StartView(eViewKind.Settings, false, false, true);
				}
				));
			}
		}

		#endregion Bindings

		#region Methods

		/// <summary>
		/// Returns true only when it navigated to the promotion. Each call without the network
		/// version adds one to the launch counter until it reaches 10; the next call shows the
		/// promotion once and sets NetworkPromShown. For example, starting from 0, ten calls raise
		/// the counter to 10 and the eleventh navigates. Owning the network version resets the
		/// counter to 0.
		/// </summary>
		internal bool ShowAlbuSoinsReseauPromIfNeeded()
		{
			if (SettingsHelper.HasNetworkVersion)
			{
				SettingsHelper.LaunchAppCount = 0;
			}
			else
			{
				var launchAppCount = SettingsHelper.LaunchAppCount;
				if (launchAppCount < 10)
				{
					SettingsHelper.LaunchAppCount = launchAppCount + 1;
				}
				else if (!SettingsHelper.NetworkPromShown)
				{
					SettingsHelper.NetworkPromShown = true;
					Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.Navigator.StartView(eViewKind.NetworkVersion, _withPop: false, _animate: false, _clearStack: true);
					return true;
				}
			}

			return false;
		}

		internal void ShowSequencesPromIfNeeded()
		{
			// Marking the promotion as shown means the dialog below is never displayed while
			// sequences are disabled.
			if (GlobalConsts.DisableSequence)
			{
				SettingsHelper.SequencesPromShown = true;
			}

			if (Home.ShowSequencesProm && !SettingsHelper.SequencesPromShown)
			{
				Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.ShowDialog("newsTheRoutine".Translate(),
					"newsTheRoutineExplanation".Translate(),
					null, null,
					new DialogButton("capito".Translate(), () =>
					{
						// The flag is set only from this button's action, so the dialog shows
						// again on later calls until that button is used.
						SettingsHelper.SequencesPromShown = true;
					}), false);
			}
		}

		private void PushGlobal()
		{
			// Runs on a thread-pool thread and removes the sample patient once its sync status is
			// no longer New. It then truncates overlong fields and logs orphan events, and only
			// with the network version does it push.
			Task.Run(() =>
			{
				var demoPatient = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.Find<Patient>(GlobalConsts.PatientSampleId);
				if (demoPatient != null && demoPatient.SyncStatus != eSyncStatus.New)
				{
					Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.Delete<Patient>(GlobalConsts.PatientSampleId);
				}

				FixFieldLengths();
				CheckPatientIds();

				if (SettingsHelper.HasNetworkVersion)
				{
					var syncManager = SynchronizerManager.New();

					PushToken = syncManager.GlobalPush(pushResult =>
					{
						// The callback clears the token and reloads patients unless the push was
						// canceled, so patients are loaded here only after a push that completed.
						PushToken = null;

						if (!pushResult.IsCanceled)
						{
							LoadPatients();
						}
					});
				}
			});
		}

		/// <summary>
		/// Records in the logs the events whose patient is not on the device, so the support can
		/// see them in the report.
		/// </summary>
		private void CheckPatientIds()
		{
			var db = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager;
			// Events are grouped by missing patient id, so each absent id gets one log entry with
			// its event count; for example, three events for one unknown id give a single entry
			// reporting 3.
			var patientIds = new HashSet<Guid>(db.Table<Patient>().Select(p => p.PatientId));
			foreach (var orphans in db.Table<Evenement>().Where(e => !patientIds.Contains(e.PatientId)).GroupBy(e => e.PatientId))
				Factory.LogManager.AddError($"{orphans.Count()} évènement(s) du patient {orphans.Key} absent de l'appareil.", null, orphans.Key);
		}

		private void FixFieldLengths()
		{
			// The settings hold a per-user map, so the fix runs once for each user id. noFail
			// becomes true when any record was truncated, and the map stores !noFail, so a user is
			// marked done only after a pass that changed nothing. For example, a first pass that
			// trims two authors stores false; the next pass finds none, stores true, and later
			// calls skip the block.
			var fixProcessed = SettingsHelper.DbFieldLengthFixed;
			if (!fixProcessed.ContainsKey(SettingsHelper.UserId) ||
				!fixProcessed[SettingsHelper.UserId])
			{
				var noFail = false;

				var dbManager = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager;

				// Only records whose SyncStatus is Synchro are checked; author names are limited
				// to 50 characters and emails to 100.
				var auteurs = dbManager.Table<Auteur>(a => a.SyncStatus == eSyncStatus.Synchro)
					.Where(a => (a.Nom != null && a.Nom.Length > 50) ||
					(a.Prenom != null && a.Prenom.Length > 50) ||
					(a.Email != null && a.Email.Length > 100));

				foreach (var a in auteurs)
				{
					noFail = true;

					a.Nom = LimitFieldLength(a.Nom, length: 50);
					a.Prenom = LimitFieldLength(a.Prenom, length: 50);
					a.Email = LimitFieldLength(a.Email, length: 100);

					dbManager.InsertOrReplace(a);
				}

				var constantes = dbManager.Table<Constante>(c => c.SyncStatus == eSyncStatus.Synchro)
					.Where(c => c.Nom?.Length > 100);

				foreach (var c in constantes)
				{
					noFail = true;

					c.Nom = LimitFieldLength(c.Nom, length: 100);

					dbManager.InsertOrReplace(c);
				}

				var soins = dbManager.Table<Soin>(s => s.SyncStatus == eSyncStatus.Synchro)
					.Where(s => s.Nom?.Length > 100);

				foreach (var s in soins)
				{
					noFail = true;

					s.Nom = LimitFieldLength(s.Nom, length: 100);

					dbManager.InsertOrReplace(s);
				}

				var evts = dbManager.Table<Evenement>(e => e.SyncStatus == eSyncStatus.Synchro)
					.Where(e => e.Tag?.Length > 100);

				foreach (var e in evts)
				{
					noFail = true;

					e.Tag = LimitFieldLength(e.Tag, length: 100);

					dbManager.InsertOrReplace(e);
				}

				// Patient limits are 50 for names and 150 for address parts; medical history text
				// uses PatientFormViewModel.LimitLength.
				var patients = dbManager.Table<Patient>(p => p.SyncStatus == eSyncStatus.Synchro)
					.Where(p => (p.Nom != null && p.Nom.Length > 50) ||
					(p.Prenom != null && p.Prenom.Length > 50) ||
					(p.Rue != null && p.Rue.Length > 150) ||
					(p.Complement != null && p.Complement.Length > 150) ||
					(p.Ville != null && p.Ville.Length > 150) ||
					(p.Antecedents != null && p.Antecedents.Length > PatientFormViewModel.LimitLength) ||
					(p.HistoireMaladie != null && p.HistoireMaladie.Length > PatientFormViewModel.LimitLength)).ToArray();

				foreach (var p in patients)
				{
					noFail = true;

					p.Nom = LimitFieldLength(p.Nom, length: 50);
					p.Prenom = LimitFieldLength(p.Prenom, length: 50);
					p.Rue = LimitFieldLength(p.Rue, length: 150);
					p.Complement = LimitFieldLength(p.Complement, length: 150);
					p.Ville = LimitFieldLength(p.Ville, length: 150);
					p.Antecedents = LimitFieldLength(p.Antecedents, length: PatientFormViewModel.LimitLength);
					p.HistoireMaladie = LimitFieldLength(p.HistoireMaladie, length: PatientFormViewModel.LimitLength);

					dbManager.InsertOrReplace(p);
				}

				var traitements = dbManager.Table<Traitement>(t => t.SyncStatus == eSyncStatus.Synchro)
					.Where(t => (t.Nom != null && t.Nom.Length > 100) ||
					(t.Dose != null && t.Dose.Length > 50) ||
					(t.Quantite != null && t.Quantite.Length > 50) ||
					(t.Forme != null && t.Forme.Length > 50) ||
					(t.NoteLibre != null && t.NoteLibre.Length > 1000)
					).ToArray();

				foreach (var t in traitements)
				{
					noFail = true;

					t.Nom = LimitFieldLength(t.Nom, length: 100);
					t.Dose = LimitFieldLength(t.Dose, length: 50);
					t.Quantite = LimitFieldLength(t.Quantite, length: 50);
					t.Forme = LimitFieldLength(t.Forme, length: 50);
					t.NoteLibre = LimitFieldLength(t.NoteLibre, length: 1000);

					dbManager.InsertOrReplace(t);
				}

				var wounds = dbManager.Table<Wound>(w => w.SyncStatus == eSyncStatus.Synchro)
					.Where(w => (w.StateDetails != null && w.StateDetails.Length > 1000) ||
					(w.CleaningDetails != null && w.CleaningDetails.Length > 1000) ||
					(w.BandageDetails != null && w.BandageDetails.Length > 1000) ||
					(w.LocationDetails != null && w.LocationDetails.Length > 1000)).ToArray();

				foreach (var w in wounds)
				{
					noFail = true;

					w.StateDetails = LimitFieldLength(w.StateDetails, length: 1000);
					w.CleaningDetails = LimitFieldLength(w.CleaningDetails, length: 1000);
					w.BandageDetails = LimitFieldLength(w.BandageDetails, length: 1000);
					w.LocationDetails = LimitFieldLength(w.LocationDetails, length: 1000);

					dbManager.InsertOrReplace(w);
				}

				fixProcessed[SettingsHelper.UserId] = !noFail;
				SettingsHelper.DbFieldLengthFixed = fixProcessed;
			}
		}

		/// <summary>
		/// Returns null unchanged and otherwise keeps at most the first length UTF-16 code units;
		/// for example, a 60-character name with a limit of 50 keeps its first 50.
		/// </summary>
		private string LimitFieldLength(string val, int length)
		{
			if (val == null) return null;

			if (val.Length > length)
			{
				return val.Substring(0, length);
			}

			return val;
		}

		/// <summary>
		/// The list is replaced only once loading is done, so proximity checks that run during
		/// loading see the previous list.
		/// </summary>
		private async void LoadPatients()
		{
			// Patients are collected in a fresh list off the UI thread, so the shared field is
			// replaced in a single assignment.
			var loadedPatients = new List<Patient>();

			await Task.Run(() =>
			{
				var loaded = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.GetPatients(true);
				foreach (var p in loaded)
				{
					// When IsAlive is false the loop stops early, and the partial list is still
					// assigned and used for proximity afterwards.
					if (!IsAlive)
					{
						break;
					}

					// A zero in either coordinate counts as missing. The patient is saved only
					// when UpdateLocalization reports success; a failed save is logged and the
					// patient is still added.
					if (p.Longitude == 0 || p.Latitude == 0)
					{
						if (p.UpdateLocalization())
						{
							try
							{
								Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.Update(p);
							}
							catch (Exception e)
							{
								Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.LogManager.AddError(e);
							}
						}
					}

					loadedPatients.Add(p);
				}
			});

			patients = loadedPatients;

			await DetectPatientProximity();
		}

		private void LocateUser()
		{
			// A location is requested only when geolocation is enabled. The callback stores the
			// position and the time used by OnReload's ten-minute staleness check, then runs
			// proximity detection on the thread pool.
			if (Home.EnableGeolocation)
			{
				Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DeviceManager.LocateUser(pos =>
				{
					UserCoordinates = new GpsCoordinates(pos.Latitude, pos.Longitude);
					SettingsHelper.LatestLocationDateTime = DateTime.Now;

					Task.Run(async () => await DetectPatientProximity());
				});
			}
		}

		private async Task DetectPatientProximity()
		{
			// Without a non-empty patient list and a known position it returns at once, leaving
			// both banners unchanged.
			if (patients?.Count > 0 && UserCoordinates != null)
			{
				await Task.Run(() =>
				{
					// A copy of the list is taken first so the query works on a stable snapshot.
					var closestParient = patients.ToList()
						.Where(p => p.Latitude != 0 && p.Longitude != 0)
						.Select(p => new
						{
							Patient = p,
							Distance = new GpsCoordinates(p.Latitude, p.Longitude).DistanteTo(UserCoordinates)
						})
						.OrderBy(p => p.Distance)
						.FirstOrDefault();

					// Banner properties are changed on the UI thread. Patients with a zero
					// coordinate are excluded from the search, and the nearest one decides the
					// banner: a distance of 150 shows the patient banner, while 250 restores the
					// network banner.
					Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.RunOnUiThread(() =>
					{
						if (closestParient != null && closestParient.Distance < 200)
						{
							NetworkInfoVisible = false;

							PatientInfoVisible = true;
							PatientTextInfo = "Vous êtes localisé à proximité de " + closestParient.Patient.GetFullName();
							PatientAvatarPath = closestParient.Patient.GetAvatar();

							NearPatientId = closestParient.Patient.PatientId;
						}
						else
						{
							NetworkInfoVisible = true;
							PatientInfoVisible = false;
						}
					});
				});
			}
		}

		private void OnBillingServiceConnected()
		{
			// The earlier value is captured to detect a change. The flag is true if the version
			// was gifted or purchased; a true debug setting forces it on, and
			// ForceDisableNetworkVersion, checked last, overrides both.
			var hadNetworkVersion = SettingsHelper.HasNetworkVersion;

			SettingsHelper.HasNetworkVersion =
				SettingsHelper.IsNetworkVersionGifted || Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.InAppManager.NetworkVersionPurchased();

			if (DebugConfig.HasNetworkVersion)
			{
				SettingsHelper.HasNetworkVersion = DebugConfig.HasNetworkVersion;
			}

			if (DebugConfig.ForceDisableNetworkVersion)
			{
				SettingsHelper.HasNetworkVersion = false;
			}

			// A second push starts only when the version has just become active through something
			// other than a gift; for example, a user without it who has just purchased it triggers
			// PushGlobal again.
			if (!SettingsHelper.IsNetworkVersionGifted && !hadNetworkVersion && SettingsHelper.HasNetworkVersion)
			{
				PushGlobal();
			}

			// Billing is disconnected once the flag is read, and then the banner text is
			// refreshed.
			Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.InAppManager.DisconnectBillingService();

			CheckNetworkVersion();
		}

		private void CheckNetworkVersion()
		{
			Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.RunOnUiThread(() =>
			{
				// A pending purchase token counts as owning the version for the welcome text.
				if (SettingsHelper.HasNetworkVersion || !string.IsNullOrEmpty(SettingsHelper.PendingPurchaseToken))
				{
					TextInfo = GlobalConsts.WelcomeInAlbusoins;
				}
				else
				{
					TextInfo = "discoverNetworkVersion".Translate();
				}
			});
		}

		internal override void OnReload()
		{
			base.OnReload();

			CheckNetworkVersion();

			// A location is requested when none is known or the last fix is more than ten minutes
			// old; patients are reloaded in every case, which runs proximity detection again.
			if (UserCoordinates == null || SettingsHelper.LatestLocationDateTime < DateTime.Now.AddMinutes(-10))
			{
				LocateUser();
			}

			LoadPatients();
		}

		#endregion Methods
	}

	#endregion Classes
}
