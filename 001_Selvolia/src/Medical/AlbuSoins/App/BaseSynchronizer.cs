/*
 * Binds the shared generic synchronizer base to this app's sync, push and error types, so app
 * synchronizers derive from one non-generic class.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class BaseSynchronizer : BaseSynchronizerCommon<eSynchronizerType, SyncResultV2, Result, PullCallbackResult, SyncParameters, PushParameters, PushData, PushResult, PushSpecificResult, PushError, ePushErrorType, Guid, SyncDeleteConsequence>
    {
    }
}
