/*
 * Extension helpers for IGender: decide whether a person is male and copy gender data from one
 * instance to another.
 */
using System;

using Selvolia;

namespace Selvolia.Medical.Objects
{

    public static class IGenderExtension
    {

        #region Methods

        /// <summary>
        /// An explicit M or F decides. Otherwise a blank number counts as male, a number starting
        /// with 1 or 3 gives true, and one starting with 2 gives false.
        /// </summary>
        public static bool IsMan(this IGender _person)
        {
            switch (_person.Gender)
            {
                case eGender.M:
                    return true;
                case eGender.F:
                    return false;
            }
            if (string.IsNullOrWhiteSpace(_person.SocialSecurityNumber))
                return true;
            else
                return _person.SocialSecurityNumber.StartsWith("1") || _person.SocialSecurityNumber.StartsWith("3");
        }

        public static void InitWith(this IGender _this, IGender _rhs)
        {
            _this.Gender = _rhs.Gender;
            IWithSocialSecurityNumberExtensions.InitWith(_this, _rhs);
        }

        #endregion

    }

}
