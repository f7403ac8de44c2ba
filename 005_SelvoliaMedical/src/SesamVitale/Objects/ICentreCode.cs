/*
 * Declares a settable string CentreCode so code can read or assign it on any implementor.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	public interface ICentreCode
	{
		string CentreCode { get; set; }
	}
}
