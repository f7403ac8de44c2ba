/*
 * Push query builder that filters directly on the entity's own PatientId column when the context
 * has a patient. The type constraint guarantees that the column exists, and no Evenement join is
 * needed.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class WithPatientIdPushQueryBuilder<TContext, TEntity> : WithoutEventJoinPushQueryBuilder<TContext, TEntity>
        where TContext : WithPatientSyncContext where TEntity : IWithPatientId
    {
        protected override IEnumerable<string> GetPushWhereAndClauses(TContext _context, Queue<object> _args)
        {
            IEnumerable<string> s = base.GetPushWhereAndClauses(_context, _args);
            if(_context.PatientId != null)
            {
                _args.Enqueue(_context.PatientId);
                s = s.Concat(new[]{$"t.{nameof(IWithPatientId.PatientId)}=?"});
            }
            return s;
        }
    }
}
