/*
 * Describes a mutual with string fields, an ADRi code and a get-only rights collection. The rights
 * type is constrained to IVitaleMutualRight.
 */
using System.Collections.Generic;

namespace Selvolia.Medical.SesamVitale.Objects
{
    public interface IVitaleMutual<TMutualRights> :
        IVitaleDataSource
        where TMutualRights : IVitaleMutualRight
    {
        string Mutnum { get; set; }
        string StsSwitchCode { get; set; }
        string ProcessingIndicator { get; set; }
        string AssociatedServicesContract { get; set; }
        string AssociatedServicesType { get; set; }
        string EffectiveGuaranties { get; set; }

        string ADRiRightsSupportCode { get; set; }

        // *** Current rights ***
        ICollection<TMutualRights> VitaleMutualRights { get; }
    }
}
