namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Type d'écriture pour la comptabilité (+1 pour reliquat débiteur MAJ Utilitaire d'import OD MAUI depuis le V12.0)
	/// </summary>
	public enum eAccountancyWritingType : byte
	{
		/// <summary>
		/// Non défini
		/// </summary>
		Undefined = 0,

		#region Flux prime

		/// <summary>
		/// Recette comptant
		/// </summary>
		Inflow = 11,
		/// <summary>
		/// Depense
		/// </summary>
		Outflow = 31,
		/// <summary>
		/// Dépot chèque depuis la compta client
		/// </summary>
		CheckDeposit = 51,
		/// <summary>
		/// Dépot cash depuis la compta client
		/// </summary>
		CashDeposit = 52,
		/// <summary>
		/// Virement banque depuis la compta client
		/// </summary>
		BankTransfer = 53,
		/// <summary>
		/// Inflow Dépot carte crédit depuis la compta client
		/// </summary>
		CreditCardInflowDeposit = 54,
		/// <summary>
		/// Outflow Dépot carte crédit depuis la compta client
		/// </summary>
		CreditCardOutflowDeposit = 55,
		/// <summary>
		/// Retrait Cash depuis la compta client
		/// </summary>
		CashWithdrawal = 56,
		/// <summary>
		/// OD Manuelle
		/// </summary>
		VariousOperation = 71,

		#endregion

		#region Flux Exercices

		/// <summary>
		/// Bilan d'ouverture (il reste à ce jour dans la base de PRIME).
		/// </summary>
		OpeningBalanceSheet = 101,

		/// <summary>
		/// Reliquat débiteur
		/// </summary>
		OpeningCashInflowBalance = 111,

		/// <summary>
		/// Reliquat créditeur
		/// </summary>
		OpeningCashOutflowBalance = 112,
		/// <summary>
		/// Reliquat débiteur
		/// </summary>
		OpeningBankInflowBalance = 121,

		/// <summary>
		/// Reliquat créditeur
		/// </summary>
		OpeningBankOutflowBalance = 122,
		/// <summary>
		/// Mouvement débiteur
		/// </summary>
		OpeningBankInflow = 123,

		/// <summary>
		/// Mouvement créditeur
		/// </summary>
		OpeningBankOutflow = 124,

		/// <summary>
		/// Mouvement créditeur
		/// </summary>
		OpeningCheckInflow = 131,

		/// <summary>
		///  Bilan de l'exercice précédent
		/// </summary>
		PreviousYearBalanceSheet = 201,

		/// <summary>
		/// Reliquat débiteur
		/// </summary>
		PreviousYearCashInflowBalance = 211,

		/// <summary>
		/// Reliquat créditeur
		/// </summary>
		PreviousYearCashOutflowBalance = 212,
		/// <summary>
		/// Reliquat débiteur
		/// </summary>
		PreviousYearBankInflowBalance = 221,

		/// <summary>
		/// Reliquat créditeur
		/// </summary>
		PreviousYearBankOutflowBalance = 222,
		/// <summary>
		/// Mouvement débiteur
		/// </summary>
		PreviousYearBankInflow = 223,

		/// <summary>
		/// Mouvement créditeur
		/// </summary>
		PreviousYearBankOutflow = 224,

		/// <summary>
		/// Mouvement débiteur
		/// </summary>
		PreviousYearCheckInflow = 231,
		/// <summary>
		/// Mouvement débiteur
		/// </summary>
		PreviousYearCreditCardInflow = 241,
		/// <summary>
		/// Mouvement créditeur
		/// </summary>
		PreviousYearCreditCardOutflow = 251

		#endregion

	}
}
