/*
 * Specializes the standard treatment-info getter for zone info: each treatment care becomes a
 * record pairing its treatment id with that treatment's zone id, and the filter keeps only records
 * whose zone id is set.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Selvolia.Data.Entity;

using Objs=Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
    public abstract class StandardRdvTreatmentZoneInfoGetter<TRdv> : StandardRdvTreatmentInfoGetter<TRdv, RdvTreatmentZoneInfo, Guid?> where TRdv : Objs.IPlanningMatchableRdv
    {
        public StandardRdvTreatmentZoneInfoGetter(Int32 _selectBySplitCount) : base(_selectBySplitCount)
        {
        }

        internal override IQueryable<RdvTreatmentZoneInfo> LoadTreatmentInfoFromTreatmentCares(Objs.TreatmentCare[] _tcs)
        {
            // The projection runs in memory; tc.Treatment must be non-null for every care, and
            // AsQueryable only wraps the result to match the base signature.
            return _tcs.Select(tc => new RdvTreatmentZoneInfo()
            {
                SourceId = tc.TreatmentId,
                TreatmentZoneId = tc.Treatment.ZoneId,
            }).AsQueryable();
        }

        internal override Expression<Func<RdvTreatmentZoneInfo, Boolean>> FilterInfoQuery()
        {
            return info => info.TreatmentZoneId.HasValue;
        }
    }
}
