/*
 * Declares a settable string CaisseCode so code can read or assign it on any implementor.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	public interface ICaisseCode
    {
        string CaisseCode { get; set; }
    }
}
