/*
 * Coordinates a sync cycle made of a pull phase and an optional push phase, each run by a fresh
 * synchronizer on a background task. Request opens a cycle by creating the shared
 * CancellationTokenSource, decides whether to pull, and then starts or joins a phase. A request
 * that arrives while a phase runs only queues its callbacks, which that phase serves when it
 * reports. Two flags, guarded by one lock, track the phases. OnSyncFinished closes the cycle once
 * both flags are clear.
 */
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2;
using Selvolia.Medical.Server;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selvolia.Mobile.Common.Core
{
    public class SynchronizerManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId,
        TPullCallbackResult, TSynchronizer, TSyncPullRequestOptions, TSynchronizerType, TSyncParameters, TSyncResult, TResult>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
        where TPullCallbackResult : PullCallbackResult<TPullCallbackResult>, new()
        where TSynchronizer : Synchronizer<TPullCallbackResult, TSyncPullRequestOptions, TSynchronizerType, TSyncParameters, TSyncResult, TResult>, new()
        where TSyncPullRequestOptions : SyncPullRequestOptions<TSynchronizerType>
        where TSynchronizerType : struct, IConvertible, IComparable, IFormattable
        where TSyncParameters : SyncParametersBase<TSynchronizerType>
        where TSyncResult : SyncResultBase<TSynchronizerType, TResult>
        where TResult : ResultCommon
    {
        /// <summary>
        /// Static fields exist once per closed generic type, so each type-argument combination has
        /// its own instance, created on first access to Instance.
        /// </summary>
        private static SynchronizerManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId, TPullCallbackResult,
            TSynchronizer, TSyncPullRequestOptions, TSynchronizerType, TSyncParameters, TSyncResult, TResult> instance;
        public static SynchronizerManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId, TPullCallbackResult,
            TSynchronizer, TSyncPullRequestOptions, TSynchronizerType, TSyncParameters, TSyncResult, TResult> Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SynchronizerManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId, TPullCallbackResult,
                        TSynchronizer, TSyncPullRequestOptions, TSynchronizerType, TSyncParameters, TSyncResult, TResult>();
                }
                return instance;
            }
        }
        /// <summary>
        /// All lists start empty. Listeners persist across cycles, while the four callback lists
        /// are reset by OnNewRequest.
        /// </summary>
        protected SynchronizerManager()
        {
            PullCallbacks = new List<Action<TPullCallbackResult>>();
            PushCallbacks = new List<Action<PushCallbackResult>>();
            CancelledCallbacks = new List<Action>();
            FinishedCallbacks = new List<Action>();
            Listeners = new List<ISyncListener<TPullCallbackResult>>();
        }

        protected List<Action<TPullCallbackResult>> PullCallbacks { get; set; }
        protected List<Action<PushCallbackResult>> PushCallbacks { get; set; }
        private List<Action> CancelledCallbacks { get; set; }
        protected List<Action> FinishedCallbacks { get; set; }
        private List<ISyncListener<TPullCallbackResult>> Listeners { get; set; }

        /// <summary>
        /// Non-null while a cycle is open: OnNewRequest creates it, OnSyncFinished nulls it, and
        /// its token goes to every Pull and Push in the cycle.
        /// </summary>
        protected CancellationTokenSource GlobalCts { get; set; }

        // Requests, completions and dispatches run on several threads: the flags' test-and-set
        // and the lists' changes are made under this lock.
        private readonly object syncLock = new object();

        public bool Busy
        {
            get
            {
                return GlobalCts != null;
            }
        }

        protected bool IsPullRequesting { get; set; }

        /// <summary>
        /// When a push is already running, the pull is skipped: the pull callback gets an immediate
        /// success result, and the push callback, if push is enabled, is queued for that push.
        /// Otherwise the first caller starts the pull and later callers only add callbacks for it.
        /// </summary>
        private void RequestPullCore(SyncBehaviorOptions _behavior, TSyncPullRequestOptions _syncOptions, Action<TPullCallbackResult> _pullCallback,
            Action<PushCallbackResult> _pushCallback = null)
        {
            if (IsPushRequesting)
            {
                if (_pullCallback != null)
                {
                    _pullCallback(new TPullCallbackResult().Success());
                }
                if (_behavior.PushEnabled && _pushCallback != null)
                {
                    lock (syncLock) PushCallbacks.Add(_pushCallback);
                }
            }
            else
            {
                bool isNewRequest;
                // Reading and setting the flag in one locked block lets only one of two concurrent
                // callers see isNewRequest as true.
                lock (syncLock)
                {
                    isNewRequest = !IsPullRequesting;
                    IsPullRequesting = true;
                    if (_pullCallback != null)
                    {
                        PullCallbacks.Add(_pullCallback);
                    }
                }

                if(isNewRequest)
                {
                    TSynchronizer s = new TSynchronizer();

                    Task.Run(async () =>
                    {
                        // The same object goes to Pull and is then read by the completion
                        // callback, so IsSuccess there reflects what Pull left in it.
                        TPullCallbackResult result = new TPullCallbackResult().Success();
                        await s.Pull(_syncOptions, result, GlobalCts.Token, () =>
                        {
                            DispatchPullResult(result);
                            lock (syncLock) IsPullRequesting = false;
                            
                            // The push phase runs only after a successful pull, when this
                            // request or a merged one asked for it; on failure the sync ends
                            // without pushing.
                            if((_behavior.PushEnabled || PushCallbacks.Count > 0) && result.IsSuccess)
                            {
                                // Example: with PullThenPush and a successful pull,
                                // RequestPushCore queues this request's push callback next to any
                                // merged ones and starts the push, and the cycle finishes from the
                                // push's completion.
                                RequestPushCore(_pushCallback);
                            }
                            else
                            {
                                // The queued push callbacks learn that no push follows, unless a
                                // push-only request's push still runs for them.
                                if (!result.IsSuccess && !IsPushRequesting)
                                {
                                    DispatchPushResult(new PushCallbackResult { ErrorMessage = result.ErrorMessage, IsCanceled = result.IsCanceled });
                                }
                                OnSyncFinished();
                            }                            
                        },
                            (ex) =>
                            {
                                // An exception from Pull goes to the pull callbacks. It also goes
                                // to the queued push callbacks unless a push is running for them,
                                // since no push follows a failed pull.
                                try
                                {
                                    // Exceptions raised after Cancel are not logged, but the
                                    // callbacks still receive them as error results.
                                    if (!this.GlobalCts.Token.IsCancellationRequested)
                                    {
                                        Factory.LogManager.AddError(ex);
                                    }
                                    TPullCallbackResult errorResult = new TPullCallbackResult().Error(ex);
                                    DispatchPullResult(errorResult);
                                    if (!IsPushRequesting)
                                    {
                                        DispatchPushResult(PushCallbackResult.Error(ex));
                                    }
                                    lock (syncLock) IsPullRequesting = false;
                                    OnSyncFinished();
                                }
                                catch (Exception exc)
                                {
                                    // Reached if a listener or callback throws during the
                                    // dispatch; both exceptions are logged and the user sees the
                                    // translated errorRetry message.
                                    Factory.LogManager.AddError(exc);
                                    Factory.LogManager.AddError(ex);
                                    Factory.UIHelper.ShowError("errorRetry".Translate());
                                    // The pull has ended all the same: the manager is freed for
                                    // the next request.
                                    lock (syncLock) IsPullRequesting = false;
                                    OnSyncFinished();
                                }

                            });
                    });
                }
                else
                {                    
                    if (_behavior.PushEnabled && _pushCallback != null)
                    {
                        lock (syncLock) PushCallbacks.Add(_pushCallback);
                    }
                }               
            }
        }

        private TFactory Factory { get { return Selvolia.Mobile.Common.Core.Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.Singleton; } }

        protected bool IsPushRequesting { get; set; }

        /// <summary>
        /// Starts a push, or queues the callback for the push already running. It is called after a
        /// successful pull, or directly for requests with pull disabled.
        /// </summary>
        private void RequestPushCore(Action<PushCallbackResult> _callback)
        {
            bool isNewRequest;
            lock (syncLock)
            {
                isNewRequest = !IsPushRequesting;
                IsPushRequesting = true;
                if (_callback != null)
                {
                    PushCallbacks.Add(_callback);
                }
            }

            if(isNewRequest)
            {
                TSynchronizer s = new TSynchronizer();
                Task.Run(async () =>
                {
                    // Every queued push callback gets the same outcome. The flag clears before
                    // OnSyncFinished so that call can close the cycle, unless a pull is still
                    // running.
                    await s.Push(GlobalCts.Token, () =>
                    {
                        DispatchPushResult(PushCallbackResult.Success());
                        lock (syncLock) IsPushRequesting = false;
                        OnSyncFinished();
                    },
                        (ex) =>
                        {
                            if(!this.GlobalCts.Token.IsCancellationRequested)
                            {
                                Factory.LogManager.AddError(ex);
                            }                            
                            DispatchPushResult(PushCallbackResult.Error(ex));
                            lock (syncLock) IsPushRequesting = false;
                            OnSyncFinished();
                        });
                });
            }            
        }



        /// <summary>
        /// _onSyncStarted is posted to the UI thread only when the decision is to pull. The other
        /// callbacks run on whichever thread dispatches them. _finishedCallback is queued even when
        /// the request joins an open cycle, so it fires when that cycle ends.
        /// </summary>
        public void Request(SyncBehaviorOptions _behavior, TSyncPullRequestOptions _pullOptions, Action _onSyncStarted = null, Action<TPullCallbackResult> _pullCallback = null,
            Action<PushCallbackResult> _pushCallback = null, Action _finishedCallback = null)
        {
            bool isNewRequest;
            lock (syncLock)
            {
                // Busy is read before OnNewRequest creates the token source, so isNewRequest is
                // true only for the request that opens the cycle.
                isNewRequest = !Busy;
                OnNewRequest();
                if (_finishedCallback != null)
                {
                    FinishedCallbacks.Add(_finishedCallback);
                }
            }

            CheckIfSynchroIsNecessary(_behavior, (doSync) =>
            {
                if (doSync)
                {
                    if (_onSyncStarted != null)
                    {
                        Factory.UIHelper.RunOnUiThread(() =>
                        {
                            _onSyncStarted();
                        });
                    }
                    RequestPullCore(_behavior, _pullOptions, _pullCallback, _pushCallback);
                }
                else
                {
                    // With pull disabled, a push is requested directly and the sync finishes when
                    // the push completes, or when a pull still running ends.
                    if (!_behavior.PullEnabled && _behavior.PushEnabled)
                    {
                        RequestPushCore(_pushCallback);
                    }
                    else if (isNewRequest)
                    {
                        // No phase runs and no cycle was open, so the cycle closes at once and the
                        // finished callback fires; for example, PushAfterPullIfNecessary when
                        // NeedToPush returns false. A request that joined an open cycle leaves its
                        // callback for that cycle's end.
                        OnSyncFinished();
                    }
                }
            });

        }

        /// <summary>
        /// Only the first request of a cycle creates the token source and empties the callback
        /// lists, dropping leftovers from an earlier cycle.
        /// </summary>
        protected void OnNewRequest()
        {
            if(GlobalCts == null)
            {
                GlobalCts = new CancellationTokenSource();
                PullCallbacks.Clear();
                PushCallbacks.Clear();
                CancelledCallbacks.Clear();
                FinishedCallbacks.Clear();
            }

        }

        protected void OnSyncFinished()
        {
            // A push-only request may push while a pull runs: the phase that ends last finishes
            // the sync.
            lock (syncLock)
            {
                if (IsPullRequesting || IsPushRequesting)
                {
                    return;
                }
            }
            // Cancelled callbacks run before the finished ones, and only if the token was
            // cancelled.
            if (GlobalCts != null && GlobalCts.IsCancellationRequested)
            {
                DispatchCancelled();
            }
            // GlobalCts is cleared before the finished callbacks run, so a Request made from one
            // of them opens a new cycle.
            GlobalCts = null;
            DispatchFinished();
        }

        /// <summary>
        /// With PullOnlyIfHasDataToPush, the answer comes from NeedToPush on a pool thread, so the
        /// rest of Request continues there. Otherwise the answer is given at once on the caller's
        /// thread, and it is false whenever pull is disabled.
        /// </summary>
        private void CheckIfSynchroIsNecessary(SyncBehaviorOptions _behavior, Action<bool> _needToPull)
        {
            if (_behavior.PullEnabled)
            {
                if (_behavior.PullOnlyIfHasDataToPush)
                {
                    Task.Run(() =>
                    {
                        TSynchronizer s = new TSynchronizer();
                        bool needToPullRes = s.NeedToPush();
                        _needToPull(needToPullRes);
                    });
                }
                else
                {
                    _needToPull(true);
                }
            }
            else
            {
                _needToPull(false);
            }
        }

        /// <summary>
        /// With a cycle open, the callback is queued and the token is cancelled; the callback runs
        /// when the last phase ends. With no cycle open, it runs at once on the caller's thread.
        /// </summary>
        public void Cancel(Action _onCanceledOrFinished)
        {
            if(Busy && GlobalCts != null)
            {
                lock (syncLock) CancelledCallbacks.Add(_onCanceledOrFinished);
                GlobalCts.Cancel();
            }
            else
            {
                _onCanceledOrFinished();
            }
        }

        /// <summary>
        /// Listeners are copied under the lock so that Register or Unregister calls during the loop
        /// leave the enumeration intact; listeners hear the result before the queued pull
        /// callbacks.
        /// </summary>
        private void DispatchPullResult(TPullCallbackResult _sc)
        {
            List<ISyncListener<TPullCallbackResult>> listeners;
            lock (syncLock) listeners = new List<ISyncListener<TPullCallbackResult>>(Listeners);
            foreach(ISyncListener<TPullCallbackResult> listener in listeners)
            {
                listener.OnPullFinished(_sc);
            }
            DispatchWithValueCallback(PullCallbacks, _sc);
            
        }

        private void DispatchPushResult(PushCallbackResult _result)
        {
            DispatchWithValueCallback(PushCallbacks, _result);            
        }

        private void DispatchCancelled()
        {
            DispatchSimpleCallback(CancelledCallbacks);
        }

        private void DispatchFinished()
        {
            DispatchSimpleCallback(FinishedCallbacks);
        }

        /// <summary>
        /// Each dispatch snapshots and empties the list under the lock, then invokes the callbacks
        /// outside it. Every queued callback therefore runs once, and a callback may queue new ones
        /// without disturbing the loop.
        /// </summary>
        private void DispatchSimpleCallback(List<Action> _callbacks)
        {
            List<Action> copy;
            lock (syncLock)
            {
                copy = new List<Action>(_callbacks);
                _callbacks.Clear();
            }
            foreach (Action cb in copy)
            {
                cb();
            }
        }

        private void DispatchWithValueCallback<T>(List<Action<T>> _callbacks, T _value)
        {
            List<Action<T>> copy;
            lock (syncLock)
            {
                copy = new List<Action<T>>(_callbacks);
                _callbacks.Clear();
            }
            foreach (Action<T> cb in copy)
            {
                cb(_value);
            }
        }

        /// <summary>
        /// A listener added twice is notified twice, and each Remove drops one entry.
        /// </summary>
        public void Register(ISyncListener<TPullCallbackResult> _listener)
        {
            lock (syncLock) Listeners.Add(_listener);
        }
        public void Unregister(ISyncListener<TPullCallbackResult> _listener)
        {
            lock (syncLock) Listeners.Remove(_listener);
        }
        
    }

    /// <summary>
    /// Only the request that starts a pull has its options passed to Pull; the options of requests
    /// that join a running pull are ignored.
    /// </summary>
    public class SyncPullRequestOptions<TSynchronizerType> where TSynchronizerType : struct, IConvertible, IComparable, IFormattable
    {
        public TSynchronizerType[] Targets { get; set; }

        public SyncPullRequestOptions()
            : base()
        {
            Targets = null;
        }

    }

    /// <summary>
    /// The private constructor limits instances to the four presets. Each getter builds a new
    /// object, so changing a returned value leaves the presets intact.
    /// </summary>
    public class SyncBehaviorOptions
    {
        public bool PullOnlyIfHasDataToPush { get; set; }
        public bool PushEnabled { get; set; }
        public bool PullEnabled { get; set; }

        private SyncBehaviorOptions()
        {

        }

        public static SyncBehaviorOptions PullOnly
        {
            get
            {
                return new SyncBehaviorOptions()
                {
                    PullOnlyIfHasDataToPush = false,
                    PushEnabled = false,
                    PullEnabled = true
                };
            }
        }

        public static SyncBehaviorOptions PullThenPush
        {
            get
            {
                return new SyncBehaviorOptions()
                {
                    PullOnlyIfHasDataToPush = false,
                    PushEnabled = true,
                    PullEnabled = true
                };
            }
        }

        /// <summary>
        /// Example: when NeedToPush returns true, the request runs a pull and then a push; when it
        /// returns false, neither phase runs.
        /// </summary>
        public static SyncBehaviorOptions PushAfterPullIfNecessary
        {
            get
            {
                return new SyncBehaviorOptions()
                {
                    PullOnlyIfHasDataToPush = true,
                    PushEnabled = true,
                    PullEnabled = true
                };
            }
        }

        /// <summary>
        /// With pull disabled, Request goes straight to RequestPushCore, and that push can run
        /// beside a pull started by another request.
        /// </summary>
        public static SyncBehaviorOptions PushOnly
        {
            get
            {
                return new SyncBehaviorOptions()
                {
                    PullOnlyIfHasDataToPush = false,
                    PushEnabled = true,
                    PullEnabled = false
                };
            }
        }
    }
}
