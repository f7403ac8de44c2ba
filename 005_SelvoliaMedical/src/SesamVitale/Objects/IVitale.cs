/*
 * Describes the root of card data as a generic interface. It ties one concrete type to each nested
 * role: beneficiary, work accident, family service, mutual, coverage, rights and RUF. It also
 * takes the code interfaces and the data-source tag.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	/// <summary>
	/// The constraints require TBeneficiary to be built over the same TMutual, TCoverage,
	/// TAmoRights, TMutualRight and TBeneficiaryRuf named here, so nested types stay consistent
	/// across the tree. TMutual must also be a reference type.
	/// </summary>
	public interface IVitale<
        TBeneficiary, 
        TWorkAccident, 
        TFamilyAmoService,
        TMutual,
        TCoverage,
        TAmoRights,
        TMutualRight,
        TBeneficiaryRuf
        > :
        IAmo,
        IRegimeCode,
        ICaisseCode,
        ICentreCode,
        IVitaleDataSource
        where TBeneficiary : IVitaleBeneficiary<TMutual, TCoverage, TAmoRights, TMutualRight, TBeneficiaryRuf>
        where TWorkAccident : IVitaleWorkAccident
        where TFamilyAmoService : IVitaleFamilyAmoService
        where TMutual : class, IVitaleMutual<TMutualRight>
        where TCoverage : IVitaleCoverage
        where TAmoRights : IVitaleAmoRight
        where TMutualRight : IVitaleMutualRight
        where TBeneficiaryRuf : IVitaleBeneficiaryRuf
	{
        #region *** Data Properties ***
        // *** Data Properties ***
        short SocialSecurityNumberKey { get; set; }
        /// <summary>
        /// The number is a string and its key is a separate short, and nothing in the interface
        /// links the two.
        /// </summary>
        string SocialSecurityNumber { get; set; }
        string ManagementCode { get; set; }
        string ADRiRightsSupportCode { get; set; }
        // *** Source Vitale ***
        TWorkAccident VitaleWorkAccident { get; set; }

        // *** Other Datas ***
        TBeneficiary VitaleBeneficiary { get; set; }
        /// <summary>
        /// Each nested object also implements IVitaleDataSource, so it records its own source,
        /// separately from the root's.
        /// </summary>
        TFamilyAmoService VitaleFamilyAmoService { get; set; }

        #endregion
    }
}
