/*
 * Prepares patients for sharing by pushing their data to the server and then asking the remote API
 * for a share id, which the caller receives as a string. SharePatients opens a waiting dialog and
 * can optionally push a timeline first. It then calls SyncPatientsAndGenerateQR, which pushes the
 * patients one at a time through SyncPatients and finally requests the id. Any failure closes the
 * waiting dialog and shows an error on the UI thread, and onSuccess is not called.
 * ShowSharePatientsActivity builds a navigation action for the share and receive screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using I18NPortable;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class SharePatientHelper
	{
		/// <summary>
		/// The single-patient overload; the flag becomes _mustPushTimeline.
		/// </summary>
		public static void SharePatient(Guid patientId, Action<string> onSuccess, bool _cameFromTimeline)
        {
			SharePatients(new[] { patientId }, onSuccess, _cameFromTimeline);
		}

		public static void SharePatients(IEnumerable<Guid> patientIds, Action<string> onSuccess, bool _mustPushTimeline)
		{
			Factory.Singleton.UIHelper.WaitingManager.Show("Synchronisation en cours", () =>
			{
				// The ids are materialised once, so a lazy enumerable is not enumerated again
				// later.
				var patientIdsToShare = patientIds.ToList();

				if (_mustPushTimeline)
				{
					Task.Run(() =>
					{
						var synchro = SynchronizerManager.New();

						// Single throws unless exactly one id was given, so the timeline path only
						// works for one patient.
						var timelinePatientId = patientIdsToShare.Single();

						synchro.TimelinePush(timelinePatientId, (pushResult) =>
						{
							if (string.IsNullOrEmpty(pushResult.Message))
							{
								SyncPatientsAndGenerateQR(patientIdsToShare, onSuccess);
							}
							else
							{
								Factory.Singleton.LogManager.AddError(pushResult.Message, null, timelinePatientId);
								Factory.Singleton.UIHelper.WaitingManager.Close();
								Factory.Singleton.UIHelper.RunOnUiThread(() =>
								{
									ASUiHelper.ShowErrorDialog("La synchronisation a échoué.");
								});
								return;
							}
						}, null);
					});
				}
				else
				{
					SyncPatientsAndGenerateQR(patientIdsToShare, onSuccess);
				}
			});
		}

		private static void SyncPatientsAndGenerateQR(List<Guid> patientIds, Action<string> onSuccess)
		{
			// A copy is passed because SyncPatients empties its list; the original patientIds is
			// still needed for the SharePatients request.
			SyncPatients(patientIds.ToList(), () =>
			{
				Factory.Singleton.UIHelper.WaitingManager.Update("Génération du QRcode");

				// The Result call blocks this thread until the server responds.
				var resultId = Factory.Singleton.RemoteManager.AlbuSoins.SharePatients(SettingsHelper.UserId, patientIds).Result;

				Factory.Singleton.UIHelper.RunOnUiThread(() =>
				{
					Factory.Singleton.UIHelper.WaitingManager.Close();

					if (resultId == Guid.Empty)
					{
						ASUiHelper.ShowErrorDialog("Impossible de générer le QRCode de partage.");

						return;
					}

					onSuccess(resultId.ToString());
				});
			});
		}

		/// <summary>
		/// Pushes patients one after another by removing the head of the list and recursing in the
		/// success callback. For [A, B], A is pushed, then B, then onSyncDone runs. The first
		/// failure stops the chain, and onSyncDone is never called.
		/// </summary>
		private static void SyncPatients(List<Guid> patientIds, Action onSyncDone)
		{
			if (patientIds.Count == 0)
			{
				onSyncDone();
				return;
			}

			var patientId = patientIds.First();
			patientIds.RemoveAt(0);

			SynchronizerManager.New().PatientPush(patientId, (pushResult) =>
			{
				if (!pushResult.IsSuccess)
				{
					Factory.Singleton.UIHelper.WaitingManager.Close();
					Factory.Singleton.UIHelper.RunOnUiThread(() =>
					{
						ASUiHelper.ShowErrorDialog("La synchronisation a échoué.");
					});
				}
				else
				{
					SyncPatients(patientIds, onSyncDone);
				}
			});
		}

		/// <summary>
		/// Returns a deferred action, so all checks run when the action is invoked. A false result
		/// from ShowAlbuSoinsReseauPopupIfNeeded aborts without navigating. When there are no
		/// patients to share, a dialog offers to create one instead.
		/// </summary>
		public static Action ShowSharePatientsActivity(eDataSource _dataSource)
		{
			return new Action(() =>
			{
				switch (_dataSource)
				{
					case eDataSource.SharePatient:
						{
							if (!Factory.Singleton.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
                            {
								return;
                            }

							if (Factory.Singleton.DatabaseManager.GetPatients(false, null).Count == 0)
							{
								Factory.Singleton.UIHelper.ShowDialog("oups".Translate(), "Vous n'avez pas encore de patients à partager.", null,
								new DialogButton("return".Translate(), () => { }),
								new DialogButton("createPatient".Translate(), () =>
								{
									Factory.Singleton.Navigator.StartView(eViewKind.PatientForm, false, false, true, true);
								}
								), false);
							}
							else
							{
								Factory.Singleton.Navigator.StartView(eViewKind.SharePatient, false, false, true, true);
							}
						}
						break;

					case eDataSource.ReceivePatient:
						{
							if (!Factory.Singleton.InAppManager.ShowAlbuSoinsReseauPopupIfNeeded())
							{
								return;
							}

							Factory.Singleton.Navigator.StartView(eViewKind.ReceivePatientIllustration, false, false, true, true);
						}
						break;

					default:
						// Any other data source throws.
						throw new InvalidEnumException<eDataSource>(_dataSource);
				}
			});
		}
	}
}
