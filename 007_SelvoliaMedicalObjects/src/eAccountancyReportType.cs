namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAccountancyReportType
	/// </summary>
	public enum eAccountancyReportType
	{
		/// <summary>
		/// eRpRevenue
		/// </summary>
		Revenue = 0,
		/// <summary>
		/// eRpExpense
		/// </summary>
		Expense,
		/// <summary>
		/// VousDiary
		/// </summary>
		VariousOperationDiary,
		/// <summary>
		/// TreasuryDiary
		/// </summary>
		TreasuryDiary,
		/// <summary>
		/// Grand Livre
		/// </summary>
		Ledger,
		/// <summary>
		/// eRpBalance
		/// </summary>
		Balance,
	}
}
