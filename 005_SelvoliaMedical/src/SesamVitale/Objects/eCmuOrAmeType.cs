/*
 * Enumerates CMU or AME types as short values 0–13. Unknown, not None, is 0, so an unset value
 * reads as Unknown.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	public enum eCmuOrAmeType : short
    {
        Unknown = 0,
        None = 1,
        CmuOutgoing = 2,
        CmuC = 3,
        AmeB = 4,
        AmeC = 5,
        AcsTpiA = 6,
        AcsTpiB = 7,
        AcsTpiC = 8,
        Cmu = 9,
        CmucNvlt = 10,
        HospitalizedCmu = 11,
        HospitalizedCmuc = 12,
        HospitalizedAme = 13
	}
}
