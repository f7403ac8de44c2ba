/*
 * Backs a patient list screen with two tabs, recent patients and all patients, each run by its own
 * fragment view model that is given this object's callbacks for opening, editing, removing, load
 * completion and refresh. Saves, imports, removals and server pull results become added, updated
 * and deleted sets handed to the fragments through ManagePatientsLists. Single patients are pushed
 * to the server on a worker thread. The server pull starts once both fragments have reported
 * loading and then runs only again on manual refresh; without the network version a pull only
 * seeds sample data. Results of child screens arrive through OnResult, and persisted settings
 * flags drive a chain of one-time tutorials.
 */
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App
{
	/// <summary>
	/// With opt-in serialization only SelectedPatientId, SelectedCabinetIds and
	/// IsCabinetSelectionEnabled are written when this view model is serialized.
	/// </summary>
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class PatientsListViewModel : AddMediaViewModel, IFragmentedViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>
	{
		/// <summary>
		/// Tab positions. They are also the values stored in SettingsHelper.PatientSelectedTabIndex
		/// and exposed by TabRecents and TabAllPatients, so changing them changes which fragment
		/// GetFragmentViewModel returns for a position.
		/// </summary>
		const int TAB_RECENTS = 0;
		const int TAB_ALLPATIENTS = 1;

		/// <summary>
		/// Set by the first OnLoadFinished call; later calls start a server pull instead.
		/// </summary>
		bool firstFragmentFinished;
		/// <summary>
		/// Cancellation source returned by the running patients pull; cleared in the pull callback
		/// and cancelled in OnDestroyed if still held.
		/// </summary>
		CancellationTokenSource PullToken;
		/// <summary>
		/// Set after cabinets were chosen for a new patient; OnReload clears it and opens the
		/// patient form once.
		/// </summary>
		bool ShouldLaunchPatientForm;

		public override string ScreenTitle
		{
			get
			{
				return "patientsList".Translate();
			}
		}

		/// <summary>
		/// Titles are in TAB_RECENTS, TAB_ALLPATIENTS order, matching the position constants.
		/// </summary>
		public string[] Titles
		{
			get
			{
				return new string[] { "Récents", "Tous" };
			}
		}

		public PatientsListViewModel()
		{
			// Init runs before the initiators are registered, so both fragment view models exist
			// before any initiator sets CurrentFragment.
			Init();

			// Initiators keyed by the previous view model pick the starting tab: from the home
			// screen the last tab the user chose is restored, from either import screen the
			// all-patients tab is used.
			AddInitiator<HomeViewModel>(vm =>
			{
				CurrentFragment = SettingsHelper.PatientSelectedTabIndex;
			});

			AddInitiator<ImportPatientListViewModel>(vm =>
			{
				CurrentFragment = TAB_ALLPATIENTS;
			});

			AddInitiator<ImportSharePatientListViewModel>(vm =>
			{
				CurrentFragment = TAB_ALLPATIENTS;
			});
		}

		void Init()
		{
			// Network accounts get the add-patient tutorial marked as seen, so ShowTutoPatientsAdd
			// never shows it to them.
			if(SettingsHelper.LoginType == eAppCompteType.AlbuSoinsReseau)
			{
				SettingsHelper.TutoPatientsAdd = true;
			}

			// Both fragments receive the same callbacks, so opening, editing or removing from
			// either tab goes through this class. Reading PatientsList here also loads and caches
			// the binding that NeedShowTabTutos later reads through the field.
			AllPatientsVm = new AllPatientsViewModel(OpenPatientTimeline, EditPatient, RemovePatient, OnLoadFinished, OnRefreshCommand, PatientsList.ShowBtEdit);
			RecentPatientsVm = new RecentPatientsViewModel(OpenPatientTimeline, EditPatient, RemovePatient, OnLoadFinished, OnRefreshCommand, PatientsList.ShowBtEdit);
		}

		public PatientsFragmentViewModel AllPatientsVm
		{
			get;
			private set;
		}

		public PatientsFragmentViewModel RecentPatientsVm
		{
			get;
			private set;
		}

		public int CurrentFragment
		{
			get;
			private set;
		}

		public void OnPatientSaved(Guid patientId, bool isEditionMode)
		{
			// Each fragment is told whether it is the visible tab, then the patient is pushed. Any
			// exception is logged against the patient id and shown in an error dialog rather than
			// propagating.
			try
			{
				AllPatientsVm.OnPatientSaved(patientId, isEditionMode, CurrentFragment == TAB_ALLPATIENTS);
				RecentPatientsVm.OnPatientSaved(patientId, isEditionMode, CurrentFragment == TAB_RECENTS);

				PushPatient(patientId);
			}
			catch(Exception ex)
			{
				Factory.Singleton.LogManager.AddError(ex, patientId);
				ASUiHelper.ShowErrorDialog(ex.ToString());
			}
		}

		public void OnPatientsImported(List<Guid> patientIds)
		{
			// An empty list reloads both fragments completely. Otherwise the imported rows are
			// read on a worker thread and passed to the all-patients fragment only, as added
			// items; for example two ids give one query whose two rows form the added set.
			if(patientIds.Count == 0)
			{
				AllPatientsVm.Reload();
				RecentPatientsVm.Reload();
			}
			else
			{
				Task.Run(() =>
				{
					var newPatients = Factory.Singleton.DatabaseManager.Table<Patient>(p => patientIds.Contains(p.PatientId)).ToList();
					AllPatientsVm.ManagePatientsLists(newPatients, null, null);
				});
			}
		}

		public static int TabRecents
		{
			get { return TAB_RECENTS; }
		}

		public static int TabAllPatients
		{
			get { return TAB_ALLPATIENTS; }
		}

		/// <summary>
		/// Maps a tab position to its fragment; any position other than the two tab constants
		/// returns null.
		/// </summary>
		ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid> IFragmentedViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>.GetFragmentViewModel(int _position)
		{
			switch(_position)
			{
				case TAB_RECENTS:
					return RecentPatientsVm;
				case TAB_ALLPATIENTS:
					return AllPatientsVm;
			}

			return null;
		}

		public void OnSelectedTabChanged(int position)
		{
			// Only the two known positions are accepted; anything else throws before the setting
			// is written, so this method only ever stores 0 or 1.
			switch(position)
			{
				case TAB_RECENTS:
					CurrentFragment = TAB_RECENTS;
					break;

				case TAB_ALLPATIENTS:
					CurrentFragment = TAB_ALLPATIENTS;
					break;

				default:
					throw new NotImplementedException();
			}

			SettingsHelper.PatientSelectedTabIndex = CurrentFragment;
		}

		[JsonProperty]
		public Guid? SelectedPatientId
		{
			get;
			set;
		}

		[JsonProperty]
		public List<Guid> SelectedCabinetIds
		{
			get;
			set;
		}

		[JsonProperty]
		public bool IsCabinetSelectionEnabled
		{
			get; 
			set;
		}

		public void PatientImportClicked()
		{
			// Network accounts get an information dialog instead of the import screen, other
			// non-local accounts get an error, and only local accounts reach the import screen.
			if(SettingsHelper.LoginType == eAppCompteType.AlbuSoinsReseau)
			{
				Factory.Singleton.UIHelper.ShowDialog(
					"Plus besoin de les importer !",
					"Désormais, tous vos patients " + GlobalConsts.LogicielType + " sont présents dans " + GlobalConsts.SoftwareName + ".",
					false);
			}
			else if(SettingsHelper.LoginType != eAppCompteType.LocalAccount)
			{
				ASUiHelper.ShowErrorDialog("onlyAlbusClientErrorMessage".Translate());
			}
			else
			{
				Factory.Singleton.Navigator.StartView(eViewKind.ImportPatient, false, false, true, true);
			}
		}

		public bool NeedToShowPatientImport()
		{
			// When RestrictForAAAndDate is set, the import choice is skipped and the patient form
			// flow starts at once; false tells the caller not to offer the import.
			if(GlobalConsts.RestrictForAAAndDate)
			{
				PatientFormClicked();
				return false;
			}

			return true;
		}

		public void PatientFormClicked()
		{
			// Without the network version, a count of 20 or more from GetPatients(false) shows the
			// network-version popup instead of the form. Otherwise SelectedPatientId is cleared so
			// the form is not tied to a previously selected patient.
			var patientsCount = Factory.Singleton.DatabaseManager.GetPatients(false).Count();
			if(SettingsHelper.HasNetworkVersion == false && patientsCount >= 20)
			{
				Factory.Singleton.InAppManager.ShowAlbuSoinsReseauPopup("discoverNetworkVersionFeatureTooManyPatients".Translate(GlobalConsts.SoftwareName));
			}
			else
			{
				SelectedPatientId = null;

				// Cabinets disabled, a non-network account or no cabinet linked to the author
				// opens the form with no cabinets; exactly one cabinet is preselected; two or more
				// open the cabinet picker first, whose result comes back through OnResult.
				// Example: three linked cabinets on a network account lead to SelectCabinet with
				// selection enabled.
				var cabinets = Factory.Singleton.DatabaseManager.Table<Cabinet>(c => c.IsAssociatedToAuthor);
				if(GlobalConsts.DisableCabinets || SettingsHelper.LoginType != eAppCompteType.AlbuSoinsReseau || cabinets.Count == 0)
				{
					SelectedCabinetIds = null;
					IsCabinetSelectionEnabled = false;
					Factory.Singleton.Navigator.StartView(eViewKind.PatientForm, false, false, true, true);
				}
				else if(cabinets.Count == 1)
				{
					SelectedCabinetIds = cabinets.Select(c => c.CabinetId).ToList();
					IsCabinetSelectionEnabled = false;
					Factory.Singleton.Navigator.StartView(eViewKind.PatientForm, false, false, true, true);
				}
				else
				{
					IsCabinetSelectionEnabled = true;
					Factory.Singleton.Navigator.StartView(eViewKind.SelectCabinet, false, false, true, true);
				}
			}
		}

		public void OpenPatientTimeline(Guid _patientId)
		{
			// SelectedPatientId is set before navigating so it names the patient when the timeline
			// view starts.
			SelectedPatientId = _patientId;
			Factory.Singleton.Navigator.StartView(eViewKind.Timeline, false, false, true, true);
		}

		public void EditPatient(Guid _patientId)
		{
			// The sample patient cannot be edited; only an information dialog is shown.
			if(_patientId == GlobalConsts.PatientSampleId)
			{
				ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
			}
			else
			{
				SelectedPatientId = _patientId;
				Factory.Singleton.Navigator.StartView(eViewKind.PatientForm, false, false, true, true);
			}
		}

		public void RemovePatient(Guid _patientId)
		{
			// The patient row is handed to both fragments as a deleted item before PushPatient;
			// with the network version the sample patient's row is then deleted locally rather
			// than synchronized.
			var patient = Factory.Singleton.DatabaseManager.Find<Patient>(_patientId);

			AllPatientsVm.ManagePatientsLists(null, null, new[] { patient });
			RecentPatientsVm.ManagePatientsLists(null, null, new[] { patient });

			PushPatient(_patientId);

			OnDataChanged?.Invoke();
		}

		/// <summary>
		/// Set when the first automatic pull starts so later load completions do not pull again; a
		/// manual refresh ignores it.
		/// </summary>
		bool DataPulled { get; set; }
		public Action OnDataChanged { get; set; }
		public Action OnDataLoadFinished { get; set; }

		/// <summary>
		/// Each fragment calls this when its load finishes. The first call only sets
		/// firstFragmentFinished, so with two fragments each reporting once, the pull starts on the
		/// second report.
		/// </summary>
		public void OnLoadFinished()
		{
			OnDataChanged?.Invoke();

			if(firstFragmentFinished)
			{
				PullPatients();
			}
			else
			{
				firstFragmentFinished = true;
			}
		}

		/// <summary>
		/// Fetched from the factory bindings on first access through PatientsList and then cached.
		/// </summary>
		PatientsListBinding patientsList;
		public PatientsListBinding PatientsList
		{
			get
			{
				if(patientsList == null)
					patientsList = Factory.Singleton.Bindings.PatientsList;
				return patientsList;
			}
		}

		/// <summary>
		/// Bound to the iOS network activity indicator and to the visibility of the Android
		/// pbSyncLoader; RaiseAndSetIfChanged notifies only when the value actually changes.
		/// </summary>
		[SpecificBinding(Platform = eBindingPlatform.Ios, SpecificBinding = eSpecificBinding.NetworkActivityIndicator)]
		[OWPropertyBinding(Platform = eBindingPlatform.Android, PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "pbSyncLoader")]
		public bool LoadingServer
		{
			get
			{
				return loadingServer;
			}
			set
			{
				this.RaiseAndSetIfChanged(ref loadingServer, value, nameof(LoadingServer));
			}
		}
		bool loadingServer;

		async void PullPatients(bool manualRefresh = false)
		{
			// Without the network version nothing is fetched: sample data is seeded if needed and
			// load completion is signalled.
			if(SettingsHelper.HasNetworkVersion == false)
			{
				InsertSampleDataIfNeeded();
				OnDataLoadFinished?.Invoke();
			}
			else if(DataPulled == false || manualRefresh)
			{
				DataPulled = true;

				// A manual refresh shows the containers' refreshing state, while the automatic
				// pull shows the server loader and disables both containers until the result
				// arrives.
				if(manualRefresh)
				{
					AllPatientsVm.ContainerRefreshing = true;
					RecentPatientsVm.ContainerRefreshing = true;
				}
				else
				{
					LoadingServer = true;
					AllPatientsVm.ContainerEnabled = false;
					RecentPatientsVm.ContainerEnabled = false;
				}

				// The current view is captured before the pull so the failure snackbar appears
				// only if the same view is still showing when the result arrives.
				var currentView = Factory.Singleton.Navigator.GetCurrentView<IView<Factory, eViewKind, DatabaseManager, LogManager, Guid>>();

				await Task.Run(() =>
				{
					var manager = SynchronizerManager.New();
					// PatientsPull returns a cancellation source, kept in PullToken so OnDestroyed
					// can cancel it, and reports through the callback, which clears it.
					PullToken = manager.PatientsPull(pullResult =>
					{
						PullToken = null;

						if(pullResult.HasData)
						{
							// Splits the result into added, updated and deleted keys; empty groups
							// become null before both fragments get them. Example: three added
							// items and nothing else give (added, null, null).
							var added = pullResult.Items.Where(r => r.Value == eSyncAction.Added).Select(r => r.Key).ToList();
							var updated = pullResult.Items.Where(r => r.Value == eSyncAction.Updated).Select(r => r.Key).ToList();
							var deleted = pullResult.Items.Where(r => r.Value == eSyncAction.Deleted).Select(r => r.Key).ToList();

							if(added.Count == 0)
								added = null;
							if(updated.Count == 0)
								updated = null;
							if(deleted.Count == 0)
								deleted = null;

							AllPatientsVm.ManagePatientsLists(added, updated, deleted);
							RecentPatientsVm.ManagePatientsLists(added, updated, deleted);
						}

						// Seeding runs after server changes are applied, so sample data is only
						// added when the all-patients list is still empty afterwards.
						InsertSampleDataIfNeeded();

						// UI state is reset on the UI thread, undoing exactly the flags set before
						// the pull for the same kind of refresh.
						Factory.Singleton.UIHelper.RunOnUiThread(() =>
						{
							if(manualRefresh)
							{
								AllPatientsVm.ContainerRefreshing = false;
								RecentPatientsVm.ContainerRefreshing = false;
							}
							else
							{
								LoadingServer = false;
								AllPatientsVm.ContainerEnabled = true;
								RecentPatientsVm.ContainerEnabled = true;
							}

							OnDataChanged?.Invoke();
							OnDataLoadFinished?.Invoke();

							// On failure a snackbar is shown; it carries a retry, run as a manual
							// refresh, only when a connection is available, otherwise a null
							// action.
							if(!pullResult.IsSuccess && Factory.Singleton.Navigator.GetCurrentView<IView<Factory, eViewKind, DatabaseManager, LogManager, Guid>>() == currentView)
							{
								Action retry = null;
								if(Factory.Singleton.DeviceManager.CheckConnectionAvailable())
								{
									retry = () => PullPatients(true);
								}
								ASUiHelper.ShowRefreshSnackBar(retry);
							}
						});
					});
				});
			}
		}

		/// <summary>
		/// Example: on the recent tab holding only the sample patient this returns true; on the
		/// all-patients tab it is always false.
		/// </summary>
		public bool NeedSwitchToAllTab()
		{
			// Stay in recent tab if there is at least a patient excluding the sample
			return CurrentFragment == TAB_RECENTS  && RecentPatientsVm.Patients.Where(p => p.IsContent && p.Patient.PatientId != GlobalConsts.PatientSampleId).Count() == 0;
		}

		/// <summary>
		/// Seeds only when the all-patients list is empty, no search text is active, and the user
		/// id is not yet in SampleDataCreated, a semicolon-separated list appended before anything
		/// is inserted. Example: "a;" for user b becomes "a;b;".
		/// </summary>
		void InsertSampleDataIfNeeded()
		{
			// No Patient, insert sample data if possible
			if(AllPatientsVm.AllPatients.Count == 0 && string.IsNullOrWhiteSpace(SearchString))
			{
				if(!SettingsHelper.SampleDataCreated.Contains(SettingsHelper.UserId.ToString()))
				{
					SettingsHelper.SampleDataCreated = SettingsHelper.SampleDataCreated + SettingsHelper.UserId.ToString() + ";";

					// Insert author
					var auteur = new Auteur
					{
						AuteurId = Guid.NewGuid(),
						Nom = "Infirmier",
						Prenom = "Alain",
						SyncStatus = eSyncStatus.Desynchronized
					};
					// The author row is inserted first; its id is reused as the author of the
					// avatar media and of every sample event.
					Factory.Singleton.DatabaseManager.Insert(auteur);
					var fakePatientId = GlobalConsts.PatientSampleId;
					var fakeAuteurId = auteur.AuteurId;
					var fakePhotoMediaId = Guid.NewGuid();
					CreateMedia(fakePhotoMediaId, eMediaType.Photo, "sample_avatar", false, fakeAuteurId);

					// The patient uses the fixed GlobalConsts.PatientSampleId, which EditPatient,
					// PushPatient and NeedSwitchToAllTab check to treat it specially.
					var patient = new Patient
					{
						SyncStatus = eSyncStatus.Desynchronized,
						AuteurId = fakeAuteurId,
						PatientId = fakePatientId,

						Prenom = "Robert",
						Nom = "Exemple",
						DateNaissance = new DateTime(1956, 5, 2),
						NumeroSecu = "123456789101193",
						Rue = "12 rue des Tilleuls",
						Complement = "1er étage",
						Cp = "75015",
						Ville = "Paris",
						Latitude = 48.8809024,
						Longitude = 2.3512556,
						TelFixe = "0102030405",
						TelPortable = "0600000000",
						TelProche = "0102040305",
						TelMedecin = "0102050304",
						HistoireMaladie = @"Patient vivant seul, famille peu présente. Vit dans un appartement au 1er étage à la limite de la salubrité, pouvant entraîner des problèmes d'hygiène chez un patient diabétique. Présente une cardiopathie ancienne et un diabète évolutif insulinodépendant. Mal plantaire évoluant depuis plusieurs mois. Le médecin demande une prise en charge biquotidienne. Les IDE devront effectuer une glycémie et injection d'insuline matin et soir (dose à adapter selon protocole joint dans le dossier à domicine) ; des pansements des deux pieds tous les jours ; des prises de tension artérielle dans le cadre de sa cardiopathie ; une coordination avec le médecin traitant pour le suivi de l'évolution de l'état général et des plaies. Problèmes alimentaires à surveiller.",
						Antecedents = "Hypertension artérielle. Diabète insulinodépendant. Légère obésité.",
						PhotoId = fakePhotoMediaId
					};
					Factory.Singleton.DatabaseManager.Insert(patient);
					// Treatment definitions are stored before the events so that the treatment
					// events below can reference their ids and descriptions.
					var fakeTreatment1 = CreateFakeTreatmentInDb(fakePatientId, "insuline retard", "18", "unités", eTreatmentPeriod.Evening);
					var fakeTreatment2 = CreateFakeTreatmentInDb(fakePatientId, "insuline rapide (matin)", "26", "unités", eTreatmentPeriod.Morning);
					var fakeTreatment3 = CreateFakeTreatmentInDb(fakePatientId, "insuline rapide (soir)", "56", "unités", eTreatmentPeriod.Evening);

					// Events cover three consecutive days starting seven days before today; each
					// group resets to that first day and adds hours and minutes, so
					// AddHours(7).AddMinutes(37) is 07:37 on the first day.
					var maintenant = DateTime.Today.AddDays(-7);

					// Note
					CreateFakeNote(maintenant.AddHours(7).AddMinutes(37), fakePatientId, fakeAuteurId, "Ordonnance récupérée. Produits et matériels récupérés à la pharmacie et laissés au domicile du patient. Mr gère son traitement oral. L'infirmière surveille simplement la prise des médicaments lors des 2 passages.");

					maintenant = maintenant.AddDays(1);
					CreateFakeNote(maintenant.AddHours(7).AddMinutes(46), fakePatientId, fakeAuteurId, "Remise d'un trousseau de clés par Mr, déposé à l'endroit habituel.");

					maintenant = maintenant.AddDays(1);
					CreateFakeNote(maintenant.AddHours(17).AddMinutes(1), fakePatientId, fakeAuteurId, "Au vu de la glycémie, augmentation de 2 unités de la lantus selon le protocole.");

					maintenant = DateTime.Today.AddDays(-7);

					// Tension artérielle
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(39), fakePatientId, fakeAuteurId, GlobalConsts.TensionArterielleId, "15#8");
					// Frequence respiratoire
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(43), fakePatientId, fakeAuteurId, GlobalConsts.FrequenceRespiratoireId, "72");
					// Douleurs
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(46), fakePatientId, fakeAuteurId, GlobalConsts.DouleursId, "2");
					// Glycemie
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(49), fakePatientId, fakeAuteurId, GlobalConsts.GlycemieId, "0,90");

					CreateFakeConstante(maintenant.AddHours(19).AddMinutes(23), fakePatientId, fakeAuteurId, GlobalConsts.GlycemieId, "1,12");


					maintenant = maintenant.AddDays(1);

					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(52), fakePatientId, fakeAuteurId, GlobalConsts.TensionArterielleId, "16#7");
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(53), fakePatientId, fakeAuteurId, GlobalConsts.DouleursId, "2");
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(55), fakePatientId, fakeAuteurId, GlobalConsts.GlycemieId, "0,90");
					// One extra second keeps this event from sharing the exact timestamp of the
					// glycemia event just above.
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(55).AddSeconds(1), fakePatientId, fakeAuteurId, GlobalConsts.FrequenceRespiratoireId, "90");

					CreateFakeConstante(maintenant.AddHours(18).AddMinutes(5), fakePatientId, fakeAuteurId, GlobalConsts.GlycemieId, "1,12");

					maintenant = maintenant.AddDays(1);

					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(17), fakePatientId, fakeAuteurId, GlobalConsts.TensionArterielleId, "19#7");
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(19), fakePatientId, fakeAuteurId, GlobalConsts.FrequenceRespiratoireId, "90");
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(20), fakePatientId, fakeAuteurId, GlobalConsts.DouleursId, "1");
					CreateFakeConstante(maintenant.AddHours(7).AddMinutes(22), fakePatientId, fakeAuteurId, GlobalConsts.GlycemieId, "2,2");

					CreateFakeConstante(maintenant.AddHours(18).AddMinutes(55), fakePatientId, fakeAuteurId, GlobalConsts.TensionArterielleId, "20#7");
					CreateFakeConstante(maintenant.AddHours(18).AddMinutes(57), fakePatientId, fakeAuteurId, GlobalConsts.GlycemieId, "1,80");

					maintenant = DateTime.Today.AddDays(-7);

					// Soins
					CreateFakeSoin(maintenant.AddHours(19).AddMinutes(39), fakePatientId, fakeAuteurId, "Pansement", GlobalConsts.SuiviPlaiesId);

					maintenant = maintenant.AddDays(1);

					CreateFakeSoin(maintenant.AddHours(18).AddMinutes(17), fakePatientId, fakeAuteurId, "Pansement", GlobalConsts.SuiviPlaiesId);

					maintenant = maintenant.AddDays(1);

					CreateFakeSoin(maintenant.AddHours(19).AddMinutes(16), fakePatientId, fakeAuteurId, "Pansement", GlobalConsts.SuiviPlaiesId);

					maintenant = DateTime.Today.AddDays(-7);

					// Traitements
					CreateFakeTreatment(maintenant.AddHours(7).AddMinutes(56), fakePatientId, fakeAuteurId, fakeTreatment2);
					CreateFakeTreatment(maintenant.AddHours(19).AddMinutes(29), fakePatientId, fakeAuteurId, fakeTreatment3);
					CreateFakeTreatment(maintenant.AddHours(19).AddMinutes(36), fakePatientId, fakeAuteurId, fakeTreatment1);

					maintenant = maintenant.AddDays(1);

					CreateFakeTreatment(maintenant.AddHours(7).AddMinutes(59), fakePatientId, fakeAuteurId, fakeTreatment2);
					CreateFakeTreatment(maintenant.AddHours(18).AddMinutes(11), fakePatientId, fakeAuteurId, fakeTreatment3);
					CreateFakeTreatment(maintenant.AddHours(18).AddMinutes(15), fakePatientId, fakeAuteurId, fakeTreatment1);

					maintenant = maintenant.AddDays(1);

					CreateFakeTreatment(maintenant.AddHours(7).AddMinutes(26), fakePatientId, fakeAuteurId, fakeTreatment2);
					CreateFakeTreatment(maintenant.AddHours(19).AddMinutes(6), fakePatientId, fakeAuteurId, fakeTreatment3);
					CreateFakeTreatment(maintenant.AddHours(19).AddMinutes(10), fakePatientId, fakeAuteurId, fakeTreatment1);

					maintenant = DateTime.Today.AddDays(-7);

					// Photos
					CreateFakePhoto(maintenant.AddHours(19).AddMinutes(41), fakePatientId, fakeAuteurId, "sample_pieddroit", "Pied droit", "Pied");
					// Both foot photos share the same timestamp.
					CreateFakePhoto(maintenant.AddHours(19).AddMinutes(41), fakePatientId, fakeAuteurId, "sample_piedgauche", "Pied gauche", "Pied");

					// Memos
					CreateFakeMemo(maintenant.AddHours(7).AddMinutes(59), fakePatientId, fakeAuteurId, "sample4");
					CreateFakeMemo(maintenant.AddHours(19).AddMinutes(44), fakePatientId, fakeAuteurId, "sample3");

					maintenant = maintenant.AddDays(1);

					CreateFakeMemo(maintenant.AddHours(7).AddMinutes(49), fakePatientId, fakeAuteurId, "sample5");

					maintenant = maintenant.AddDays(1);

					CreateFakeMemo(maintenant.AddHours(7).AddMinutes(28), fakePatientId, fakeAuteurId, "sample1");
					CreateFakeMemo(maintenant.AddHours(18).AddMinutes(58), fakePatientId, fakeAuteurId, "sample2");

					// Refresh
					var newPatients = new[] { patient };
					// The sample patient is passed as added to both fragments so it appears
					// without a full reload.
					AllPatientsVm.ManagePatientsLists(newPatients, null, null);
					RecentPatientsVm.ManagePatientsLists(newPatients, null, null);
				}
			}
		}

		void CreateFakeNote(DateTime dt, Guid patientId, Guid auteurId, string note)
		{
			// Each fake helper wraps CreateEvenement with Desynchronized status and the trailing
			// true flag; they differ in event type and in which argument carries the text, media
			// id or referenced id.
			CreateEvenement(note, null, eEvenementType.Note, patientId, null, null, null, dt, eSyncStatus.Desynchronized, auteurId, true);
		}

		void CreateFakeConstante(DateTime dt, Guid patientId, Guid auteurId, Guid constanteId, string values)
		{
			CreateEvenement(values, null, eEvenementType.Constante, patientId, null, constanteId, null, dt, eSyncStatus.Desynchronized, auteurId, true);
		}

		void CreateFakeSoin(DateTime dt, Guid patientId, Guid auteurId, string nom, Guid soinId)
		{
			CreateEvenement(nom, null, eEvenementType.Soin, patientId, null, soinId, null, dt, eSyncStatus.Desynchronized, auteurId, true);
		}

		Traitement CreateFakeTreatmentInDb(Guid patientId, string nom, string quantity, string forme, eTreatmentPeriod period)
		{
			// The treatment's author is SettingsHelper.UserId, not the sample author passed to the
			// event helpers, and it is scheduled on all seven weekdays in the given period.
			var traitement = new Traitement()
			{
				PatientId = patientId,
				TraitementId = Guid.NewGuid(),
				AuteurId = SettingsHelper.UserId,
				SyncStatus = eSyncStatus.Desynchronized,
				Nom = nom,
				Dose = null,
				Quantite = quantity,
				Forme = forme,
				NoteLibre = null,
				DaySlot = period,
				WeekDay = eTreatmentDay.Lundi | eTreatmentDay.Mardi | eTreatmentDay.Mercredi | eTreatmentDay.Jeudi | eTreatmentDay.Vendredi | eTreatmentDay.Samedi | eTreatmentDay.Dimanche
			};

			Factory.Singleton.DatabaseManager.Insert(traitement);

			return traitement;
		}

		void CreateFakeTreatment(DateTime dt, Guid patientId, Guid auteurId, Traitement t)
		{
			// Event text comes from GetEventDescription and the event references the treatment
			// through TraitementId.
			var description = t.GetEventDescription();
			CreateEvenement(description, null, eEvenementType.Traitement, patientId, null, t.TraitementId, null, dt, eSyncStatus.Desynchronized, auteurId, true);
		}

		void CreateFakePhoto(DateTime dt, Guid patientId, Guid auteurId, string photo, string commentaire, string tag)
		{
			var mediaId = Guid.NewGuid();

			// The media record is created before the event that points to it through mediaId.
			CreateMedia(mediaId, eMediaType.Photo, photo, false, auteurId);
			CreateEvenement(commentaire, tag, eEvenementType.Photo, patientId, mediaId, null, null, dt, eSyncStatus.Desynchronized, auteurId, true);
		}

		void CreateFakeMemo(DateTime dt, Guid patientId, Guid auteurId, string memo)
		{
			var mediaId = Guid.NewGuid();

			CreateMedia(mediaId, eMediaType.Memo, memo, false, auteurId);
			CreateEvenement(null, null, eEvenementType.Memo, patientId, mediaId, null, null, dt, eSyncStatus.Desynchronized, auteurId, true);
		}

		void PushPatient(Guid patientId)
		{
			// Does nothing without the network version. Real patients are pushed on a worker
			// thread, and each failure shows a snackbar whose retry calls PushPatient again; the
			// sample patient is never pushed, its row is deleted locally instead.
			if(SettingsHelper.HasNetworkVersion)
			{
				if(patientId != GlobalConsts.PatientSampleId)
				{
					Task.Run(() =>
					{
						var manager = SynchronizerManager.New();
						manager.PatientPush(patientId, pushResult =>
						{
							if(!pushResult.IsSuccess)
							{
								Factory.Singleton.UIHelper.RunOnUiThread(() =>
								{
									ASUiHelper.ShowRefreshSnackBar(() =>
									{
										PushPatient(patientId);
									});
								});
							}
						});
					});
				}
				else
				{
					Factory.Singleton.DatabaseManager.Delete<Patient>(patientId);
				}
			}
		}

		public void OnRefreshCommand()
		{
			// Given to both fragments as their refresh callback, so every call is a manual refresh
			// that bypasses DataPulled.
			PullPatients(true);
		}

		string searchString;
		public string SearchString
		{
			get
			{
				return searchString;
			}
			set
			{
				// Only a changed value is stored and forwarded to both fragments as the new
				// filter.
				if(searchString != value)
				{
					searchString = value;
					OnTextChanged();
				}
			}
		}

		public void OnTextChanged()
		{
			AllPatientsVm.OnTextChanged(SearchString);
			RecentPatientsVm.OnTextChanged(SearchString);
		}

		internal override void OnReload()
		{
			base.OnReload();

			// Refresh dates
			RecentPatientsVm.Reload();

			if(ShouldLaunchPatientForm)
			{
				ShouldLaunchPatientForm = false;
				Factory.Singleton.Navigator.StartView(eViewKind.PatientForm, false, false, true, true);
			}
		}

		public override void OnDestroyed()
		{
			base.OnDestroyed();

			// Cancel pending pull calls
			if(PullToken != null && PullToken.Token.CanBeCanceled)
			{
				PullToken.Cancel();
			}

			AllPatientsVm.OnDestroyed();
			RecentPatientsVm.OnDestroyed();
		}

		public override void OnResult(object _vm)
		{
			base.OnResult(_vm);

			// Dispatches on the type of the finished child view model; other result types are
			// ignored here.
			if(_vm is PatientFormViewModel patientVm)
			{
				OnPatientSaved(patientVm.SavedPatientId, patientVm.IsEditionMode);
			}
			else if(_vm is ImportPatientListViewModel importVm)
			{
				OnPatientsImported(importVm.ImportedPatientIds);
			}
			else if(_vm is SelectCabinetViewModel selectCabinetVm)
			{
				OnCabinetsSelectedForNewPatient(selectCabinetVm);
			}
		}

		void OnCabinetsSelectedForNewPatient(SelectCabinetViewModel _vmCabinets)
		{
			// The form is not opened here but from OnReload, once this screen is shown again,
			// using the stored cabinet ids.
			SelectedCabinetIds = _vmCabinets.SelectedCabinetIds;
			ShouldLaunchPatientForm = true;
		}

		public void ShowTutoPatientsAdd(Func<object> patientFormGetter)
		{
			// Shown only to non-network accounts that have not seen it; dismissing it sets
			// TutoPatientsAdd so it is not shown again.
			if(SettingsHelper.LoginType != eAppCompteType.AlbuSoinsReseau
				&& !SettingsHelper.TutoPatientsAdd)
			{
				Factory.Singleton.UIHelper.ShowTuto(
						patientFormGetter.Invoke(),
						"Ajouter un patient",
						"Touchez le bouton pour créer ou importer vos patients",
						() =>
						{
							SettingsHelper.TutoPatientsAdd = true;
						},
						null, 0, 0, false, null);
			}
		}

		public void NeedShowTabTutos(Action actionIfYes)
		{
			// Runs the action only for network accounts that saw the add tutorial, with at least
			// one tab tutorial unseen and tabs shown. It reads the patientsList field, which is
			// loaded once Init has read PatientsList.
			if(SettingsHelper.LoginType == eAppCompteType.AlbuSoinsReseau
				&& SettingsHelper.TutoPatientsAdd
				&& (!SettingsHelper.TutoPatientsAll || !SettingsHelper.TutoPatientsRecents)
				&& patientsList.ShowTabs
				&& actionIfYes != null)
			{
				actionIfYes();
			}
		}

		public void ShowTabTutos(Func<object> patientsGetter, Func<object> recentsGetter, Func<object> allGetter, float? patientsGetterRadius = null)
		{
			// Chains the patients, recents and all tutorials: each step continues on dismissal,
			// and steps already seen are skipped straight to the next.
			NeedShowTabTutos(() =>
			{
				if(!SettingsHelper.TutoPatients)
				{
					Factory.Singleton.UIHelper.ShowTuto(
						patientsGetter.Invoke(),
						"Nouveau",
						"Désormais, tous vos patients "
							+ GlobalConsts.LogicielType
							+ " sont présents dans " + GlobalConsts.SoftwareName + ".",
						() =>
						{
							SettingsHelper.TutoPatients = true;
							ShowTabPatientsRecents(recentsGetter, allGetter);
						},
						null, 0, 0, true, patientsGetterRadius);
				}
				else
				{
					ShowTabPatientsRecents(recentsGetter, allGetter);
				}
			});
		}

		void ShowTabPatientsRecents(Func<object> recentsGetter, Func<object> allGetter)
		{
			if(!SettingsHelper.TutoPatientsRecents)
			{
				Factory.Singleton.UIHelper.ShowTuto(
					recentsGetter.Invoke(),
					"",
					"Retrouvez en un clin d'œil la liste des derniers patients visités.",
					() =>
					{
						SettingsHelper.TutoPatientsRecents = true;
						ShowTutoPatientsAll(allGetter);
					},
					null, 0, 0, true, null);
			}
			else
			{
				ShowTutoPatientsAll(allGetter);
			}
		}

		void ShowTutoPatientsAll(Func<object> patientFormGetter)
		{
			// Shown only after the recents tutorial has been seen, and only once.
			if(SettingsHelper.TutoPatientsRecents
				&& !SettingsHelper.TutoPatientsAll)
			{
				Factory.Singleton.UIHelper.ShowTuto(
						patientFormGetter.Invoke(),
						"",
						"Tous vos patients sont ici," +
						" plus besoin de les importer depuis " +
						GlobalConsts.LogicielType + ".",
						() =>
						{
							SettingsHelper.TutoPatientsAll = true;
						},
						null, 0, 0, true, null);
			}
		}
	}
}
