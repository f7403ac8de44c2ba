/*
 * Synchronizes patient timeline entities from paged pulls, where each acknowledgement built from
 * the pulled page carries only the item Id.
 */
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class NoTsPatientDataSynchronizer<TEntity> : PatientDataSynchronizer<TEntity, Discharge> where TEntity : class, IEntitySync, new()
    {
        protected sealed override Discharge[] GetDischargeItems(PagedPullInfo<TEntity> _data)
        {
            return _data.Items.Select(e => new Discharge(){Id = e.Id}).ToArray();
        }
    }
}
