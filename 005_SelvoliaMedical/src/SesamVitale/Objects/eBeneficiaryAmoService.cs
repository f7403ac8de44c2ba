/*
 * Enumerates beneficiary AMO service codes in two short bands, 0–3 and 10–14. Values 4–9 are not
 * members.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	public enum eBeneficiaryAmoService : short
	{
	    None = 0,
        CmuOperatedByAmo = 1,
        CmuDelegatedByAmoToAmc = 2,
        CmuOperatedByAmc = 3,
        CmuOutgoing = 10,
        AcsSocialAmo = 11,
        AcsTpiA = 12,
        AcsTpiB = 13,
        AcsTpiC = 14
	}
}
