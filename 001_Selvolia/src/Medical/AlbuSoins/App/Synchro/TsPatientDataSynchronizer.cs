/*
 * Synchronizes paged patient entities whose acknowledgement for each pulled item carries both its
 * Id and its TS value.
 */
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class TsPatientDataSynchronizer<TEntity> : PatientDataSynchronizer<TEntity, TSDischarge>
        where TEntity : class, IEntitySync, ITSDischarge, new()
    {
        protected sealed override TSDischarge[] GetDischargeItems(PagedPullInfo<TEntity> _data)
        {
            return _data.Items.Select(e => new TSDischarge(){Id = e.Id, TS = e.TS}).ToArray();
        }
    }
}
