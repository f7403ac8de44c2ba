namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// type d'edition des ecritures comptables (grand livre)
	/// </summary>
	public enum eEditionAccountancyWritingType
	{
		/// <summary>
		/// Produit  / Charges
		/// </summary>
		RevenueOrExpense = 0,

		/// <summary>
		/// Patrimonial
		/// </summary>
		Patrimonial,

		/// <summary>
		/// Les deux
		/// </summary>
		All,
	}
}
