/*
 * Builds push queries for Media. Given a list of ids, it selects those rows by MediaId directly,
 * with no join and no patient filter. Without ids, it joins Evenement on e.MediaId and filters by
 * patient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App.Synchro
{
    internal class MediaPushQueryBuilder : JoinWithPatientIdPushQueryBuilder<TimelineSyncContext, Media>
    {
        private IEnumerable<Guid> ids;

        public MediaPushQueryBuilder(IEnumerable<Guid> _ids) : base(nameof(Media.MediaId))
        {
            ids = _ids;
        }

        /// <summary>
        /// Turning off the join when ids are given keeps the query free of the alias e.
        /// </summary>
        protected override bool NeedEventTableJoin { get { return ids == null; } }

        protected override IEnumerable<string> GetAllPushWhereAndClauses(TimelineSyncContext _context, IEnumerable<string> _clauses, Queue<object> _args)
        {
            if(ids == null)
                return base.GetAllPushWhereAndClauses(_context, _clauses, _args);
            else
                return _clauses.Concat(new[]{$"t.{nameof(Media.MediaId)} IN ({ids.ToString(",", "'{0}'")})"});
        }
    }
}
