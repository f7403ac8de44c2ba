/*
 * Tags where data came from. The byte values are Unknown 0, VitaleCard 1 and ADRiQuery 2.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
    public enum eVitaleDataSource : byte
	{
        Unknown = 0,
	    VitaleCard,
        ADRiQuery
	}
	
	public interface IVitaleDataSource
    {
        eVitaleDataSource VitaleDataSource { get; set; }
    }
}
