/*
 * Shared base for patient timeline synchronizers whose pulls arrive as pages. The page's HasData
 * and RemainingAfter decide whether it is empty and whether more follows. Only the page's Items
 * are saved.
 */
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class PatientDataSynchronizer<TEntity, TDischarge> : Synchronizer<TimelineSyncContext, TEntity, PagedPullInfo<TEntity>, TDischarge>
    where TEntity : class, IEntitySync, new() where TDischarge : Discharge
    {
        protected sealed override bool IsPullDataEmpty(PagedPullInfo<TEntity> _data)
        {
            return !_data.HasData;
        }

        protected sealed override bool IsPullDataRemaining(PagedPullInfo<TEntity> _data)
        {
            // A page with RemainingAfter of 3 reports more to pull, and a page with 0 ends the
            // paging.
            return _data.RemainingAfter > 0;
        }

        protected async override Task SaveToSynchronize(TimelineSyncContext _context, PagedPullInfo<TEntity> _data)
        {
            await this.SaveEntities(_context, _data.Items);
        }
    }
}
