/*
 * These extension methods on eAccountancyReportType decide, for each report kind, which accounting
 * entry types it covers and which account filters and data it needs. Entry-type selection uses the
 * groupings from eAccountancyWritingMainTypeHelper. Each method throws InvalidEnumException for
 * report types it does not list.
 */
using System;
using System.Linq;
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.Objects
{
    public static class eAccountancyReportTypeHelper
    {
        /// <summary>
        /// Ledger and Balance are not listed, so they fall to the default branch and throw.
        /// </summary>
        public static eAccountancyWritingType[] GetAccountancyWritingTypeForReport(this eAccountancyReportType _type)
        {
            switch(_type)
            {
                case eAccountancyReportType.Expense:
                    return eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.Expense);
                case eAccountancyReportType.Revenue:
                    return eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.Revenue);
                // The treasury diary takes every declared eAccountancyWritingType except those in
                // the VariousOperation group. That means revenue, expense and financial-movement
                // entries, plus any enum value that belongs to none of the groups.
                case eAccountancyReportType.TreasuryDiary:
                    // Toutes les écritures sauf les OD
                    return ((eAccountancyWritingType[])Enum.GetValues(typeof(eAccountancyWritingType))).Where(t => eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.VariousOperation).Contains(t) == false).ToArray();
                case eAccountancyReportType.VariousOperationDiary:
                    return eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.VariousOperation);
                default:
                    throw new InvalidEnumException<eAccountancyReportType>(_type);
            }
        }

        /// <summary>
        /// Dit si un filtre sur les compte peux être appliqué sur un rapport ou des "écritures" de _type 
        /// </summary>
        /// <returns></returns>
        public static bool IsAccountFilterable(this eAccountancyReportType _type)
        {
            switch (_type)
            {
                case eAccountancyReportType.Revenue:
                case eAccountancyReportType.Expense:
                case eAccountancyReportType.TreasuryDiary:
                case eAccountancyReportType.Ledger:
                case eAccountancyReportType.Balance:
                    return true;
                case eAccountancyReportType.VariousOperationDiary:
                    return false;
                default:
                    throw new InvalidEnumException<eAccountancyReportType>(_type);
            }
        }

        /// <summary>
        /// Dit si un filtres sur les compte peuvent être appliqué sur les ventilations d'un rapport ou des "écritures" de _type 
        /// </summary>
        /// <returns></returns>
        public static bool? CanFilterByAccountOnBreakdown(this eAccountancyReportType _type)
        {
            switch (_type)
            {
                case eAccountancyReportType.Revenue:
                case eAccountancyReportType.Expense:
                case eAccountancyReportType.Balance:
                    return true;
                case eAccountancyReportType.TreasuryDiary:
                    return false;
                case eAccountancyReportType.Ledger:
                    return null;
                case eAccountancyReportType.VariousOperationDiary:
                    throw new Exception("On ne doit pas pouvoir filtrer les OD par comptes");
                default:
                    throw new InvalidEnumException<eAccountancyReportType>(_type);
            }

        }

        /// <summary>
        /// Dit si l'état a besoin du numéro de compte de la première ecriture
        /// </summary>
        /// <returns></returns>
        public static bool NeedFirstLineAccountNumber(this eAccountancyReportType _type)
        {
            switch (_type)
            {
                case eAccountancyReportType.Revenue:
                case eAccountancyReportType.Expense:
                case eAccountancyReportType.TreasuryDiary:
                case eAccountancyReportType.VariousOperationDiary:
                    return false;
                case eAccountancyReportType.Balance:
                case eAccountancyReportType.Ledger:
                    return true;
                default:
                    throw new InvalidEnumException<eAccountancyReportType>(_type);
            }
        }

        
    }
}
