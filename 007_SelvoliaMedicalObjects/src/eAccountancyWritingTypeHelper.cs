/*
 * Each detailed accounting entry type is mapped back to its main type. This is the inverse of
 * eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes. An entry type not listed in any
 * case throws InvalidEnumException, so a new enum member must be added both here and there.
 */
namespace Selvolia.Medical.Objects
{
    public static class eAccountancyWritingTypeHelper
    {
		/// <summary>
		/// Retourne le type principal des ecritures comptables associés à ce type d'écriture comptable
		/// </summary>
		/// <returns></returns>
		public static eAccountancyWritingMainType GetMainType(eAccountancyWritingType _type )
		{
			switch (_type)
			{
				case eAccountancyWritingType.Inflow:
				case eAccountancyWritingType.OpeningCashInflowBalance:
				case eAccountancyWritingType.OpeningBankInflowBalance:
				case eAccountancyWritingType.OpeningBankInflow:
				case eAccountancyWritingType.OpeningCheckInflow:
				case eAccountancyWritingType.PreviousYearCashInflowBalance:
				case eAccountancyWritingType.PreviousYearBankInflowBalance:
				case eAccountancyWritingType.PreviousYearBankInflow:
				case eAccountancyWritingType.PreviousYearCheckInflow:
				case eAccountancyWritingType.PreviousYearCreditCardInflow:
					return eAccountancyWritingMainType.Revenue;
				case eAccountancyWritingType.Outflow:
				case eAccountancyWritingType.OpeningCashOutflowBalance:
				case eAccountancyWritingType.OpeningBankOutflowBalance:
				case eAccountancyWritingType.OpeningBankOutflow:
				case eAccountancyWritingType.PreviousYearCashOutflowBalance:
				case eAccountancyWritingType.PreviousYearBankOutflowBalance:
				case eAccountancyWritingType.PreviousYearBankOutflow:
				case eAccountancyWritingType.PreviousYearCreditCardOutflow:
					return eAccountancyWritingMainType.Expense;
				// Deposits, withdrawals, transfers and card settlements are grouped as financial
				// movements, not as revenue or expense.
				case eAccountancyWritingType.CheckDeposit:
				case eAccountancyWritingType.CashDeposit:
				case eAccountancyWritingType.BankTransfer:
				case eAccountancyWritingType.CreditCardInflowDeposit:
				case eAccountancyWritingType.CreditCardOutflowDeposit:
				case eAccountancyWritingType.CashWithdrawal:
					return eAccountancyWritingMainType.FinancialMovement;
				case eAccountancyWritingType.VariousOperation:
				case eAccountancyWritingType.OpeningBalanceSheet:
				case eAccountancyWritingType.PreviousYearBalanceSheet:
					return eAccountancyWritingMainType.VariousOperation;
				default:
					throw new InvalidEnumException<eAccountancyWritingType>(_type);
			}
		}
    }
}
