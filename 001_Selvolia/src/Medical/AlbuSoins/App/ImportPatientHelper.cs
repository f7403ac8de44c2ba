/*
 * Imports selected patients and shows a waiting dialog while it runs. Without the network version,
 * it enforces a patient limit and saves the patients locally. With the network version, the steps
 * run through chained callbacks. It first pulls patients and drops some selected ones, then saves
 * the rest and pushes them. Next it confirms the import or share with the server in batches and
 * merges duplicates, and it pulls again when merges happened. Success ends in the caller's
 * callback or in navigation, and any failure marks the patients as refused.
 */
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Patient = Selvolia.Medical.AlbuSoinsV2.Objects.Patient;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class ImportPatientHelper {
		
		/// <summary>
		/// Imports the patients into the dataBase and, if version Reseau, send information to the server. 
		/// onImportSuccess Action parameter is the list of imported patients ids (to load their account immediately) only they aren't too many and there is no fusions
		/// </summary>
		public static void ImportPatients(ePatientSource source, List<Patient> selectedPatients, Action<List<Guid>> onImportSuccess) {
			// Without the network version, patients are only stored locally and no server call is
			// made.
			if (!SettingsHelper.HasNetworkVersion) {
				var currentNumber = Factory.Singleton.DatabaseManager.GetPatients().Count;
				// The count after import is what gets checked: 15 stored plus 5 selected gives 20,
				// which reaches the limit, so the popup replaces the import entirely.
				if (currentNumber + selectedPatients.Count >= 20) {
					Factory.Singleton.InAppManager.ShowAlbuSoinsReseauPopup("discoverNetworkVersionFeatureTooManyPatients".Translate(GlobalConsts.SoftwareName));
				} else {
					Factory.Singleton.UIHelper.WaitingManager.Show("Import en cours...", () => {
						SavePatients(selectedPatients, false);
						OnImportSuccess(selectedPatients, null, onImportSuccess);
					});
				}
				return;
			}

			Factory.Singleton.UIHelper.WaitingManager.Show("Synchronisation en cours (1/7)", () => {
				// Runs after the push; a non-empty message means the push failed, so every
				// selected patient is marked refused.
				Action<SyncResult> pushAction = async (SyncResult pushresult) => {
					if(!string.IsNullOrEmpty(pushresult.Message))
						OnImportFailed(selectedPatients, pushresult.Message);
					else {
						try {
						Int32 nbOfRequests = NetworkHelper.GetNumberOfRequests(selectedPatients, 100);
						Factory.Singleton.UIHelper.WaitingManager.Update("Synchronisation en cours (4/7)");
						// Ids are confirmed in slices of 100, so 250 patients give three calls
						// covering 100, 100 and 50. An unknown source throws and lands in the
						// catch below.
						for(var i = 0; i < nbOfRequests; i++) {
							var ids = selectedPatients.Skip(100 * i).Take(100).Select(p => p.PatientId).Distinct();

							if(source == ePatientSource.Import) {
								await Factory.Singleton.RemoteManager.AlbuSoins.ConfirmImport(SettingsHelper.UserId, ids);
							}
							else if(source == ePatientSource.Share) {
								await Factory.Singleton.RemoteManager.AlbuSoins.ConfirmSharing(SettingsHelper.UserId, ids);
							}
							else {
								throw new ArgumentException(String.Format("La source de l'import est inconnue ({0})", source));
							}
						}
						// The duplicate check runs only after every slice is confirmed, and it
						// shows the progress labels.
						await CheckDoublons(selectedPatients, onImportSuccess, true);
						} catch(Exception ex) {
							OnImportFailed(selectedPatients, ex);
						}
					}
				};

				Action<PullResult<Patient>> smPrePullAction = (PullResult<Patient> smPrePullResult) => {
					if(!string.IsNullOrEmpty(smPrePullResult.Message))
						Factory.Singleton.LogManager.AddError(smPrePullResult.Message);
					if(smPrePullResult.HasData) {
						IEnumerable<KeyValuePair<Patient, eSyncAction>> deletedPatients = smPrePullResult.Items.Where(i => i.Value != eSyncAction.Deleted);
						// Removing at i and then stepping back keeps the next element from being
						// skipped after the list shifts.
						for(var i = 0; i < selectedPatients.Count;i++) {
							if(deletedPatients.Any(p => p.Key.PatientId == selectedPatients[i].PatientId)) {
								selectedPatients.RemoveAt(i);
								i--;
							}
						}
					}
					// If no patient remains, nothing is saved or pushed, and the success path
					// receives an empty list, so the callback gets no ids.
					if(selectedPatients.Count == 0) {
						OnImportSuccess(selectedPatients, new List<MergePatientParameters>(), onImportSuccess);
					}
					else {
						Factory.Singleton.UIHelper.WaitingManager.Update("Synchronisation en cours (2/7)");
						SavePatients(selectedPatients, true);
						Factory.Singleton.UIHelper.WaitingManager.Update("Synchronisation en cours (3/7)");
						SynchronizerManager.New().PatientPush(null, pushAction);
					}
				};

				try {
					// This is the first stage of the chain; only a throw while starting the pull
					// is caught here.
					SynchronizerManager.New().PatientsPull(smPrePullAction);
				} catch(Exception ex) {
					OnImportFailed(selectedPatients, ex);
				}
			});
		}

		/// <summary>
		/// Finds a local duplicate for each imported patient and asks the server to merge each
		/// pair. It then pulls the merged state and reports success; with no duplicates it reports
		/// success at once. The flag only controls the progress labels.
		/// </summary>
		public async static Task CheckDoublons(List<Patient> _patients, Action<List<Guid>> _onImportSuccess, Boolean _showUpdateDialog = false) {
			if(_showUpdateDialog) {
				Factory.Singleton.UIHelper.WaitingManager.Update("Synchronisation en cours (5/7)");
			}

			var fusions = new HashSet<MergePatientParameters>();

			foreach(Patient importedPatient in _patients.Where(p => !p.IsDeleted || p.SyncStatus != eSyncStatus.NeedDeleteToRemote && p.SyncStatus != eSyncStatus.UpdateRefused)) {
				Guid? duplicateId = importedPatient.FindDuplicate();

				// Each pair holds the existing duplicate id first and the imported id second.
				if(duplicateId != null)
					fusions.Add(new MergePatientParameters((Guid)duplicateId, importedPatient.PatientId));
			}

			var fusionsL = fusions.ToList();

			if(fusionsL.Count > 0) {
				if(_showUpdateDialog) {
					Factory.Singleton.UIHelper.WaitingManager.Update("Synchronisation en cours (6/7)");
				}

				await Factory.Singleton.RemoteManager.AlbuSoins.MergePatients(SettingsHelper.UserId, fusionsL);

				if(_showUpdateDialog) {
					Factory.Singleton.UIHelper.WaitingManager.Update("Synchronisation en cours (7/7)");
				}

				// Success is reported from this pull callback even when the pull returns an error
				// message, which is only logged.
				SynchronizerManager.New().PatientsPull(smPostPullResult => {
					if(!string.IsNullOrEmpty(smPostPullResult.Message))
						Factory.Singleton.LogManager.AddError(smPostPullResult.Message);

					OnImportSuccess(_patients, fusionsL, _onImportSuccess);
				});
			} else {
				OnImportSuccess(_patients, fusionsL, _onImportSuccess);
			}
		}

		/// <summary>
		/// Sauvegarde les patients en base de données locale, avec gestion des erreurs
		/// </summary>
		/// <param name="_patients">La liste des patients</param>
		/// <param name="_updateSyncStatus">True si leur statut doit être remis à jour</param>
		static void SavePatients(List<Patient> _patients, Boolean _updateSyncStatus) {
			// Every patient is flagged for remote update, and the current user becomes the author
			// when none is set.
			_patients.ForEach(p => {
				p.SyncStatus = eSyncStatus.NeedUpdateToRemote;
				if(p.AuteurId == Guid.Empty) {
					p.AuteurId = SettingsHelper.UserId;
				}
			});
			try {
				Factory.Singleton.DatabaseManager.InsertOrReplaceAll(_patients, true);
			} catch(Exception dbEx) {
				Factory.Singleton.LogManager.AddError(dbEx);
			}
		}

		static void OnImportSuccess(List<Patient> selecteds, List<MergePatientParameters> fusions, Action<List<Guid>> onSuccess) {
			// The waiting indicator is closed before the work moves to the UI thread.
			Factory.Singleton.UIHelper.WaitingManager.Close();
			Factory.Singleton.UIHelper.RunOnUiThread(() => {
				// When there is no callback, navigation returns to the patients list instead.
				if(onSuccess == null) {
					Factory.Singleton.Navigator.PopToView(eViewKind.Home, eViewKind.PatientsList, true);
				}
				else {
					if(fusions == null) {
						fusions = new List<MergePatientParameters>();
					}
					// Ids are passed only for 1 to 99 patients with no merges: 30 patients give 30
					// ids, while 150 patients or any merge give an empty list.
					List<Guid> idsToLoadII = selecteds.Count() < 100 && selecteds.Count() > 0 && fusions.Count() == 0 ? selecteds.Select(p => p.PatientId).ToList() : new List<Guid>();
					onSuccess.Invoke(idsToLoadII);
				}
			});
		}

		static void OnImportFailed(List<Patient> patients, String errorMessage) {
			OnImportFailed(patients);
			Factory.Singleton.LogManager.AddError(errorMessage);
		}

		static void OnImportFailed(List<Patient> patients, Exception ex) {
			OnImportFailed(patients);
			Factory.Singleton.LogManager.AddError(ex);
		}

		static void OnImportFailed(List<Patient> patients) {
			// Every patient in the batch is stored as refused before the generic error appears;
			// the overloads above log the cause afterwards.
			patients.ForEach(p => p.SyncStatus = eSyncStatus.UpdateRefused);
			Factory.Singleton.DatabaseManager.InsertOrReplaceAll(patients);

			Factory.Singleton.UIHelper.WaitingManager.Close();
			Factory.Singleton.UIHelper.RunOnUiThread(() => ASUiHelper.ShowErrorDialog("L'importation des patients a échoué."));
		}
	}
}
