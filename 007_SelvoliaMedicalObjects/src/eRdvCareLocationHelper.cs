using System.Linq;

namespace Selvolia.Medical.Objects
{
    public static class eRdvCareLocationHelper
    {
        /// <summary>
        /// One place for an appointment that covers several treatments: a billed home visit (with
        /// or without travel allowances) wins over the practice, which wins over an unbilled home
        /// visit; None when no treatment tells.
        /// </summary>
        public static eRdvCareLocationType DetermineFromCareLocations(eCareLocationType[] _careLocations)
        {
            if (_careLocations.Any(l => l == eCareLocationType.Domicile || l == eCareLocationType.IFsansIK || l == eCareLocationType.IKsansIF))
                return eRdvCareLocationType.Domicile;
            if (_careLocations.Contains(eCareLocationType.Cabinet))
                return eRdvCareLocationType.Cabinet;
            if (_careLocations.Contains(eCareLocationType.Gratuit))
                return eRdvCareLocationType.Gratuit;
            return eRdvCareLocationType.None;
        }
    }
}
