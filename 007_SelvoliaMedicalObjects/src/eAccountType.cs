namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAccountType identifie le type d'un compte
	/// </summary>
	public enum eAccountType
	{
		/// <summary>
		/// compte en cours de modification
		/// </summary>
		Unknown,

		/// <summary>
		/// comptes bancaires
		/// </summary>
		BankTreasury,

		/// <summary>
		/// comptes cash
		/// </summary>
		CashTreasury,

		/// <summary>
		/// comptes chèques
		/// </summary>
		CheckTreasury,

		/// <summary>
		/// Privé revenu
		/// </summary>
		PrivateRevenueTreasury,

		/// <summary>
		/// Privé dépense
		/// </summary>
		PrivateExpenseTreasury,

		/// <summary>
		/// Carte credit
		/// </summary>
		PackageExpenseTreasury,

		/// <summary>
		/// comptes de produits
		/// </summary>
		BreakdownRevenue,

		/// <summary>
		/// comptes de charges
		/// </summary>
		BreakdownExpense,

		/// <summary>
		/// comptes d'exploitant
		/// </summary>
		BreakdownRevenueExpenseOwner,

		/// <summary>
		/// comptes de bilan
		/// </summary>
		BreakdownRevenueExpenseBalanceSheet,

		/// <summary>
		/// comptes patrimoniaux produits
		/// </summary>
		BreakdownRevenueExpensePatrimonial,

		/// <summary>
		/// comptes patrimoniaux charges
		/// </summary>
		BreakdownExpensePatrimonial,

		/// <summary>
		/// comptes de dépréciation
		/// </summary>
		Depreciation,

		/// <summary>
		/// comptes de provisions
		/// </summary>
		Provision,

		/// <summary>
		/// comptes de virements internes
		/// </summary>
		InternalTransfer,

		/// <summary>comptes d'écritures d'odb sur prélèvement du capital</summary>
		OpeningBalanceSheetCapital,

		/// <summary>comptes d'écritures d'odb sur bénéfice affecté à un compte</summary>
		OpeningBalanceSheetProfit,

		/// <summary>comptes d'écritures d'odb sur déficit affecté à un compte</summary>
		OpeningBalanceSheetDeficit,

		///<summary>Compte d'éléments de charges exceptionnels</summary>
		ExceptionalExpense,
	}
}
