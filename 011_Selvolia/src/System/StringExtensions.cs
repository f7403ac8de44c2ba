using System.Globalization;
using System.Linq;
using System.Text;

namespace System {
    /// <summary>
    /// String helpers that tolerate null and out-of-range input.
    /// </summary>
    public static class StringExtensions {
        public static string EmptyIfNull(this string _this) {
            return _this ?? string.Empty;
        }

        public static string NullOrTrim(this string _this) {
            return _this?.Trim();
        }

        /// <summary>
        /// Substring cut to what the string holds: a start past the end gives "".
        /// </summary>
        public static string SSubstring(this string _this, int _start, int _length) {
            if (_this == null || _start >= _this.Length)
                return string.Empty;
            return _this.Substring(_start, Math.Min(_length, _this.Length - _start));
        }

        /// <summary>
        /// Name capitalisation: each word, and each part of a compound word after '-' or '\'',
        /// starts with a capital and goes on in lower case. "DUPONT-MARTIN jean" gives
        /// "Dupont-Martin Jean".
        /// </summary>
        public static string Proper(this string _this) {
            if (_this == null)
                return null;
            var sb = new StringBuilder(_this.Length);
            bool start = true;
            foreach (char c in _this) {
                sb.Append(start ? char.ToUpper(c) : char.ToLower(c));
                start = c == ' ' || c == '-' || c == '\'';
            }
            return sb.ToString();
        }

        /// <summary>
        /// Cuts the string into groups of the given sizes joined by _separator; what is left after
        /// the last group makes one more group. "123456" with " ", 2, 2 gives "12 34 56".
        /// </summary>
        public static string AddSeparators(this string _this, string _separator, params int[] _groups) {
            var parts = new Collections.Generic.List<string>();
            int index = 0;
            foreach (int size in _groups) {
                if (index >= _this.Length)
                    break;
                parts.Add(_this.SSubstring(index, size));
                index += size;
            }
            if (index < _this.Length)
                parts.Add(_this.Substring(index));
            return string.Join(_separator, parts);
        }

        /// <summary>
        /// The number left-padded with zeros to _width digits; a longer number is kept whole.
        /// </summary>
        public static string PadLeft0(this int _this, int _width, bool _invariantCulture = false) {
            return _this.ToString(_invariantCulture ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture).PadLeft(_width, '0');
        }
    }
}

namespace Selvolia {
    /// <summary>
    /// String helpers seen from every Selvolia namespace.
    /// </summary>
    public static class StringExtensions {
        public static bool IsNullOrWhiteSpace(this string _this) {
            return string.IsNullOrWhiteSpace(_this);
        }

        /// <summary>
        /// Split on any of the separators, keeping empty entries.
        /// </summary>
        public static string[] Split(this string _this, string[] _separators) {
            return _this.Split(_separators, System.StringSplitOptions.None);
        }
    }
}
