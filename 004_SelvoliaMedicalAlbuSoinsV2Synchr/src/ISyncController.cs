using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface de gestion des actions de synchro
    /// </summary>
    /// <typeparam name="TSyncContext"></typeparam>
    /// <typeparam name="TEntity"></typeparam>
    public interface ISyncController<TSyncContext, TEntity, TDischarge> : IPushOnlyController<TSyncContext, TEntity>
    {
        /// <summary>
        /// Récupère un patient avec toutes leur datas
        /// </summary>
        /// <param name="_context"></param>
        /// <returns></returns>
        Task<ActionResult> GetPullDatas(TSyncContext _context);

        /// <summary>
        /// Synchro du décharge
        /// </summary>
        /// <param name="_context"></param>
        /// <param name="_discharges"></param>
        /// <returns></returns>
        Task<ActionResult> Discharge(TSyncContext _context, IEnumerable<TDischarge> _discharges);
    }
}
