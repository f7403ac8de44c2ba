using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Interface for push only controllers
    /// </summary>
    /// <typeparam name="TSyncContext"></typeparam>
    /// <typeparam name="TEntity"></typeparam>
    public interface IPushOnlyController<TSyncContext, TEntity>
    {
        /// <summary>
        /// Sends local changes to the server; the context type chooses which sync scope applies.
        /// </summary>
        Task<ActionResult> Push(TSyncContext _context, IEnumerable<TEntity> _discharges);
    }
}
