/*
 * Checks and formats 15-character numbers whose last two digits are a key. Validator builds a
 * number from the first 13 characters, with "2A" read as 19 and "2B" as 18 at positions 5 and 6.
 * The key is 97 minus the remainder of that number by 97, and it is compared with the last two
 * digits. SocialSecurityNumberHelper strips spaces and dashes, checks the layout with a pattern,
 * then regroups with spaces.
 */
using System;

namespace Selvolia.Inputs {
    public class Validator {
        private static Int32? ComputeSocialSecurityNumberKey(String _input) {
            _input = _input.ToUpper();
            // Substring(5, 2) and Substring(7, 6) need at least 13 characters, which the length
            // check in CheckSocialSecurityNumber ensures.
            if (_input.Substring(5, 2) == "2A")
                _input = (_input.Substring(0, 5) + "19" + _input.Substring(7, 6));
            else if (_input.Substring(5, 2) == "2B")
                _input = (_input.Substring(0, 5) + "18" + _input.Substring(7, 6));
            else
                _input = (_input.Substring(0, 13));

            if (!System.Text.RegularExpressions.Regex.IsMatch(_input, "^[0-9]+$"))
                return null;

            Int64 long_input = Int64.Parse(_input);
            // Example: a remainder of 3 gives key 94; a remainder of 0 gives 97.
            Int64 temp = 97 - (long_input % 97);

            return (Int32)temp;
        }


        // control and validation of the social security number

        public static Boolean CheckSocialSecurityNumber(String _input) {
            if (String.IsNullOrWhiteSpace(_input))
                return false;
            if (_input.Length != 15)
                return false;

            // This parse runs before the try, so a non-numeric key throws FormatException without
            // the wrapping below.
            Int32 socialSecurityNumberKey = Int32.Parse(_input.Substring(13, 2));

            try {
                Int32? ret = ComputeSocialSecurityNumberKey(_input);
                return (ret == socialSecurityNumberKey);
            }
            catch (Exception ex) {
                Exception ex_exception = new Exception(((string.Format("Erreur lors du calcul de clé du numéro de sécu : {0}", _input))), ex);
                throw ex_exception;
            }
        }
    }


    public class SocialSecurityNumberHelper {
        public static String FormatForAlbus(String _input) {
            if (_input.IsNullOrWhiteSpace())
                return String.Empty;
            _input = PhoneHelper.RemoveSeparators(_input.Trim(), " ", "-");
            if (!System.Text.RegularExpressions.Regex.IsMatch(_input, "^[0-9]{6}[0-9|A|B]{1}[0-9]{8}$"))
                throw new FormatException(String.Format("La valeur {0} n'est pas reconnu comme N° de sécurité sociale valide", _input));
            return _input.AddSeparators(" ", 1, 2, 2, 2, 3, 3, 2);
        }
    }
}
