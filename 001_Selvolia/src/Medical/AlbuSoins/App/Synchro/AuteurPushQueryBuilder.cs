/*
 * Builds the push query for Auteur rows: the inherited sync-status clause, plus an AuteurId filter
 * bound to the context's AuthorId, with no Evenement join.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Synchro;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class AuteurPushQueryBuilder : WithoutEventJoinPushQueryBuilder<PatientsSyncContext, Auteur>
    {
        protected override IEnumerable<string> GetPushWhereAndClauses(PatientsSyncContext _context, Queue<object> _args)
        {
            IEnumerable<string> clauses = base.GetPushWhereAndClauses(_context, _args);
            
            // The argument is queued after the base arguments and its clause is appended last, so
            // both keep the same position and match their ? placeholder.
            _args.Enqueue(_context.AuthorId);
            return clauses.Concat(new[]{$"{nameof(Auteur.AuteurId)}=?"});
        }
    }
}
