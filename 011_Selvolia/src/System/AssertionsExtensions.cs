using Selvolia;

namespace System {
    /// <summary>
    /// Argument guards: each returns its value so a call can be chained, and throws when the value
    /// is missing.
    /// </summary>
    public static class AssertionsExtensions {
        public static T ThrowIfNull<T>(this T _this, string _name = null) {
            if (_this == null)
                throw new ArgumentNullException(_name);
            return _this;
        }

        public static string ThrowIfNullOrEmpty(this string _this, string _name) {
            if (string.IsNullOrEmpty(_this))
                throw new ArgumentException("La valeur ne peut pas être vide.", _name);
            return _this;
        }

        public static string ThrowIfNullOrWhiteSpace(this string _this, string _name) {
            if (string.IsNullOrWhiteSpace(_this))
                throw new ArgumentException("La valeur ne peut pas être vide.", _name);
            return _this;
        }
    }
}
