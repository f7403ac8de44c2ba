/*
 * Maps a nine-character invoicing number to a category by reading its third character as a digit.
 * The two parsers differ in strictness: GetFromInvoicingNumber returns null when the length or
 * digit check fails, while GetCategoryCode returns None. IsHealthCenter builds on GetCategoryCode
 * and is true only for digit 0.
 */
using System;

namespace Selvolia.Medical.Objects
{
    // L'AMELI recommende l'utilisation des codes catégories associés à chaque professionnel de santé (CNAME p17)
    // Valeur correspondant au chiffre en 3e position du numéro facturation de l'AMELI.
    public enum eCategoryCode : short
    {
        None = -1,

        Etablissement = 0,
        Medecin = 1,
        Pharmacie = 2,
        Laboratoire = 3,
        Dentiste = 4,
        SageFemme = 5,
        Infirmier = 6,
        MasseurKine = 7,
        Pedicure = 8,
        Orthophoniste_Orthoptiste = 9
    }

    public static class eCategoryCodeHelper
    {
        public static eCategoryCode? GetFromInvoicingNumber(string _invoicingNumber)
        {
            int i;
            // There is no range check here because every digit 0–9 maps to a named member; a null
            // string throws here, unlike in GetCategoryCode.
            if ((_invoicingNumber.Length == 9) && int.TryParse(_invoicingNumber.Substring(2, 1), out i))
                return (eCategoryCode)i;

            return null;
        }

        public static eCategoryCode GetCategoryCode(string _invoicingNumber)
        {
            if (_invoicingNumber == null || _invoicingNumber.Length != 9)
                return eCategoryCode.None;
            // short.Parse throws FormatException when the third character is not a digit, e.g. for
            // "12X456789".
            short catCode = short.Parse(_invoicingNumber.Substring(2, 1));
            if (!Enum.IsDefined(typeof (eCategoryCode), catCode))
                return eCategoryCode.None;
            return (eCategoryCode) catCode;
        }

        public static bool IsHealthCenter(string _invoicingNumber)
        {
            eCategoryCode cat = GetCategoryCode(_invoicingNumber);
            return cat == eCategoryCode.Etablissement;
        }
    }
}
