/*
 * Builds push queries that join Evenement on a foreign-key column given to the constructor. When
 * the context has a patient, it filters on the joined event's PatientId. The status clauses are
 * sealed in, and subclasses change only the extra filtering through GetAllPushWhereAndClauses.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class JoinWithPatientIdPushQueryBuilder<TContext, TEntity> : WithEventJoinPushQueryBuilder<TContext, TEntity>
        where TContext : WithPatientSyncContext
    {
        private string evenementForeignKey;

        /// <summary>
        /// The column name goes straight into the JOIN text, so it must name a real column of the
        /// Evenement table.
        /// </summary>
        public JoinWithPatientIdPushQueryBuilder(string _evenementForeignKey)
        {
            this.evenementForeignKey = _evenementForeignKey;
        }

        /// <summary>
        /// Sealed so that the base status clauses and their four arguments are always built first,
        /// ahead of any clauses added by the hook.
        /// </summary>
        protected sealed override IEnumerable<string> GetPushWhereAndClauses(TContext _context, Queue<object> _args)
        {
            IEnumerable<string> s = base.GetPushWhereAndClauses(_context, _args);
            return GetAllPushWhereAndClauses(_context, s, _args);
        }

        /// <summary>
        /// Without a patient, the clauses pass through unchanged. This matches BuildQuery, which
        /// also leaves out the join in that case.
        /// </summary>
        protected virtual IEnumerable<string> GetAllPushWhereAndClauses(TContext _context, IEnumerable<string> _clauses, Queue<object> _args)
        {
            if(_context.PatientId == null)
                return _clauses;
            else
            {
                _args.Enqueue(_context.PatientId);
                return _clauses.Concat(new[]{$"e.{nameof(IWithPatientId.PatientId)}=?"});
            }
        }

        protected override string EvenementForeignKey => this.evenementForeignKey;
    }
}
