/*
 * Drives two-way sync for the app. Pull builds a request from the current user, local cabinets,
 * patient parameters and the last sync stamp, downloads one result, applies it through each table
 * synchronizer, verifies it, and only then stores the new stamp. Push loads pending entities from
 * the built synchronizers and sends them in batches of at most DataCountPerRequest, applying each
 * reply in a transaction and collecting error resolvers. BuildSynchronizers creates a fresh list
 * on each call, so no loaded state carries between NeedToPush, Push and Pull. A pull that times
 * out is retried once through OnTimeoutException, guarded by a flag in SettingsHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Data.Entity;
using Selvolia.Mobile.Common.Core;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SynchronizerV2 : Synchronizer<PullCallbackResult, SyncPullRequestOptions, eSynchronizerType, SyncParameters, SyncResultV2, Result>
    {
        /// <summary>
        /// Progress of the apply phase in TreatPullResult; replaced on every call and handed to the
        /// waiting dialog.
        /// </summary>
        private WaitingProgress treatProgress;
        /// <summary>
        /// Progress of the verification phase in AssertDataSaved, likewise replaced on every call.
        /// </summary>
        private WaitingProgress assertProgress;

        /// <summary>
        /// Upper bound of entities in one push request, counted across all synchronizers in the
        /// batch; static, so a change applies to every instance.
        /// </summary>
        public static int DataCountPerRequest = 50;

        /// <summary>
        /// Each freshly built synchronizer loads its pending entities, and the first one with data
        /// ends the scan; the loaded lists are then dropped, since Push builds and loads its own.
        /// </summary>
        public override bool NeedToPush()
        {
            foreach (var synchronizer in BuildSynchronizers())
            {
                synchronizer.LoadPushEntitites();

                if (synchronizer.HasPushData)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Exceptions are caught and routed to the callbacks, except timeouts, which go to
        /// OnTimeoutException for one retry.
        /// </summary>
        public override async Task Pull(SyncPullRequestOptions _syncOptions, PullCallbackResult _pullCallbackResult, CancellationToken _token, Action _onFinished, Action<Exception> _onError)
        {
            // Stays null if a failure happens before the last-pull stamp is read; it is only
            // passed on to OnTimeoutException.
            bool? splitRequest = null;

            try
            {
                SyncParameters model = new SyncParameters();
                model.AuteurId = SettingsHelper.UserId;

                // Options carrying explicit targets make a special request: it sends no last-pull
                // stamp, adds the patient synchronizer and does not record the returned stamp.
                bool isSpecialRequest = _syncOptions.Targets != null;
                if (isSpecialRequest)
                    model.Targets = _syncOptions.Targets;

                var cabinets = Factory.Singleton.DatabaseManager.GetCabinets();
                model.CabinetIds = cabinets.Select(c => c.CabinetId).ToArray();

                if (_token.IsCancellationRequested)
                    _token.ThrowIfCancellationRequested();

                model.PatientParameters = Factory.Singleton.DatabaseManager.GetPatientParameters(_syncOptions.PatientIds);

                if (_token.IsCancellationRequested)
                    _token.ThrowIfCancellationRequested();

                byte[] lastPull = isSpecialRequest ? null : Factory.Singleton.DatabaseManager.GetLastSyncDate(null);

                model.LastPull = lastPull;

                if (_token.IsCancellationRequested)
                    _token.ThrowIfCancellationRequested();

                // Reached only when the options had no targets, so isSpecialRequest is false here
                // and the targets are the types of the default synchronizers.
                if (model.Targets == null)
                {
                    var synchronizers = BuildSynchronizers(isSpecialRequest);
                    model.Targets = synchronizers.Select(s => s.GetSynchronizerType()).ToArray();
                }

                // True when no stamp is sent, as in every special request or when GetLastSyncDate
                // returned null.
                splitRequest = model.LastPull == null;

                SyncResultV2 serverResults = await DownloadAllData(model, _onError, _token, _splitRequest: false);

                // Null covers both an empty reply and an unsuccessful one, which PerformDownload
                // has already passed to _onError; both end here with the session-expired message
                // and _onFinished.
                if (serverResults == null)
                {
                    _pullCallbackResult.ErrorMessage = "sessionExpired".Translate();
                    _onFinished();

                    return;
                }

                if (_token.IsCancellationRequested)
                    _token.ThrowIfCancellationRequested();

                // Applies deletions and updates locally, then re-reads them to check they landed;
                // the stamp advances only if that check passes, so after a failed check the next
                // regular pull starts from the old stamp.
                TreatPullResult(model, serverResults, _pullCallbackResult, isSpecialRequest);

                if (AssertDataSaved(serverResults))
                {
                    if (!isSpecialRequest)
                    {
                        Factory.Singleton.DatabaseManager.SetLastSyncDate(serverResults.ServerTimestampData, _syncOptions.PatientIds);
                    }

                    // A completed pull clears the timeout flag, so the next timeout again earns
                    // one retry.
                    SettingsHelper.LastPullHasTimedOut = false;

                    _onFinished();
                }
                else
                {
                    _onError(new Exception("La vérification de la mise à jour des données a échoué."));
                    Factory.Singleton.UIHelper.ShowError("resolveSaveErrorMessage".Translate());
                }
            }
            catch (Newtonsoft.Json.JsonReaderException _ex)
            {
                _onError(_ex);
                Factory.Singleton.UIHelper.ShowError("La synchronisation a échoué. Le serveur semble ne pas retourner les données au format attendu à cause d'une redirection.");
            }
            catch (OperationCanceledException _ex)
            {
                // A cancellation not requested through _token is treated as a timeout rather than
                // as a user cancel.
                if (_token.IsCancellationRequested)
                {
                    _onError(_ex);
                    return;
                }

                OnTimeoutException(_syncOptions, _pullCallbackResult, _token, _onFinished, _onError, _ex, splitRequest);
            }
            catch (Exception _ex)
            {
                // A WebException with Timeout status wrapped inside another exception also counts
                // as a timeout.
                if (_ex.InnerException != null && _ex.InnerException is WebException wEx && wEx.Status == WebExceptionStatus.Timeout)
                {
                    OnTimeoutException(_syncOptions, _pullCallbackResult, _token, _onFinished, _onError, _ex, splitRequest);
                    return;
                }

                _onError(_ex);
            }
        }

        private async Task<SyncResultV2> DownloadAllData(SyncParameters _model, Action<Exception> _onError, CancellationToken _token, bool _splitRequest = false)
        {
            if (_splitRequest)
                throw new NotImplementedException();

            return await PerformDownload(_model, _onError, _token);
        }

        /// <summary>
        /// Posts the model to the SyncV2/Pull endpoint and unwraps the reply: the data on success,
        /// null on a null reply or on failure, the latter also reported to _onError.
        /// </summary>
        private async Task<SyncResultV2> PerformDownload(SyncParameters _model, Action<Exception> _onError, CancellationToken _token)
        {
            if (_token.IsCancellationRequested)
                _token.ThrowIfCancellationRequested();

            var syncResult = await Factory.Singleton.RemoteManager.AlbuSoins.GetItem<SyncResultV2>(String.Format("SyncV2/{0}", "Pull"), _model, _token);

            if (_token.IsCancellationRequested)
                _token.ThrowIfCancellationRequested();

            if (syncResult == null)
                return null;

            if (!syncResult.IsSuccess)
            {
                _onError(new Exception("Echec de pull : " + syncResult.Message));
                return null;
            }

            return syncResult.Data;
        }
        
        /// <summary>
        /// Sends pending local changes in batches until no synchronizer has data left;
        /// _syncOptions, when given, limits the synchronizers to its Targets.
        /// </summary>
        public override async Task Push(CancellationToken _token, Action _onFinished, Action<Exception> _onError, SyncPullRequestOptions _syncOptions = null)
        {
            // With this debug switch set nothing is sent, and the caller is told the push
            // finished.
            if (DebugConfig.DisableDischarge)
            {
                _onFinished();
                return;
            }

            int dataCountTotal;

            try
            {
                var synchronizers = BuildSynchronizers();
                if (_syncOptions != null)
                {
                    synchronizers = synchronizers.Where(s => _syncOptions.Targets.Contains(s.GetSynchronizerType())).ToList();
                }

                foreach (var synchronizer in synchronizers)
                {
                    if (_token.IsCancellationRequested)
                        _token.ThrowIfCancellationRequested();

                    synchronizer.LoadPushEntitites();
                }

                PushParameters pushParameter = new PushParameters(SettingsHelper.UserId, SettingsHelper.DeviceId);
                dataCountTotal = 0;
                bool hasError = false;
                var errorResolvers = new List<Action>();

                // Rounds continue while any synchronizer still has push data, so each round's
                // reply handling must take the sent entities out of the pending lists or the loop
                // does not end.
                while (synchronizers.Any(s => s.HasPushData))
                {
                    foreach (var synchronizer in synchronizers)
                    {
                        if (_token.IsCancellationRequested)
                            _token.ThrowIfCancellationRequested();

                        // Each synchronizer gets only the room left in the batch: if the first
                        // adds 30 of 50, the next may add at most 20, and reaching 50 stops the
                        // filling so the batch is sent.
                        int dataCount = synchronizer.AddPushEntities(pushParameter, DataCountPerRequest - dataCountTotal);
                        // Set on every pass, which also stamps author and device on the blank
                        // PushParameters created for later rounds.
                        pushParameter.SyncContext = new SyncContext { AuthorId = SettingsHelper.UserId, DeviceId = SettingsHelper.DeviceId };

                        // A count of -1 stops filling this batch; what was already added is still
                        // sent.
                        if (dataCount == -1)
                        {
                            break;
                        }
                        else
                        {
                            dataCountTotal += dataCount;
                        }

                        if (dataCountTotal >= DataCountPerRequest)
                            break;
                    }

                    if (_token.IsCancellationRequested)
                        _token.ThrowIfCancellationRequested();

                    ItemResult<PushResult> reponse = await Factory.Singleton.RemoteManager.AlbuSoins.GetItem<PushResult>(String.Format("SyncV2/{0}", "Push"), pushParameter, _token);

                    // A failed request ends the whole push; batches already answered stay applied.
                    if (!reponse.IsSuccess)
                    {
                        _onError(new Exception("Echec de synchronisation : " + reponse.Message));
                        return;
                    }

                    PushResult pushResult = reponse.Data;

                    // Each synchronizer applies the reply for its own entities inside one
                    // transaction and may return actions that resolve its errors.
                    Factory.Singleton.DatabaseManager.RunInTransaction(() =>
                    {
                        foreach (var synchronizer in synchronizers)
                        {
                            synchronizer.TreatPushedEntities(pushParameter, pushResult);

                            var errors = synchronizer.TreatPushErrors(pushParameter, pushResult);
                            if (errors != null && errors.Count > 0)
                                errorResolvers.AddRange(errors);
                        }
                    });

                    // Errors accumulate over all rounds and are reported once at the end.
                    hasError = hasError || pushResult.HasError;

                    // Counter and parameters are reset so the next round builds a fresh batch.
                    dataCountTotal = 0;
                    pushParameter = new PushParameters();
                }

                // The error message gives the number of collected resolvers, and only the first of
                // them is run here.
                if(hasError)
                {
                    _onError(new Exception($"La synchronisation a retourné {errorResolvers.Count} erreurs à traiter."));

                    if (errorResolvers.Count > 0)
                        errorResolvers[0]();
                }
                else
                {
                    _onFinished();
                }
            }
            catch (Exception _ex)
            {
                _onError(_ex);
            }
        }

        /// <summary>
        /// Retries a timed-out pull once: the flag in SettingsHelper, cleared only by a completed
        /// pull, sends a second consecutive timeout to _onError instead.
        /// </summary>
        protected override async void OnTimeoutException(SyncPullRequestOptions _syncOptions, PullCallbackResult _pullCallbackResult, CancellationToken _token, Action _onFinished, Action<Exception> _onError, Exception _ex, bool? _splitRequest)
        {
            if (SettingsHelper.LastPullHasTimedOut)
            {
                _onError(_ex);
                return;
            }

            SettingsHelper.LastPullHasTimedOut = true;
            await Pull(_syncOptions, _pullCallbackResult, _token, _onFinished, _onError);
        }

        /// <summary>
        /// Runs every synchronizer's deletions before any update, so progress is sized at two steps
        /// per synchronizer; with three synchronizers it counts six steps.
        /// </summary>
        protected override void TreatPullResult(SyncParameters _syncParameter, SyncResultV2 _syncResult, PullCallbackResult _pullCallbackResult, bool _isSpecialRequest)
        {
            List<BaseSynchronizer> synchronizers = BuildSynchronizers(_isSpecialRequest);
            treatProgress = new WaitingProgress(1, synchronizers.Count * 2);

            foreach (var synchronizer in synchronizers)
            {
                if(Factory.Singleton.UIHelper.WaitingManager.IsOpen)
                    Factory.Singleton.UIHelper.WaitingManager.Update("syncTreatLoading".Translate(), treatProgress);

                synchronizer.TreatDeleteEntities(_syncResult, _pullCallbackResult);

                treatProgress.Value++;
            }

            foreach (var synchronizer in synchronizers)
            {
                if (Factory.Singleton.UIHelper.WaitingManager.IsOpen)
                    Factory.Singleton.UIHelper.WaitingManager.Update("syncTreatLoading".Translate(), treatProgress);

                synchronizer.TreatUpdateEntities(_syncParameter, _syncResult, _pullCallbackResult);

                treatProgress.Value++;
            }

        }

        /// <summary>
        /// Checks synchronizers in order and stops at the first that reports its data missing. The
        /// list is built without the special flag, so patient data from a special request is not
        /// checked here.
        /// </summary>
        private bool AssertDataSaved(SyncResultV2 _syncResult)
        {
            List<BaseSynchronizer> synchronizers = BuildSynchronizers();

            bool res = true;
            assertProgress = new WaitingProgress(1, synchronizers.Count);

            foreach (var synchronizer in synchronizers)
            {
                if (Factory.Singleton.UIHelper.WaitingManager.IsOpen)
                    Factory.Singleton.UIHelper.WaitingManager.Update("syncAssertLoading".Translate(), assertProgress);

                res = synchronizer.AssertDataSaved(_syncResult);

                if (res == false)
                    break;

                assertProgress.Value++;
            }

            return res;
        }

        /// <summary>
        /// List order sets the order of pull treatment and push batching: sequences, sequence
        /// associations, cabinet patients, then patients for special requests. Each group can be
        /// dropped by a GlobalConsts flag, and with both flags set a regular request gets an empty
        /// list.
        /// </summary>
        private List<BaseSynchronizer> BuildSynchronizers(bool _isSpecialRequest = false)
        {
            List<BaseSynchronizer> l = new List<BaseSynchronizer>();

            if (!GlobalConsts.DisableSequence)
            {
                l.Add(new SequenceSynchronizer());
                l.Add(new SequenceAssociationSynchronizer());
            }

            if (!GlobalConsts.DisableCabinets)
            {
                l.Add(new CabinetPatientSynchronizer());
            }

            if (_isSpecialRequest)
                l.Add(new PatientSynchronizerV2());

            return l;
        }
    }
}
