/*
 * Builds push queries that join Evenement through its EvenementDetailId column. When the context
 * has a patient, it adds an e.PatientId filter. BuildQuery emits the join only in that same case,
 * so the alias e is referenced only when it exists.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class EventDetailJoinPushQueryBuilder<TContext, TEntity> : WithEventJoinPushQueryBuilder<TContext, TEntity>
        where TContext : WithPatientSyncContext
    {
        protected override string EvenementForeignKey => "EvenementDetailId";

        protected override IEnumerable<string> GetPushWhereAndClauses(TContext _context, Queue<object> _args)
        {
            IEnumerable<string> s = base.GetPushWhereAndClauses(_context, _args);
            if(_context.PatientId != null)
            {
                _args.Enqueue(_context.PatientId.Value);
                s = s.Concat(new[]{"e.PatientId=?"});
            }
            return s;
        }
    }
}
