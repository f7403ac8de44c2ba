namespace Selvolia.Medical.SesamVitale.Objects
{
    /// <summary>
    /// Marks what carries a beneficiary's compulsory insurance (AMO) affiliation.
    /// </summary>
    public interface IAmo
    {
    }
}
