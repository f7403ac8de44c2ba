/*
 * Defines what each typed synchronizer must supply for a sync: handlers for the deleted and
 * updated entities of a pull result, a check that its data was saved, and the loading, adding and
 * post-processing of entities to push. The type parameters bind each synchronizer to one family of
 * parameter, result, error and delete-consequence types.
 */
using Selvolia.Medical.Server;
using System;
using System.Collections.Generic;

namespace Selvolia.Mobile.Common.Core
{
    public abstract class BaseSynchronizerCommon<TSynchronizerType, TSyncResult, TResult
        , TPullCallbackResult, TSyncParameters, TPushParameters, TPushData, TPushResult, TPushSpecificResult, TPushError, TPushErrorType
        , IIdentifier, TSyncDeleteConsequence>
        where TSynchronizerType : struct, IConvertible, IComparable, IFormattable
        where TSyncResult : SyncResultBase<TSynchronizerType, TResult>
        where TResult : ResultCommon
        where TPullCallbackResult : PullCallbackResult<TPullCallbackResult>
        where TSyncParameters : SyncParametersBase<TSynchronizerType>

        where TPushParameters : PushParametersBase
        where TPushData : PushDataBase
        where TPushResult : PushResultBase<TPushSpecificResult, TPushError, TPushErrorType>
        where TPushSpecificResult : PushSpecificResultBase<TPushError, TPushErrorType>
        where TPushError : PushErrorBase<TPushErrorType>
        where TPushErrorType : struct, IComparable, IFormattable
        where TSyncDeleteConsequence : SyncDeleteConsequenceBase<IIdentifier>
    {
        public BaseSynchronizerCommon()
        {
        }

        #region Abstract methods

        public abstract TSynchronizerType GetSynchronizerType();

        public abstract void TreatDeleteEntities(TSyncResult _syncResult, TPullCallbackResult _pullCallbackResult);
        public abstract void TreatUpdateEntities(TSyncParameters _syncParameter, TSyncResult _syncResult, TPullCallbackResult _pullCallbackResult);
        public abstract bool AssertDataSaved(TSyncResult _syncResult);

        public abstract void LoadPushEntitites();
        /// <summary>
        /// Receives the space still free for this push as remainingSpaceAvailable and returns an
        /// int; how entities count against that limit is up to each override.
        /// </summary>
        public abstract int AddPushEntities(TPushParameters _params, int remainingSpaceAvailable);
        public abstract void TreatPushedEntities(TPushParameters _params, TPushResult _pushResult);
        /// <summary>
        /// Returns the error handling as Action delegates instead of running it, so the caller
        /// decides when they run.
        /// </summary>
        public abstract List<Action> TreatPushErrors(TPushParameters _params, TPushResult _pushResult);

        #endregion

        #region Push methods and properties

        /// <summary>
        /// True only when PushDataCount is above zero; the base count is 0, so this stays false
        /// unless a subclass overrides PushDataCount.
        /// </summary>
        public bool HasPushData
        {
            get { return PushDataCount > 0; }
        }

        public virtual int PushDataCount
        {
            get { return 0; }
        }

        #endregion

        /// <summary>
        /// Returns null unless a subclass supplies an array, so callers must treat null as no
        /// delete consequences.
        /// </summary>
        protected virtual TSyncDeleteConsequence[] GetSyncDeleteConsequences()
        {
            return null;
        }
    }
}
