using System;

namespace Selvolia.Medical.Objects
{
    public interface IWithNames
    {
        string LastName { get; set; }
        string FirstName { get; set; }
    }

    public static class IWithNamesExtensions
    {
        /// <summary>
        /// Produces "Last First"; the friendly form produces "First Last".
        /// </summary>
        public static string GetFullName(this IWithNames _this)
        {
            _this.ThrowIfNull("_this");
            return GetFullName(_this.LastName, _this.FirstName);
        }

        public static string GetFullNameFriendly(this IWithNames _this)
        {
            _this.ThrowIfNull("_this");
            return GetFullNameFriendly(_this.LastName, _this.FirstName);
        }

        public static string GetFullName(string _lastName, string _firstName)
        {
            return GetFullNameInternal(_lastName, _firstName, "{0} {1}");
        }

        public static string GetFullNameFriendly(string _lastName, string _firstName)
        {
            return GetFullNameInternal(_lastName, _firstName, "{1} {0}");
        }

        static string GetFullNameInternal(string _lastName, string _firstName, string _pattern)
        {
            // Each part is passed through Proper when not null; Trim drops the space left when one
            // part is missing, e.g. only "dupont" gives "Dupont".
            return string.Format(_pattern, _lastName != null ? _lastName.Proper() : null, _firstName != null ? _firstName.Proper() : null).Trim();
        }

        /// <summary>
        /// No null check: a null source or target throws NullReferenceException.
        /// </summary>
        public static void InitWith(this IWithNames _this, IWithNames _rhs)
        {
            _this.FirstName = _rhs.FirstName;
            _this.LastName = _rhs.LastName;
        }

        /// <summary>
        /// A Dummy hashcode algorithm that is based on the sum of the chars in first and last names
        /// </summary>
        /// <param name="_this">the target actor</param>
        /// <returns>the hashcode of this actor</returns>
        public static int GetAvatarHash(this IWithNames _this)
        {
            // A null instance is allowed and handled as two null names, which yields 1.
            return GetAvatarHash(_this?.LastName, _this?.FirstName);
        }


        /// <summary>
        /// A Dummy hashcode algorithm that is based on the sum of the chars in first and last names
        /// </summary>
        /// <param name="_lastName">lastName</param>
        /// <param name="_firstName">firstName</param>
        /// <returns>the hashcode for this id</returns>
        public static int GetAvatarHash(string _lastName, string _firstName)
        {
            // With both names null or empty the result is 1 rather than the sum 0.
            if (string.IsNullOrEmpty(_lastName) && string.IsNullOrEmpty(_firstName)) return 1;
            // Plain sum of UTF-16 code units, so anagrams or swapped names give the same value,
            // e.g. "Ab" and "bA" both give 163. Not unique per person.
            int sum = 0;
            if (_lastName != null)
                foreach (char charLast in _lastName)
                    sum += charLast;
            if (_firstName != null)
                foreach (char charFirst in _firstName)
                    sum += charFirst;
            return sum;
        }
    }
}
