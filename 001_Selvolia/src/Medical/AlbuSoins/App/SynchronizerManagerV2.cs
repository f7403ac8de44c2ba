namespace Selvolia.Medical.AlbuSoins.App
{
    using Selvolia.Medical.AlbuSoinsV2.Objects;

    /// <summary>Represents a synchronization manager for the project version 2.</summary>
    public class SynchronizerManagerV2 :
        Selvolia.Mobile.Common.Core.SynchronizerManager<Factory, eViewKind, DatabaseManager, LogManager, System.Guid, PullCallbackResult, SynchronizerV2, SyncPullRequestOptions, eSynchronizerType, SyncParameters, SyncResultV2, Result>
    {
    }
}
