/*
 * Enumerates AMC support content types as contiguous short values 0–23, none with descriptions.
 * None is the default 0, separate from NoAmc, which is 1.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	public enum eAmcSupportContentType : short
    {
        None = 0,
        NoAmc = 1,
        AmcPresent = 2,
        CmuOperatedByAmo = 3,
        CmuOperatedByAmcInSingleManagement = 4,
        CmuOperatedByAmcInSeparateManagement = 5,
        CmuOperatedByAmcInSeparateManagementIfAttestation = 6,
        CmuOutgoing = 7,
        /// <summary>
        /// Some names here also appear in eCmuOrAmeType and eBeneficiaryAmoService with different
        /// numbers, so values must be mapped by name, not cast.
        /// </summary>
        AcsSocial = 8,
        AmeB = 9,
        AmeC = 10,
        AcsTpiA = 11,
        AcsTpiB = 12,
        AcsTpiC = 13,
        Full = 14,
        Cmu = 15,
        Cmuc = 16,
        CmucNvlt = 17,
        DoctorsSupport = 18,
        DentistsSupport = 19,
        IndividualHospitalizationSupport = 20,
        IndividualHospitalizationCmu = 21,
        IndividualHospitalizationCmuc = 22,
        IndividualHospitalizationCpami = 23
	}
}
