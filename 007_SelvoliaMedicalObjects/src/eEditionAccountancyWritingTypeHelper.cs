/*
 * This builds the French display label for an edition entry-type filter, choosing "Recettes" or
 * "Dépenses" from the revenue flag.
 */
namespace Selvolia.Medical.Objects
{
    public static class eEditionAccountancyWritingTypeHelper
    {
        public static string ToText(eEditionAccountancyWritingType _type, bool _isRevenue)
        {
            string isRevenue = _isRevenue ? "Recettes" : "Dépenses";

            switch (_type)
            {
                // For example, All with _isRevenue true gives "Recettes et patrimoniaux".
                // Patrimonial ignores the flag.
                case eEditionAccountancyWritingType.All:
                    return string.Format("{0} et patrimoniaux" , isRevenue);
                case eEditionAccountancyWritingType.Patrimonial:
                    return "Patrimoniaux";
                case eEditionAccountancyWritingType.RevenueOrExpense:
                    return isRevenue;
                default: throw new InvalidEnumException<eEditionAccountancyWritingType>(_type);
            }
        }
    }
}
