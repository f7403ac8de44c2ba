namespace Selvolia.Medical.SesamVitale.Objects
{
	/// <summary>
	/// Raw data carried as an unparsed string.
	/// </summary>
	public interface IVitaleBeneficiaryRuf : IVitaleDataSource
    {
        string BeneficiaryRufData { get; set; }
    }
}
