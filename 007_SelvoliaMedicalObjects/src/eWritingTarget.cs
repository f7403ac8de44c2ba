/*
 * Payer an entry is aimed at, implicitly 0 to 3; Patient is the default.
 */
namespace Selvolia.Medical.Objects
{
    public enum eWritingTarget:short
    {
        Patient,
        Amo,
        Amc,
        HadSsiad
    }
}
