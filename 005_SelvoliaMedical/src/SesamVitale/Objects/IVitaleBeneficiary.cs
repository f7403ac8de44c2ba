/*
 * Describes one beneficiary: identity, five address lines, NIR certification, AMO service period
 * and RUF data. It also holds nested mutual, coverage, AMO-rights and RUF objects, each typed
 * through the generic parameters.
 */
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.SesamVitale.Objects
{
    public interface IVitaleBeneficiary<
        TMutual,
        TCoverage,
        TAmoRight,
        TMutualRight,
        TBeneficiaryRuf> :
        IVitaleDataSource
        where TMutual : class, IVitaleMutual<TMutualRight>
        where TCoverage : IVitaleCoverage
        where TAmoRight : IVitaleAmoRight
        where TMutualRight : IVitaleMutualRight
        where TBeneficiaryRuf : IVitaleBeneficiaryRuf
    {
        string Address1 { get; set; }
        string Address2 { get; set; }
        string Address3 { get; set; }
        string Address4 { get; set; }
        string Address5 { get; set; }

        /// <summary>
        /// Birthday is a string while CertifiedNirDate is a DateTime?, so the two dates need
        /// different handling.
        /// </summary>
        string Birthday { get; set; }
        short BirthRank { get; set; }
        short BeneficiaryType { get; set; }

        string BeneficiaryAmoRufData { get; set; }

        DateTime? CertifiedNirDate { get; set; }
        short CertifiedNirKey { get; set; }
        string CertifiedNirNumber { get; set; }

        string FirstName { get; set; }
        string LastName { get; set; }
        string UsualLastName { get; set; }

        /// <summary>
        /// The service code uses eBeneficiaryAmoService, whose default 0 is None, with optional
        /// begin and end dates.
        /// </summary>
        eBeneficiaryAmoService BeneficiaryAmoServiceCode { get; set; }
        DateTime? BeneficiaryAmoServiceBegin { get; set; }
        DateTime? BeneficiaryAmoServiceEnd { get; set; }

        string ADRiBeneficiaryAmoRightsSupportCode { get; set; }

        // *** Source Vitale ***
        TMutual VitaleMutual { get; set; }
        /// <summary>
        /// Both collections are get-only, so callers add to or clear the instance the implementor
        /// provides, and cannot replace it.
        /// </summary>
        ICollection<TCoverage> VitaleCoverages { get; }
        ICollection<TAmoRight> VitaleAmoRights { get; }
        /// <summary>
        /// TBeneficiaryRuf has no class constraint, so it may be a struct. VitaleMutual, being a
        /// reference type, can hold null.
        /// </summary>
        TBeneficiaryRuf VitaleBeneficiaryRuf { get; set; }
    }
}
