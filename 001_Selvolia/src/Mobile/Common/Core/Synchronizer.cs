/*
 * Declares the abstract entry points of a synchronizer: Pull and Push run asynchronously and
 * report through _onFinished and _onError callbacks, and NeedToPush returns a bool that tells
 * whether a push is needed. Subclasses handle pull timeouts and pull results through protected
 * hooks that take the same options, callback result and token as Pull.
 */
using Selvolia.Data.Entity;
using Selvolia.Medical.Server;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selvolia.Mobile.Common.Core
{
    public abstract class Synchronizer<TPullCallbackResult, TSyncPullRequestOptions, TSynchronizerType, TSyncParameters, TSyncResult, TResult>
        where TPullCallbackResult : PullCallbackResult<TPullCallbackResult>
        where TSyncPullRequestOptions : SyncPullRequestOptions<TSynchronizerType>
        where TSynchronizerType : struct, IConvertible, IComparable, IFormattable
        where TSyncParameters : SyncParametersBase<TSynchronizerType>
        where TSyncResult : SyncResultBase<TSynchronizerType, TResult>
        where TResult : ResultCommon
    {
        public abstract Task Pull(TSyncPullRequestOptions _syncOptions, TPullCallbackResult _pullCallbackResult, CancellationToken _token, Action _onFinished, Action<Exception> _onError);
        /// <summary>
        /// _syncOptions comes last and defaults to null, so a push can start without pull options.
        /// </summary>
        public abstract Task Push(CancellationToken _token, Action _onFinished, Action<Exception> _onError, TSyncPullRequestOptions _syncOptions = null);
        public abstract bool NeedToPush();

        /// <summary>
        /// Receives every Pull argument plus the exception, with a nullable _splitRequest flag
        /// whose null case is left to the override.
        /// </summary>
        protected abstract void OnTimeoutException(TSyncPullRequestOptions _syncOptions, TPullCallbackResult _pullCallbackResult, CancellationToken _token, Action _onFinished, Action<Exception> _onError, Exception _ex, bool? _splitRequest);

        protected abstract void TreatPullResult(TSyncParameters _syncParameter, TSyncResult _syncResult, TPullCallbackResult _pullCallbackResult, bool _isSpecialRequest);
    }
}
