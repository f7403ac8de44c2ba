using System;
using System.Text.RegularExpressions;

namespace Selvolia.Inputs
{
    /// <summary>
    /// Contient des méthodes d'extensions pour les objets de type <see cref="String"/>.
    /// </summary>
    public static class StringExtensions
    {
        #region Attributs

        private const String EmailRegExPattern = @"^\w[\w+\.\-]*@[\w\-]+\.\w[\w+\.\-]*\w$";

        #endregion

        #region Methods

        private static Boolean IsValidRegex(this String _phone, String _regExPattern)
        {
            // Regex.IsMatch throws ArgumentNullException for a null input, so the phone and digit
            // checks throw on null.
            return Regex.IsMatch(_phone, _regExPattern);
        }

        /// <summary>
        /// Vérifie si l'adresse de courriel est valide.
        /// </summary>
        /// <param name="_email">Adresse à valider.</param>
        /// <returns><code>true</code> si l'adresse de courriel est valide, <code>false</code> sinon.</returns>
        public static Boolean IsValidEmail(this String _email)
        {
            // Unlike the other checks, null or blank gives false instead of throwing.
            if (String.IsNullOrWhiteSpace(_email)) { return false; }
            
            return Regex.IsMatch(_email, EmailRegExPattern);
        }

        /// <summary>
        /// Retourne indiquant si une chaîne donnée est un numéro de téléphone portable valide.
        /// </summary>
        /// <param name="_phone">Numéro à vérifier</param>
        /// <returns><c>true</c> si le numéro fourni est un numéro de téléphone portable valide, <c>false</c> sinon.</returns>
        public static Boolean IsValidPortableNumber(this String _phone)
        {
            // Ten digits beginning with 06 or 07, with no spaces or separators: "0612345678".
            return _phone.IsValidRegex(@"^0[67][0-9]{8}$");  
        }



        /// <summary>
        /// Retourne indiquant si une chaîne donnée est un numéro de téléphone valide.
        /// </summary>
        /// <param name="_phone">Numéro à vérifier</param>
        /// <returns><c>true</c> si le numéro fourni est un numéro de téléphone valide, <c>false</c> sinon.</returns>
        public static Boolean IsValidPhoneNumber(this String _phone)
        {
            // Ten digits beginning with 0; "+33" prefixes and spaces are rejected.
            return _phone.IsValidRegex(@"^0[0-9]{9}$");            
        }


        /// <summary>
        /// Retourne indiquant si une chaîne donnée est un numéro valide.
        /// </summary>
        /// <param name="_number">Numéro à vérifier</param>
        /// <returns><c>true</c> si le numéro fourni est un numéro valide, <c>false</c> sinon.</returns>
        public static Boolean IsInt(this String _number)
        {
            // ASCII digits only, no sign. The length is unbounded, so passing this does not mean
            // the value fits in an Int32.
            return _number.IsValidRegex(@"^[0-9]+$");
        }
        #endregion
    }
}
