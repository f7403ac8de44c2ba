using System;
using Selvolia.Medical.SesamVitale.Objects;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The reserved mutnums that stand for a public cover (CMU, CMU-C, AME) or a generic paper
    /// support rather than for one insurer.
    /// </summary>
    public static class eMutnumHelper
    {
        public const string HospitalizedCmucMutnum = "11111119";
        public const string HospitalizedCmuMutnum = "22222228";
        public const string HospitalizedAmeMutnum = "33333337";
        public const string CmucNvltMutnum = "99999997";
        public const string CmucMutnum = "75500017";

        /// <summary>
        /// The mutnum as the normed tables hold it: 8 digits, or "" when there is none.
        /// </summary>
        public static string ToStandardMutnum(string _mutnum)
        {
            return AmcHelper.FormatMutnum(_mutnum);
        }

        /// <summary>
        /// The public cover a reserved mutnum stands for; None for an insurer's own mutnum, unless
        /// _throwIfUnknown.
        /// </summary>
        public static eCmuOrAmeType ToCmuOrAmeType(string _mutnum, bool _throwIfUnknown)
        {
            switch (ToStandardMutnum(_mutnum))
            {
                case HospitalizedCmucMutnum: return eCmuOrAmeType.HospitalizedCmuc;
                case HospitalizedCmuMutnum: return eCmuOrAmeType.HospitalizedCmu;
                case HospitalizedAmeMutnum: return eCmuOrAmeType.HospitalizedAme;
                case CmucNvltMutnum: return eCmuOrAmeType.CmucNvlt;
                case CmucMutnum: return eCmuOrAmeType.CmuC;
                default:
                    if (_throwIfUnknown)
                        throw new ArgumentException(String.Format("Le mutnum {0} ne désigne pas une couverture CMU ou AME.", _mutnum), nameof(_mutnum));
                    return eCmuOrAmeType.None;
            }
        }

        /// <summary>
        /// The support content a reserved mutnum stands for; _default for an insurer's own mutnum,
        /// unless _throwIfUnknown.
        /// </summary>
        public static eAmcSupportContentType ToAmcSupportContentType(string _mutnum, eAmcSupportContentType _default, bool _throwIfUnknown)
        {
            switch (ToStandardMutnum(_mutnum))
            {
                case HospitalizedCmucMutnum: return eAmcSupportContentType.IndividualHospitalizationCmuc;
                case HospitalizedCmuMutnum: return eAmcSupportContentType.IndividualHospitalizationCmu;
                case HospitalizedAmeMutnum: return eAmcSupportContentType.IndividualHospitalizationCpami;
                case CmucNvltMutnum: return eAmcSupportContentType.CmucNvlt;
                case CmucMutnum: return eAmcSupportContentType.Cmuc;
                default:
                    if (_throwIfUnknown)
                        throw new ArgumentException(String.Format("Le mutnum {0} ne désigne pas un support réservé.", _mutnum), nameof(_mutnum));
                    return _default;
            }
        }
    }
}
