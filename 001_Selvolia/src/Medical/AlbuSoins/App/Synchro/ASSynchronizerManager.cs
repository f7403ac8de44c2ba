/*
 * Runs the app's synchronization requests in the background and reports each outcome through a
 * callback. Static builders create sync contexts that carry the current user and device ids, and
 * they nest so that patient and timeline contexts wrap a base context. Each public operation
 * builds a context, then hands Do an async action that runs a fixed sequence of entity
 * synchronizers over that context. It also passes a builder that reads the result out of the
 * context once that sequence has finished. Timeline pulls use the downloaded events to decide
 * which other entity types need fetching. Pushes end with a SynchronizerManagerV2 request whose
 * errors are offered back to the user as a retry snackbar.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Patient = Selvolia.Medical.AlbuSoinsV2.Objects.Patient;
using Auteur = Selvolia.Medical.AlbuSoinsV2.Objects.Auteur;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
	class ASSynchronizerManager : SynchronizerManager
	{
		/// <summary>
		/// Base context for every operation. The pull and push flags select the direction, and the
		/// author and device ids are read from SettingsHelper at call time.
		/// </summary>
		public static SyncContext BuildSyncContext(bool _pull, bool _push)
		{
			return new SyncContext()
			{
				AuthorId = SettingsHelper.UserId,
				DeviceId = SettingsHelper.DeviceId,
				Pull = _pull,
				Push = _push,
			};
		}
		/// <summary>
		/// A null _patientId is accepted. GlobalPush passes null, and the patients builder omits it
		/// by default.
		/// </summary>
		public static WithPatientSyncContext BuildPatientDataSyncContext(bool _pull, bool _push, Guid? _patientId)
		{
			return new WithPatientSyncContext(BuildSyncContext(_pull, _push))
			{
				PatientId = _patientId
			};
		}
		public static PatientsSyncContext BuildPatientsSyncContext(bool _pull, bool _push, Guid? _patientId = null)
		{
			return new PatientsSyncContext(BuildPatientDataSyncContext(_pull, _push, _patientId));
		}
		public static TimelineSyncContext BuildTimelineSyncContext(bool _pull, bool _push, Guid? _patientId)
		{
			return new TimelineSyncContext(BuildPatientDataSyncContext(_pull, _push, _patientId));
		}

		/// <summary>
		/// Starts _action on the thread pool and returns at once with a source the caller can
		/// cancel. On success the callback gets _resultBuilder's value, so the builder runs only
		/// after every awaited synchronizer has filled the context. On an exception the error is
		/// logged and the callback gets an error result. Cancelling does not stop _action, since
		/// its token is never passed in. It only suppresses the success callback and, if the task
		/// is still running, sends a Canceled result from another task.
		/// </summary>
		private CancellationTokenSource Do<T>(Func<System.Threading.Tasks.Task> _action, Func<T> _resultBuilder, Action<T> _callback) where T : SyncResult, new()
		{
			CancellationTokenSource cts = new CancellationTokenSource();

			Task t = Task.Run(async () =>
			{
				try
				{
					await _action.Invoke().ConfigureAwait(false);

					if (!cts.IsCancellationRequested)
					{
							_callback(_resultBuilder.Invoke());
						}
				}
				catch (Exception e)
				{
					Factory.Singleton.LogManager.AddError(e);
					_callback(SyncResult.Error<T>(e));
				}
			});

			cts.Token.Register(() =>
			{
				if (!t.IsCompleted)
				{
					Task.Run(() =>
					{
						_callback(SyncResult.Canceled<T>());
					});
				}
			});

			return cts;
		}
		/// <inheritdoc />
		public override CancellationTokenSource DownloadMemoVocal(Guid _id, Action<SyncResult> _callback)
		{
			// Media downloads are delegated to EmptySynchronizerManager, which answers with a
			// default result after a delay.
			return new EmptySynchronizerManager().DownloadMemoVocal(_id, _callback);
		}
		/// <inheritdoc />
		public override CancellationTokenSource DownloadPhoto(Guid _id, Size? _size, Action<SyncResult> _callback)
		{
			return new EmptySynchronizerManager().DownloadPhoto(_id, _size, _callback);
		}

		public override CancellationTokenSource PatientsPull(Action<PullResult<Patient>> _callback)
		{
			var context = BuildPatientsSyncContext(true, false);
			// The result lists context.Patients, which the patient synchronizer fills as the last
			// step, after authors, constants and care items.
			return Do<PullResult<Patient>>(async () =>
			{
				var auteurSynchro = new AuteurSynchronizer();
				var constanteSynchro = new ConstanteSynchronizer();
				var soinSynchro = new SoinSynchronizer();
				var patientSynchro = new PatientSynchronizer();

                // Les autres entités (sauf errors) sont synchronisées pour maintenir à jour la table des auteurs.
                await auteurSynchro.Synchronize(context).ConfigureAwait(false);
				await constanteSynchro.Synchronize(context).ConfigureAwait(false);
				await soinSynchro.Synchronize(context).ConfigureAwait(false);
				await patientSynchro.Synchronize(context).ConfigureAwait(false);

            }, () => new PullResult<Patient>(context.Patients), _callback);
		}
		/// <summary>
		/// Fetches authors only and returns context.Auteurs.
		/// </summary>
		public override CancellationTokenSource FirstConnexionPull(Action<PullResult<Auteur>> _callback)
		{
			var context = BuildPatientsSyncContext(true, false);
			return Do<PullResult<Auteur>>(async () =>
			{
				var auteurSynchro = new AuteurSynchronizer();

				await auteurSynchro.Synchronize(context).ConfigureAwait(false);

			}, () => new PullResult<Auteur>(context.Auteurs), _callback);
		}
		/// <summary>
		/// With _forceTreatments set, only treatments are pulled and sequences are skipped.
		/// Otherwise events are pulled first and drive which other types are fetched. Either way
		/// the result is context.Items.
		/// </summary>
		public override CancellationTokenSource TimelinePull(Guid _patientId, Action<PullResult<Evenement>> _callback, byte[] _lastSyncDateData, bool _forceTreatments = false)
		{
			var context = BuildTimelineSyncContext(true, false, _patientId);
			return Do<PullResult<Evenement>>(async () =>
			{
				if (_forceTreatments)
				{
					await new TraitementSynchronizer().Synchronize(context);
				}
				else
				{
				var auteurSynchro = new AuteurSynchronizer();
				var constanteSynchro = new ConstanteSynchronizer();
				var soinSynchro = new SoinSynchronizer();
				var traitementSynchro = new TraitementSynchronizer();
				var woundSynchro = new WoundSynchronizer();
				var eventSynchro = new EvenementSynchronizer();

                    // Télécharge les événements afin de maintenir à jour la liste des chagrement à synchroniser.
                    await eventSynchro.Synchronize(context).ConfigureAwait(false);
                    // Keeps only the keys marked Created or Updated. The query is deferred, so
                    // Count, ToLookup and the checks below each read context.Items as it stands
                    // when they run, which is after the treatment pull.
                    var events = context.Items.Where(pair => pair.Value == eSyncAction.Created || pair.Value == eSyncAction.Updated).Select(pair => pair.Key);
                    await traitementSynchro.Synchronize(context).ConfigureAwait(false);

                    if (events.Count() > 0)
                    {
                        var eventsByType = events.ToLookup(c => c.Type);

						// Authors are checked across all kept events rather than by type. They are
						// pulled, with a patients context, only when some event's AuteurId has no
						// local author row.
						if (NeedSynchronizeEventsByTypeCore<Auteur>(events))
						{
							await auteurSynchro.Synchronize(new PatientsSyncContext(context)).ConfigureAwait(false);
						}
                        // Each type is pulled only if a kept event of that type refers to an id
                        // missing from the local table. For example, events pointing to constants
                        // A and B, with only A stored, trigger the constant pull.
                        if (NeedSynchronizeEventsByType<Constante>(eventsByType, eEvenementType.Constante))
						{
							await constanteSynchro.Synchronize(context).ConfigureAwait(false);
						}
                        if (NeedSynchronizeEventsByType<Soin>(eventsByType, eEvenementType.Soin))
						{
							await soinSynchro.Synchronize(context).ConfigureAwait(false);
						}
                        // Wounds are checked among the care events, limited to those that carry a
                        // complement id.
                        if (NeedSynchronizeEventsByType<Wound>(eventsByType, eEvenementType.Soin))
						{
							await woundSynchro.Synchronize(context).ConfigureAwait(false);
						}
					}
					// Sequences for this patient are requested through SynchronizerManagerV2. The
					// call is not awaited, and its failure shows only as a retry snackbar.
					PullSequences(_patientId, _lastSyncDateData);
				}
			}, () => new PullResult<Evenement>(context.Items), _callback);
		}

        /// <summary>
        /// Takes the events of _type from the lookup, which yields an empty sequence when there are
        /// none, and asks the core check whether any of their target ids is missing locally. For
        /// Wound only events with a complement id are kept, which also keeps the .Value call in the
        /// core check from throwing.
        /// </summary>
        bool NeedSynchronizeEventsByType<T>(ILookup<eEvenementType, Evenement> _eventsByType, eEvenementType _type) where T : AuteurEntity<T>, new()
        {
            var events = _eventsByType[_type];
            
            if (typeof(T) == typeof(Wound))
            {
                events = events.Where(e => e.EvenementComplementId.HasValue);
            }
            
            if (events.Count() > 0 && NeedSynchronizeEventsByTypeCore<T>(events))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Chooses which event field holds the target id: the complement id for Wound, the author
        /// id for Auteur, and the detail id otherwise. Returns true when at least one such id is
        /// absent from the local table of T. Duplicate ids change nothing, and an empty event list
        /// gives false.
        /// </summary>
        bool NeedSynchronizeEventsByTypeCore<T>(IEnumerable<Evenement> _events) where T : AuteurEntity<T>, new()
        {
            Func<Evenement, Guid> idSelector = c => c.EvenementDetailId.Value;
            if (typeof(T) == typeof(Wound))
            {
                idSelector = c => c.EvenementComplementId.Value;
            }
            else if (typeof(T) == typeof(Auteur))
            {
                idSelector = c => c.AuteurId;
            }

            var ids = _events.Select(idSelector).ToList();
            var existingIds = Factory.Singleton.DatabaseManager.Table<T>().Select(c => c.Id);

            if (ids.Except(existingIds).Any())
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Pushes patients, optionally for one patient, then starts a V2 push. A failure of that V2
		/// push shows a retry snackbar and does not reach _callback.
		/// </summary>
		public override CancellationTokenSource PatientPush(Guid? _patientId, Action<SyncResult> _callback)
		{
			var context = BuildPatientsSyncContext(false, true, _patientId);
			return Do<SyncResult>(async () =>
			{
				await new PatientSynchronizer().Synchronize(context).ConfigureAwait(false);
                PushV2();
			}, () => new SyncResult(), _callback);
		}
		public override CancellationTokenSource AuthorPush(Action<SyncResult> _callback)
		{
			var context = BuildPatientsSyncContext(false, true);
			return Do<SyncResult>(async () =>
			{
				await new AuteurSynchronizer().Synchronize(context).ConfigureAwait(false);
			}, () => new SyncResult(), _callback);
		}
		/// <summary>
		/// Error reports go first, and their failure is logged and swallowed. The finally block
		/// still pushes authors, patients and the whole timeline with no patient filter. A failure
		/// in those later steps reaches Do and is reported as an error.
		/// </summary>
		public override CancellationTokenSource GlobalPush(Action<SyncResult> _callback, SyncBehaviorOptions _behaviourOptions = null)
		{
			var context = BuildTimelineSyncContext(false, true, null);
			return Do<SyncResult>(async () =>
			{
				try
				{
					await new ErrorSynchronizer().Synchronize(context).ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					// On ignore silencieusement l'erreur si la synchonisation des erreurs échoue pour ne pas renvoyer "error" à l'utilisateur.
					Factory.Singleton.LogManager.AddError(new Exception("La synchronisation des erreurs a échouée.", ex));
				}
				finally
				{
					await new AuteurSynchronizer().Synchronize(new PatientsSyncContext(context)).ConfigureAwait(false);
					await new PatientSynchronizer().Synchronize(new PatientsSyncContext(context)).ConfigureAwait(false);
					await TimelinePush(context, _behaviourOptions).ConfigureAwait(false);
				}
			}, () => new SyncResult(), _callback);
		}
		public override CancellationTokenSource TimelinePush(Guid _patientId, Action<SyncResult> _callback, SyncBehaviorOptions _behaviourOptions = null)
		{
			var context = BuildTimelineSyncContext(false, true, _patientId);
			return Do<SyncResult>(async () =>
			{
				await TimelinePush(context, _behaviourOptions);
			}, () => new SyncResult(), _callback);
		}
		/// <summary>
		/// Push order is patients, care items, media, constants, wounds, treatments, then events,
		/// and each step waits for the previous one. PushV2 runs last and is not awaited.
		/// </summary>
		async System.Threading.Tasks.Task TimelinePush(TimelineSyncContext _context, SyncBehaviorOptions _behaviourOptions = null)
		{
			await new PatientSynchronizer().Synchronize(new PatientsSyncContext(_context)).ConfigureAwait(false);
			await new SoinSynchronizer().Synchronize(_context).ConfigureAwait(false);
			await new MediaSynchronizer().Synchronize(_context).ConfigureAwait(false);
			await new ConstanteSynchronizer().Synchronize(_context).ConfigureAwait(false);
			await new WoundSynchronizer().Synchronize(_context).ConfigureAwait(false);
			await new TraitementSynchronizer().Synchronize(_context).ConfigureAwait(false);
			await new EvenementSynchronizer().Synchronize(_context).ConfigureAwait(false);
            PushV2(_behaviourOptions);
        }

        /// <summary>
        /// Defaults to PushOnly. A failed pull or push callback offers a snackbar whose action
        /// repeats the request with the same behaviour, so every failed retry can show a new
        /// snackbar.
        /// </summary>
        void PushV2(SyncBehaviorOptions _behaviourOptions = null)
        {
            var _behaviour = _behaviourOptions ?? SyncBehaviorOptions.PushOnly;
            var options = new SyncPullRequestOptions();
            SynchronizerManagerV2.Instance.Request(_behaviour, options, null, (PullCallbackResult result) => {
                if(result.IsError)
                {
                    ASUiHelper.ShowRefreshSnackBar(() => PushV2(_behaviour));
				}
			}, (PushCallbackResult result) => {
                if (result.IsError)
                {
                    ASUiHelper.ShowRefreshSnackBar(() => PushV2(_behaviour));
				}
			}, () => { });
        }
        /// <summary>
        /// Sends a pull-only V2 request with the given options and no push callback. On failure the
        /// snackbar retries with the same arguments.
        /// </summary>
        void PullV2(byte[] _lastSyncDateData, SyncPullRequestOptions _options)
        {
            var behaviourOptions = SyncBehaviorOptions.PullOnly;
			SynchronizerManagerV2.Instance.Request(behaviourOptions, _options, null, (PullCallbackResult result) => {
                if (result.IsError)
                {
                    ASUiHelper.ShowRefreshSnackBar(() => PullV2(_lastSyncDateData, _options));
				}
            }, null, () => { });   
		}

        /// <summary>
        /// Does nothing when GlobalConsts.DisableSequence is set. Otherwise it targets only
        /// sequences and their details, for this one patient.
        /// </summary>
        void PullSequences(Guid _patientId, byte[] _lastSyncDateData)
        {
            if (!GlobalConsts.DisableSequence)
            {
                var options = new SyncPullRequestOptions()
                {
                    Targets = new eSynchronizerType[]
                    {
                        eSynchronizerType.Sequence,
                        eSynchronizerType.SequenceDetail,
                    },
                    PatientIds = new List<Guid>()
                    {
                        _patientId,
                    }
                };
			PullV2(_lastSyncDateData, options);
            }
        }
	}
}
