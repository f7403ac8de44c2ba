/*
 * Base for synchronizers that map one local table to one slice of the sync result. On pull,
 * deletions remove rows and run any delete consequences in a transaction, while updates are marked
 * synced and stored in bulk; both are copied into the matching part of the callback result, and
 * AssertDataSaved later re-reads the database to confirm them. For push, LoadPushEntitites fills
 * EntitiesToPush, and entities confirmed by the server are marked synced and dropped from that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class TableSynchronizer<TEntity, TPushEntity>: BaseSynchronizer where TEntity: IEntitySyncV2, new()
    {
        /// <summary>
        /// Subclasses pick the slice of the pull result holding this table, and the matching slice
        /// of the callback result that receives applied ids and items.
        /// </summary>
        protected abstract Result<TEntity> GetSpecificSyncResult(SyncResultV2 _sr);

        protected abstract Result<TEntity> GetResultCorrespondingProperty(PullCallbackResult _pullCallbackResult);

        protected abstract List<TPushEntity> GetPushParameterList(PushData _data);
        protected abstract PushSpecificResult GetPushResultSpecific(PushResult _pushResult);

        /// <summary>
        /// Hook for subclasses to adjust pulled entities before they are saved; does nothing by
        /// default.
        /// </summary>
        protected virtual void OnBeforeSaveEntities(List<TEntity> _entities)
        {}

        /// <summary>
        /// Checks that pulled deletions are gone and pulled items exist; an empty list skips its
        /// check, and the first failed check returns false.
        /// </summary>
        public override bool AssertDataSaved(SyncResultV2 _syncResult)
        {
            Result<TEntity> syncResult = GetSpecificSyncResult(_syncResult);

            if (syncResult.DeletedIds.Count > 0)
            {
                if (!Factory.Singleton.DatabaseManager.AssertNotExisting<TEntity>(syncResult.DeletedIds))
                    return false;
            }

            if (syncResult.Items.Count > 0)
            {
                if (!Factory.Singleton.DatabaseManager.AssertUpdatedExisting<TEntity>(syncResult.Items))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Null until LoadPushEntitites runs, so PushDataCount and ToDeletePushDataCount need that
        /// call first.
        /// </summary>
        protected List<TEntity> EntitiesToPush { get; set; }

        public override int PushDataCount => EntitiesToPush.Count;

        public int ToDeletePushDataCount => EntitiesToPush.Where(e => e.SyncState == eSyncState.Delete).Count();

        public override void LoadPushEntitites()
        {
            EntitiesToPush = Factory.Singleton.DatabaseManager.LoadObjectsToPush<TEntity>().ToList();
        }

        protected virtual void TreatPushedEntity(TEntity _savedEntity)
        {
            RemoveEntity(_savedEntity, EntitiesToPush);
        }

        /// <summary>
        /// Marks the entity synced and saves it before removing it from the pending list, so it is
        /// not pushed again; the removal matches on the entity's equality.
        /// </summary>
        protected void RemoveEntity<T>(T _entity, List<T> _toPushContainer) where T : IEntitySyncV2, new()
        {
            _entity.SyncState = eSyncState.Sync;
            Factory.Singleton.DatabaseManager.Update(_entity);
            _toPushContainer.Remove(_entity);
        }

        public override void TreatDeleteEntities(SyncResultV2 _syncResult, PullCallbackResult _pullCallbackResult)
        {
            List<Guid> deletedIds = GetSpecificSyncResult(_syncResult).DeletedIds;
            DeleteEntities(deletedIds, _pullCallbackResult);
        }

        /// <summary>
        /// Delete consequences run before the rows are removed, in the same transaction; the ids
        /// reach the callback result only after RunInTransaction returns.
        /// </summary>
        private void DeleteEntities(List<Guid> _ids, PullCallbackResult _pullCallbackResult)
        {
            if (_ids.Count > 0)
            {
                Factory.Singleton.DatabaseManager.RunInTransaction(() => {
                    SyncDeleteConsequence[] syncDeleteConsequences = GetSyncDeleteConsequences();

                    if (syncDeleteConsequences != null)
                    {
                        foreach (var syncDeleteConsequence in syncDeleteConsequences)
                        {
                            syncDeleteConsequence.Run(_ids);
                        }
                    }

                    Factory.Singleton.DatabaseManager.DeleteAllObjects<TEntity>(_ids, false);
                });
                
                GetResultCorrespondingProperty(_pullCallbackResult).DeletedIds.AddRange(_ids);
            }
        }

        public override void TreatUpdateEntities(SyncParameters _syncParameter, SyncResultV2 _syncResult, PullCallbackResult _pullCallbackResult)
        {
            List<TEntity> entities = GetSpecificSyncResult(_syncResult).Items;

            OnBeforeSaveEntities(entities);

            SaveEntities(entities, _pullCallbackResult);
        }

        /// <summary>
        /// An empty list returns before opening a transaction. Entities are marked synced before
        /// being stored, and errors are logged and rethrown so they leave RunInTransaction.
        /// </summary>
        private void SaveEntities(List<TEntity> _entities, PullCallbackResult _pullResult)
        {
            if (_entities.Count == 0)
                return;

            Factory.Singleton.DatabaseManager.RunInTransaction(() => {
                try
                {
                    _entities.ForEach(e => e.SyncState = eSyncState.Sync);
                    Factory.Singleton.DatabaseManager.InsertOrReplaceAll(_entities, false);

                    GetResultCorrespondingProperty(_pullResult).Items.AddRange(_entities);
                }
                catch (Exception e)
                {
                    Factory.Singleton.LogManager.AddError(e);
                    throw;
                }
            });
        }
    }
}
