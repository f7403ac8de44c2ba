/*
 * Validates phone numbers against a regular expression, by default ten digits starting with 0, and
 * reformats them by removing or inserting separators. Every Assert overload ends in the
 * four-argument one, which calls Check and runs a caller-supplied action on failure, by default
 * one that throws ArgumentException. AddSeparator asserts the default format unless told not to,
 * then writes the number in two-character groups.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selvolia.Inputs {
    public static class PhoneHelper {
        private const string FrenchPhone10 = "^0[0-9]{9}$";

        public static Boolean Check(String _phone) {
            return PhoneHelper.Check(_phone, PhoneHelper.FrenchPhone10);
        }

        public static Boolean Check(String _phone, String _format) {
            _phone.ThrowIfNull("_phone");
            _format.ThrowIfNull("_format");
            // The pattern is used as given; one without ^ and $ anchors passes on a match anywhere
            // in the string.
            return Regex.IsMatch(_phone, _format);
        }

        private static Action GetAssertAction(String _phone) {
            return () => { throw new ArgumentException(String.Format("Le n° de téléphone {0} n'a pas le bon format", _phone)); };
        }

        public static void Assert(String _phone) {
            PhoneHelper.Assert(_phone, PhoneHelper.FrenchPhone10, PhoneHelper.GetAssertAction(_phone));
        }

        public static void Assert(String _phone, Action _thrower) {
            PhoneHelper.Assert(_phone, PhoneHelper.FrenchPhone10, _thrower);
        }

        public static void Assert(String _phone, String _format) {
            PhoneHelper.Assert(_phone, _format, PhoneHelper.GetAssertAction(_phone));
        }

        public static void Assert(String _phone, String _format, Action _thrower) {
            _thrower.ThrowIfNull("_thrower");
            // If _thrower returns without throwing, Assert simply returns, so the caller decides
            // whether a bad number is fatal.
            if (!PhoneHelper.Check(_phone, _format))
                _thrower();
        }

        public static String RemoveSeparators(String _phone) {
            return RemoveSeparators(_phone, ".", "-", " ");
        }

        public static String RemoveSeparators(String _phone, params String[] _separators) {
            // Unlike Check, a null number passes through as null.
            if (null == _phone)
                return null;
            _separators.ThrowIfNull("_separators");
            // Separators are removed in array order; an empty separator makes String.Replace throw
            // ArgumentException.
            foreach (var s in _separators)
                _phone = _phone.Replace(s, String.Empty);
            return _phone;
        }

        public static String AddSeparator(String _phone) {
            return PhoneHelper.AddSeparator(_phone, ".", true);
        }

        public static String AddSeparator(String _phone, Boolean _assertPhone) {
            return PhoneHelper.AddSeparator(_phone, ".", _assertPhone);
        }

        public static String AddSeparator(String _phone, String _separator) {
            return PhoneHelper.AddSeparator(_phone, _separator, true);
        }

        public static String AddSeparator(String _phone, String _separator, Boolean _assertPhone) {
            if (_assertPhone)
                PhoneHelper.Assert(_phone);
            using (var sw = new System.IO.StringWriter()) {
                // Example: "0612345678" with "." gives "06.12.34.56.78"; an odd length leaves a
                // one-character last group.
                for (Int32 i = 0; i < _phone.Length; i += 2) {
                    if (i > 0)
                        sw.Write(_separator);
                    sw.Write(_phone.Substring(i, Math.Min(2, _phone.Length - i)));
                }
                return sw.ToString();
            }
        }
    }
}
