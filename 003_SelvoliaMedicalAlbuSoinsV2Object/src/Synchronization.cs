/*
 * Sync-tracking contracts: IROEntitySync exposes SyncStatus read-only, and IEntitySync redeclares
 * it with a setter. IEntitySyncV2 adds an eSyncState to IDeletable's IsDeleted flag, and ICabinet
 * describes a named cabinet.
 */
using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    public interface IROEntitySync
    {
        eSyncStatus SyncStatus { get; }
    }

    public interface IEntitySync : IItem, IItemId<Guid>, IROEntitySync
    {
        new eSyncStatus SyncStatus { get; set; }
    }

    public interface IDeletable : IItem, IItemId<Guid>
    {
        bool IsDeleted { get; set; }
    }

    public interface IEntitySyncV2 : IDeletable
    {
        eSyncState SyncState { get; set; }
    }

    public interface ICabinet : IItem, IItemId<Guid>
    {
        Guid CabinetId { get; set; }

        string Name { get; set; }

        bool IsAssociatedToAuthor { get; set; }
    }
}
