/*
 * Declares a settable string RegimeCode so code can read or assign it on any implementor.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
    public interface IRegimeCode
    {
        string RegimeCode { get; set; }
    }
}
