/*
 * Declares a loader that turns an array of TRdv items into an array of TInfo treatment-info
 * records.
 */
using System.Linq.Expressions;
using Selvolia.Data.Entity;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Server
{
    public interface IRdvTreatmentInfoGetter<TRdv, TInfo, TInfoProperty> where TRdv : Selvolia.Medical.Objects.IPlanningMatchableRdv where TInfo : RdvTreatmentInfoItem<TInfoProperty>
    {
        TInfo[] Load(TRdv[] _rdvs);
    }
}
