namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAccountancyTaxReturnReportType
	/// </summary>
	public enum eAccountancyTaxReturnReportType : byte
	{
		/// <summary>
		/// Aucun
		/// </summary>
		None = 0,
		/// <summary>
		/// Bilan
		/// </summary>
		Report2035,
		/// <summary>
		/// Bilan
		/// </summary>
		Report2036,
	}
}
