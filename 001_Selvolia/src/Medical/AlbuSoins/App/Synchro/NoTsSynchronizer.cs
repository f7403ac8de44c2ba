/*
 * Synchronizes entities whose pull result is a plain sequence rather than a page. The sequence
 * counts as empty only when it has no items, and the class never reports more data remaining. All
 * of it is saved at once. Pushes join Evenement through EvenementDetailId and filter by the joined
 * event's patient.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class NoTsSynchronizer<TEntity> : Synchronizer<WithPatientSyncContext, TEntity, IEnumerable<TEntity>, Discharge>
        where TEntity : class, IEntitySync, new()
    {
        protected sealed override Discharge[] GetDischargeItems(IEnumerable<TEntity> _data)
        {
            return _data.Select(d => new Discharge(){Id = d.Id}).ToArray();
        }

        protected sealed override bool IsPullDataEmpty(IEnumerable<TEntity> _data)
        {
            return _data.Count() == 0;
        }

        protected sealed override bool IsPullDataRemaining(IEnumerable<TEntity> _data)
        {
            // The sequence is one complete result, so no further pull is ever signalled.
            return false;
        }

        protected sealed async override Task SaveToSynchronize(WithPatientSyncContext _context, IEnumerable<TEntity> _data)
        {
            await this.SaveEntities(_context, _data);
        }

        protected override PushQueryBuilder<WithPatientSyncContext, TEntity> PushQueryBuilder =>
            new EventDetailJoinPushQueryBuilder<WithPatientSyncContext, TEntity>();
    }
}
