/*
 * Builds the parameterized SELECT that collects local rows of TEntity to push. The table is
 * aliased t and may be joined to Evenement. Subclasses add WHERE clauses and queue their arguments
 * in the same order as their ? placeholders, since the array follows queue order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal abstract class PushQueryBuilder<TContext, TEntity> where TContext : WithPatientSyncContext
    {
        /// <summary>
        /// For example, WithPatientIdPushQueryBuilder for Traitement with a patient yields SELECT
        /// t.* FROM Traitement AS t, then WHERE (four SyncStatus tests) AND t.PatientId=?. Its args
        /// are Added, Updated, Deleted, Unchanged and the patient id.
        /// </summary>
        public string BuildQuery(TContext _context, out object[] _args)
        {
            using(StringWriter writer = new StringWriter())
            {
                writer.WriteLine($"SELECT t.* FROM {typeof(TEntity).Name} AS t");
                // The join is added only when a patient is set, so join-based clauses must also
                // check PatientId.
                if(NeedEventTableJoin)
                {
                    if(_context.PatientId != null)
                        writer.WriteLine(GetEventTableJoin(_context));
                }
                Queue<object> args = new Queue<object>();
                writer.Write("WHERE {0}", GetPushWhereAndClauses(_context, args).ToString(" AND "));
                // Read only after the clauses have been built, so every argument queued by the
                // overrides is included.
                _args = args.ToArray();
                return writer.ToString();
            }
        }

        /// <summary>
        /// Matches rows in any of the four statuses, in the same order as the four queued values.
        /// </summary>
        protected virtual IEnumerable<string> GetPushWhereAndClauses(TContext _context, Queue<object> _args)
        {
            _args.Enqueue(eSyncStatus.Added);
            _args.Enqueue(eSyncStatus.Updated);
            _args.Enqueue(eSyncStatus.Deleted);
            _args.Enqueue(eSyncStatus.Unchanged);
            return new[]{$"(t.{nameof(IEntitySync.SyncStatus)}=? OR t.{nameof(IEntitySync.SyncStatus)}=? OR " +
                         $"t.{nameof(IEntitySync.SyncStatus)}=? OR t.{nameof(IEntitySync.SyncStatus)}=?)"};
        }

        protected abstract string GetEventTableJoin(TContext _context);

        protected abstract bool NeedEventTableJoin { get; }
    }
}
