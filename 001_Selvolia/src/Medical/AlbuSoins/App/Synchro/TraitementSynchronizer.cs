/*
 * Synchronizes Traitement records through paged patient pulls. Pushes are filtered on the entity's
 * own PatientId column. Deleting a treatment marks it with the Deleted status and updates it in
 * place instead of removing the row.
 */
using System;
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Selvolia.Mobile.Common.Core;
using Traitement = Selvolia.Medical.AlbuSoinsV2.Synchro.Traitement;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class TraitementSynchronizer : TsPatientDataSynchronizer<Traitement>
    {
        protected override PushQueryBuilder<TimelineSyncContext, Traitement> PushQueryBuilder =>
            new WithPatientIdPushQueryBuilder<TimelineSyncContext, Traitement>();

        protected override void DeleteEntityFromDatabase(TimelineSyncContext _context, DatabaseManager _manager, Traitement entity)
        {
            // The row is kept with the Deleted status, which the push query matches, so the
            // deletion can still be pushed later.
            entity.SyncStatus = eSyncStatus.Deleted;

            try
            {
                _manager.Update(entity);
            }
            catch(Exception e)
            {
                // A failed update is logged and rethrown, so the batch rolls back and is not
                // acknowledged to the server.
                Factory.Singleton.LogManager.AddError(e);
                throw;
            }
        }
    }
}
