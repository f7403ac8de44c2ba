/*
 * The helper groups accounting entry types into main types. It turns a main type into a lowercase
 * French label, or into the list of detailed entry types it covers. The lists mirror
 * eAccountancyWritingTypeHelper.GetMainType, which maps every listed entry type back to the same
 * main type. A type added or moved in one place must be changed in the other, or the two will
 * disagree.
 */
namespace Selvolia.Medical.Objects
{
    public static class eAccountancyWritingMainTypeHelper
    {
        /// <summary>
        /// Retourne le nom du type principal d'écritures comptables
        /// <note>Ne doit pas être utilisé pour les rapports d'écritures comptables</note>
        /// </summary>
        /// <returns></returns>
        public static string GetName(eAccountancyWritingMainType _mainType)
        {
            switch (_mainType)
            {
                case eAccountancyWritingMainType.Revenue:
                    return "recette";
                case eAccountancyWritingMainType.Expense:
                    return "dépense";
                case eAccountancyWritingMainType.FinancialMovement:
                    return "mouvement financier";
                case eAccountancyWritingMainType.VariousOperation:
                    return "opération diverse";
                default:
                    throw new InvalidEnumException<eAccountancyWritingMainType>(_mainType);
            }
        }

        /// <summary>
        /// Retourne les type d'écritures comptables associé à un type principal
        /// </summary>
        /// <returns></returns>
        public static eAccountancyWritingType[] GetAccountancyWritingTypes(eAccountancyWritingMainType _mainType)
        {
            switch (_mainType)
            {
                case eAccountancyWritingMainType.Revenue:
                    return new[]
                    { 
                        eAccountancyWritingType.Inflow 
                        , eAccountancyWritingType.OpeningCashInflowBalance 
                        , eAccountancyWritingType.OpeningBankInflowBalance 
                        , eAccountancyWritingType.OpeningBankInflow 
                        , eAccountancyWritingType.OpeningCheckInflow 
                        , eAccountancyWritingType.PreviousYearCashInflowBalance 
                        , eAccountancyWritingType.PreviousYearBankInflowBalance 
                        , eAccountancyWritingType.PreviousYearBankInflow 
						, eAccountancyWritingType.PreviousYearCheckInflow
						, eAccountancyWritingType.PreviousYearCreditCardInflow
                    };
                case eAccountancyWritingMainType.Expense:
                    return new[] 
                    { 
                        eAccountancyWritingType.Outflow 
                        , eAccountancyWritingType.OpeningCashOutflowBalance 
                        , eAccountancyWritingType.OpeningBankOutflowBalance 
                        , eAccountancyWritingType.OpeningBankOutflow 
                        , eAccountancyWritingType.PreviousYearCashOutflowBalance 
                        , eAccountancyWritingType.PreviousYearBankOutflowBalance 
						, eAccountancyWritingType.PreviousYearBankOutflow
						, eAccountancyWritingType.PreviousYearCreditCardOutflow
                    };
                case eAccountancyWritingMainType.VariousOperation:
                    return new[] 
                    { 
                        eAccountancyWritingType.VariousOperation 
                        , eAccountancyWritingType.OpeningBalanceSheet 
                        , eAccountancyWritingType.PreviousYearBalanceSheet 
                    };
                case eAccountancyWritingMainType.FinancialMovement:
                    return new[]
                    { 
                        eAccountancyWritingType.CashDeposit 
                        , eAccountancyWritingType.CashWithdrawal 
                        , eAccountancyWritingType.CheckDeposit 
						, eAccountancyWritingType.CreditCardInflowDeposit
						, eAccountancyWritingType.CreditCardOutflowDeposit
                        , eAccountancyWritingType.BankTransfer 
                    };
                default:
                    throw new InvalidEnumException<eAccountancyWritingMainType>(_mainType);
            }
        }
    }
}
