/*
 * Builds care-location info items in memory from treatment cares whose treatments are already
 * loaded. It adds no extra filter on the query.
 */
using System;
using System.Linq;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
    public abstract class StandardRdvTreatmentCareLocationInfoGetter<TRdv> : StandardRdvTreatmentInfoGetter<TRdv, RdvTreatmentCareLocationInfo, eCareLocationType> where TRdv : IPlanningMatchableRdv
    {
        public StandardRdvTreatmentCareLocationInfoGetter(Int32 _selectBySplitCount) : base(_selectBySplitCount) { }

        internal override IQueryable<RdvTreatmentCareLocationInfo> LoadTreatmentInfoFromTreatmentCares(TreatmentCare[] tcs)
        {
            // Each item's SourceId is the treatment id, which matches the treatment ids that Load
            // searches for when it uses joined objects.
            return tcs.Select(tc => new RdvTreatmentCareLocationInfo() { SourceId = tc.TreatmentId, CareLocation = tc.Treatment.CareLocation }).AsQueryable();
        }

        internal override System.Linq.Expressions.Expression<Func<RdvTreatmentCareLocationInfo, Boolean>> FilterInfoQuery()
        {
            return null;
        }
    }
}
