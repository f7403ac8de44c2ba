/*
 * Base of the synced entities. Each one supplies its own Id, and IsDeleted is computed from
 * SyncStatus being Deleted rather than set directly.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public abstract class Entity<T> : IEntitySync, IROEntitySync where T : Entity<T>
	{
		[Ignore]
		public abstract Guid Id { get; set; }

		[Ignore]
		public bool IsDeleted { get{ return SyncStatus == eSyncStatus.Deleted; } }

		public eSyncStatus SyncStatus { get; set; }
	}
}
