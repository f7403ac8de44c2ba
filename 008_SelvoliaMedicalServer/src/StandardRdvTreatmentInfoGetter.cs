/*
 * Load gives each appointment in a batch one info value. It chooses a query and a set of search
 * keys according to how much of each appointment's care graph is already loaded. It then queries
 * the info items by SourceId and maps each SourceId back to appointment ids. A left join gives the
 * subclass's default value to appointments that matched nothing. Subclasses supply the queries,
 * the optional filter and the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.Objects;
using System.Linq.Expressions;

namespace Selvolia.Medical.Server
{
    public abstract class StandardRdvTreatmentInfoGetter<TRdv, TInfo, TInfoProperty> : IRdvTreatmentInfoGetter<TRdv, TInfo, TInfoProperty> where TRdv : IPlanningMatchableRdv where TInfo : RdvTreatmentInfoItem<TInfoProperty>, new()
    {
        private readonly Int32 selectBySplitCount;


        internal abstract Expression<Func<TInfo, Boolean>> FilterInfoQuery();

        internal abstract IQueryable<TInfo> LoadTreatmentInfoFromTreatmentCares(TreatmentCare[] tcs);
        protected abstract IQueryable<TInfo> LoadRdvTreatmentInfoFromTreatmentQuery();
        protected abstract IQueryable<TInfo> LoadRdvTreatmentInfoFromTreatmentCareQuery();
        protected abstract IQueryable<TInfo> LoadRdvTreatmentInfoFromRdvTreatmentCareQuery();
        protected abstract TInfoProperty GetDefaultValue(TRdv _rdv);



        public StandardRdvTreatmentInfoGetter(Int32 _selectBySplitCount)
        {
            this.selectBySplitCount = _selectBySplitCount;
        }

        public TInfo[] Load(TRdv[] _rdvs)
        {
            IQueryable<TInfo> rdvTreatmentInfosQuery;
            Guid[] treatmentSearchedIds;
            Dictionary<Guid, Guid[]> sourceIdToRdvIds;
            // Only an array whose runtime type is exactly Rdv[] takes the graph-based branches.
            // Any other array, including an array typed as a subclass of Rdv, goes straight to the
            // per-appointment query.
            if (_rdvs.GetType() == typeof(Rdv[])) 
            {
                var rdvs = _rdvs as Rdv[];
                // Non-patient appointments are removed only from this local list. The fallback
                // branch and the final left join still use the full _rdvs.
                rdvs = rdvs.Where(rdv => rdv.Type == eRdvType.Patient).ToArray();
                // If even one patient appointment has no treatment cares loaded, the whole batch
                // uses the per-appointment query. An empty list passes All.
                if (rdvs.All(rdv => rdv.RdvTreatmentCares.Count > 0))
                {
                    var rdvTreatmentCares = rdvs.SelectMany(rdv => rdv.RdvTreatmentCares).ToArray();
                    if (rdvTreatmentCares.All(rtc => rtc.TreatmentCare != null))
                    {
                        // The keys here are treatment ids, and each treatment maps to every
                        // appointment linked through any of its cares. For example, cares A and B
                        // of treatment T, linked to appointments 1 and 2, give T -> [1, 2].
                        var treatmentCares = rdvTreatmentCares.Select(rtc => rtc.TreatmentCare).Distinct(tc => tc.TreatmentCareId).ToArray();
                        treatmentSearchedIds = treatmentCares.Select(tc => tc.TreatmentId).Distinct().ToArray();
                        sourceIdToRdvIds = treatmentCares
                            .Select(tc => new { TreatmentId = tc.TreatmentId, RdvIds = tc.RdvTreatmentCares.Select(rtc => rtc.RdvId).ToArray() })
                            .GroupBy(info => info.TreatmentId)
                            .Select(g => new { TreatmentId = g.Key, RdvIds = g.SelectMany(info => info.RdvIds).Distinct().ToArray() })
                            .ToDictionary(o => o.TreatmentId, o => o.RdvIds);
                        // Items are built in memory only when every care has its Treatment loaded.
                        // Otherwise a query is used, still keyed by treatment id.
                        if (treatmentCares.All(tc => tc.Treatment != null))
                        {
                            //Fast Method Using Joined Object
                            rdvTreatmentInfosQuery = LoadTreatmentInfoFromTreatmentCares(treatmentCares);
                        }
                        else
                        {
                            rdvTreatmentInfosQuery = LoadRdvTreatmentInfoFromTreatmentQuery();
                        }
                    }
                    else
                    {
                        // Without loaded cares the keys become TreatmentCareId values, so this
                        // query must return items whose SourceId is a care id.
                        treatmentSearchedIds = rdvTreatmentCares.Select(rtc => rtc.TreatmentCareId).Distinct().ToArray();
                        sourceIdToRdvIds = rdvTreatmentCares
                            .Select(rtc => new { TreatmentCareId = rtc.TreatmentCareId, RdvId = rtc.RdvId })
                            .GroupBy(info => info.TreatmentCareId)
                            .Select(g => new { TreatmentCareId = g.Key, RdvIds = g.Select(info => info.RdvId).Distinct().ToArray() })
                            .ToDictionary(o => o.TreatmentCareId, o => o.RdvIds);
                        //Query Method
                        rdvTreatmentInfosQuery = LoadRdvTreatmentInfoFromTreatmentCareQuery();
                    }
                }
                else
                {
                    // In this branch SourceId is the appointment id itself. ToDictionary throws if
                    // the input holds the same appointment id twice.
                    treatmentSearchedIds = _rdvs.Select(rdv => rdv.RdvId).ToArray();
                    sourceIdToRdvIds = _rdvs.ToDictionary(rdv => rdv.RdvId, rdv => new Guid[] { rdv.RdvId });
                    //Query Method From Rdv
                    rdvTreatmentInfosQuery = LoadRdvTreatmentInfoFromRdvTreatmentCareQuery();
                }
            }
            else 
            {
                treatmentSearchedIds = _rdvs.Select(rdv => rdv.RdvId).ToArray();
                sourceIdToRdvIds = _rdvs.ToDictionary(rdv => rdv.RdvId, rdv => new Guid[] { rdv.RdvId });
                //Query Method From Rdv
                rdvTreatmentInfosQuery = LoadRdvTreatmentInfoFromRdvTreatmentCareQuery();
            }



            // A getter without an extra filter returns null.
            var filter = FilterInfoQuery();
            if (filter != null)
                rdvTreatmentInfosQuery = rdvTreatmentInfosQuery.Where(filter);

            // The ids are queried in chunks of selectBySplitCount. Deduplicating on source and
            // value makes a repeated pair count once, but one source can keep several distinct
            // values.
            var rdvTreatmentInfos = treatmentSearchedIds
                .SelectBySplitToArray(selectBySplitCount, rdvTreatmentCareIdsSplited => rdvTreatmentInfosQuery.Where(rdvTreatmentInfo => rdvTreatmentCareIdsSplited.Contains(rdvTreatmentInfo.SourceId)))
                .Distinct(info => new { SourceId = info.SourceId, PropertyGetSet = info.PropertyGetSet })
                .ToArray();

            // A SourceId that is missing from the map throws KeyNotFoundException. An appointment
            // reached with two different values keeps both.
            var formatedRdvTreatmentinfos = rdvTreatmentInfos
                .SelectMany(info => sourceIdToRdvIds[info.SourceId].Select(rdvId =>
                new TInfo()
                {
                    RdvId = rdvId,
                    PropertyGetSet = info.PropertyGetSet
                }))
                 .Distinct(info => new { RdvId = info.RdvId, PropertyGetSet = info.PropertyGetSet })
                .ToArray();

            // The join covers every input appointment, non-patients included. Where the join found
            // no item, tmpResult is null and GetDefaultValue supplies the value.
            var result = IEnumerableGExtensions.LeftJoin(_rdvs, formatedRdvTreatmentinfos, rdv => rdv.RdvId, tmpResult => tmpResult.RdvId, (rdv, tmpResult) => new { rdv, tmpResult })
                .Select(joinResult => new TInfo()
                {
                    RdvId = joinResult.rdv.RdvId,
                    PropertyGetSet = joinResult.tmpResult != null ? joinResult.tmpResult.PropertyGetSet : GetDefaultValue(joinResult.rdv)
                })
                .ToArray();
            return result;
        }
    }
}
