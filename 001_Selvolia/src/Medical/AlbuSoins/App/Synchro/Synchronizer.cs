/*
 * Generic two-way sync of one entity type against the remote AlbuSoins service. Synchronize pulls
 * and then pushes, as the context allows. A pull fetches pages, hands each to SaveToSynchronize,
 * sends discharge items back, and repeats while data remains. A push reads rows from a built
 * query, sends them in pages of 100, then marks them Synced or deletes them locally. Subclasses
 * supply the pull handling, the discharge items and the push query, and can hook inserts, updates
 * and deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
	internal abstract class Synchronizer<TContext, TEntity, TPullInfo, TDischarge>
		where TContext : WithPatientSyncContext
		where TEntity : class, IEntitySync, new()
		where TPullInfo : class
	{
		protected abstract Task SaveToSynchronize(TContext _context, TPullInfo _data);
		protected abstract TDischarge[] GetDischargeItems(TPullInfo _data);
		protected abstract bool IsPullDataEmpty(TPullInfo _data);
		protected abstract bool IsPullDataRemaining(TPullInfo _data);
		protected abstract PushQueryBuilder<TContext, TEntity> PushQueryBuilder { get; }

		/// <summary>
		/// Pull always runs before Push, so pushed rows can include those just saved by the pull.
		/// </summary>
		public async Task Synchronize(TContext _context)
		{
			if (_context.Pull)
				await this.Pull(_context);
			if (_context.Push)
				await this.Push(_context);
		}

		/// <summary>
		/// For example, an entity class named Foo gives "Foo/GetPullDatas", "Foo/Push" and
		/// "Foo/Discharge".
		/// </summary>
		private string PullUrl => $"{typeof(TEntity).Name}/{"GetPullDatas"}";
		private string PushUrl => $"{typeof(TEntity).Name}/{"Push"}";
		private string DischargeUrl => $"{typeof(TEntity).Name}/{"Discharge"}";

		/// <summary>
		/// A page is saved and discharged before the next request. Pull recurses once per remaining
		/// page and stops on an empty page.
		/// </summary>
		protected async Task Pull(TContext _context)
		{
			var pullResult = await Factory.Singleton.RemoteManager.AlbuSoins.GetItem<TPullInfo>(this.PullUrl, new { Context = _context });
			if (this.IsPullDataEmpty(pullResult.Data))
				return;
			await TreatPullData(_context, pullResult.Data);
			if (this.IsPullDataRemaining(pullResult.Data))
				await this.Pull(_context);
		}

		public virtual async Task TreatPullData(TContext _context, TPullInfo _data)
		{
			await this.SaveToSynchronize(_context, _data);
			if (!DebugConfig.DisableDischarge)
			{
				var dischargeToSend = GetDischargeItems(_data);
				// The discharge response is awaited but not read.
				await Factory.Singleton.RemoteManager.AlbuSoins.GetItem<TPullInfo>(this.DischargeUrl, new { Context = _context, Items = dischargeToSend });
			}
			await OnPullDataTreated(_context, _data);
		}

		public virtual async Task OnPullDataTreated(TContext _context, TPullInfo _data)
		{
			await Task.Run(() => { });
		}

		/// <summary>
		/// This runs on the thread pool. It loads all matching rows in one IN query keyed by Id,
		/// with table Foo and column FooId for an entity Foo, and the ids quoted. It then applies
		/// the whole batch in one transaction.
		/// </summary>
		protected async Task SaveEntities(TContext _context, IEnumerable<TEntity> _items)
		{
			await Task.Run(() =>
			{
				if (_items.Count() <= 0)
					return;

				var manager = Factory.Singleton.DatabaseManager;
				var itemIds = _items.Select(i => i.Id).ToArray();
				var dbEntities = manager.Query<TEntity>($@"SELECT * FROM {typeof(TEntity).Name} WHERE {typeof(TEntity).Name}Id IN ({string.Join(",", itemIds.Select(i => $"'{i}'"))})").ToDictionary(e => e.Id);

				manager.RunInTransaction(() =>
				{
					foreach (var item in _items)
					{
						// Row exists and item is Deleted: delete it. Row exists: update it as
						// Synced. No row and item is Deleted: skip it. No row: insert it as
						// Synced.
						var dbEntity = dbEntities.ContainsKey(item.Id) ? dbEntities[item.Id] : null;
						if (dbEntity != null && item.SyncStatus == eSyncStatus.Deleted)
						{
							this.DeleteEntityFromDatabase(_context, manager, item);
						}
						else if (dbEntity != null)
						{
							item.SyncStatus = eSyncStatus.Synced;
							// A failed row is logged and rethrown, so the batch rolls back and is
							// not acknowledged to the server.
							try { manager.Update(item); }
							catch (Exception e) { Factory.Singleton.LogManager.AddError(e); throw; }
							this.OnDbUpdated(_context, item);
						}
						else
						{
							if (item.SyncStatus == eSyncStatus.Deleted)
								continue;

							item.SyncStatus = eSyncStatus.Synced;
							try { manager.Insert(item); }
							catch (Exception e) { Factory.Singleton.LogManager.AddError(e); throw; }
							this.OnDbAdded(_context, item);
						}
					}
				});
			});
		}

		protected virtual void DeleteEntityFromDatabase(TContext _context, DatabaseManager _manager, TEntity entity)
		{
			_manager.Delete(entity);
			this.OnDbDeleted(_context, entity);
		}

		protected virtual void OnDbAdded(TContext _context, TEntity _entity)
		{
		}

		protected virtual void OnDbUpdated(TContext _context, TEntity _entity)
		{
		}

		protected virtual void OnDbDeleted(TContext _context, TEntity _entity)
		{
		}

		/// <summary>
		/// Results are de-duplicated by Id. Status None is changed to Sending only in memory;
		/// nothing is written back here.
		/// </summary>
		public virtual List<TEntity> GetItemsToPush(TContext _context)
		{
			var manager = Factory.Singleton.DatabaseManager;
			string query = this.PushQueryBuilder.BuildQuery(_context, out var parameters);
			try
			{
				var items = manager.Query<TEntity>(query, parameters).Distinct(t => t.Id).ToList();
				if (items.Count > 0)
				{
					foreach (var item in items)
					{
						if (item.SyncStatus == eSyncStatus.None)
							item.SyncStatus = eSyncStatus.Sending;
					}
				}
				return items;
			}
			catch (Exception e)
			{
				// The query text and its parameters are added to the rethrown exception.
				throw new Exception($"La requête suivante a échoué : {query}\nArguments :\n{parameters.ToString("\n")}", e);
			}
		}

		/// <summary>
		/// The page count comes from NetworkHelper.GetNumberOfRequests. For example, 250 items with
		/// a count of 3 send 100, 100 and 50.
		/// </summary>
		protected virtual async Task Push(TContext _context)
		{
			const int PAGE_SIZE = 100;
			var items = this.GetItemsToPush(_context);
			int page = NetworkHelper.GetNumberOfRequests(items, PAGE_SIZE);
			for (int i = 0; i < page; i++)
				await PushEntities(_context, items.Skip(i * PAGE_SIZE).Take(PAGE_SIZE));
		}


		/// <summary>
		/// Local rows change only after the server call completes, so a failed push leaves them
		/// untouched. Unlike SaveEntities, a failed update is logged and the loop continues.
		/// </summary>
		protected virtual async Task PushEntities(TContext _context, IEnumerable<TEntity> _items)
		{
			await PushToServer(_context, _items);

			var manager = Factory.Singleton.DatabaseManager;

			manager.RunInTransaction(() =>
			{
				foreach (var item in _items)
				{
					if (item.SyncStatus == eSyncStatus.Deleted)
						this.DeleteEntityFromDatabase(_context, manager, item);
					else
					{
						item.SyncStatus = eSyncStatus.Synced;
						try
						{ manager.Update(item); }
						catch (Exception e)
						{ Factory.Singleton.LogManager.AddError(e); }
					}
				}
			});
		}

		/// <summary>
		/// The server's result is awaited but not inspected.
		/// </summary>
		protected virtual async Task PushToServer(TContext _context, IEnumerable<TEntity> _items)
		{
			await Factory.Singleton.RemoteManager.AlbuSoins.GetResult(this.PushUrl, new
			{
				Context = _context,
				Items = _items,
			});
		}

	}
}
