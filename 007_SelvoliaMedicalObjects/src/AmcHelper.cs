using System;
using System.Linq;
using System.Text.RegularExpressions;
using Selvolia.Medical.SesamVitale.Objects;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Formats of the codes that identify a complementary insurer (AMC): the 10-character AMC code,
    /// the 8-digit mutnum, the convention type and the 9-character secondary end point, whose '?'
    /// stand for any digit.
    /// </summary>
    public static class AmcHelper
    {
        public const int AmcCodeLength = 10;
        public const int MutnumLength = 8;
        public const int SecondaryEndPointLength = 9;

        /// <summary>
        /// The mutnum that stands for every insurer without a mutnum of its own.
        /// </summary>
        const string PureGenericMutnum = "88888888";

        /// <summary>
        /// Trimmed and left-padded with zeros to 10 characters; blank gives "". A code of zeros
        /// only means no code, unless _onlyZeroAllowed.
        /// </summary>
        public static string FormatAmcCode(this string _amcCode, bool _onlyZeroAllowed = false)
        {
            return FormatCode(_amcCode, AmcCodeLength, _onlyZeroAllowed);
        }

        public static string FormatMutnum(string _mutnum, bool _onlyZeroAllowed = false)
        {
            return FormatCode(_mutnum, MutnumLength, _onlyZeroAllowed);
        }

        static string FormatCode(string _code, int _length, bool _onlyZeroAllowed)
        {
            string code = (_code ?? "").Trim();
            if (code.Length == 0)
                return "";
            code = code.PadLeft(_length, '0');
            return (!_onlyZeroAllowed && code.All(c => c == '0')) ? "" : code;
        }

        /// <summary>
        /// Upper-case convention type, or null when there is none.
        /// </summary>
        public static string FormatConventionType(string _conventionType)
        {
            return String.IsNullOrWhiteSpace(_conventionType) ? null : _conventionType.Trim().ToUpperInvariant();
        }

        /// <summary>
        /// Null when blank. In single management the end point is the AMO code, so it is padded
        /// with zeros to 9 digits; otherwise it is kept as given.
        /// </summary>
        public static string FormatSecondaryEndPoint(string _secondaryEndPoint, eAmcManagementType _managementType)
        {
            if (String.IsNullOrWhiteSpace(_secondaryEndPoint))
                return null;
            string sep = _secondaryEndPoint.Trim().ToUpperInvariant();
            switch (_managementType)
            {
                case eAmcManagementType.Single:
                case eAmcManagementType.SingleManagement:
                case eAmcManagementType.SingleWithDraw:
                case eAmcManagementType.SingleWithoutDraw:
                    return sep.PadLeft(SecondaryEndPointLength, '0');
                default:
                    return sep;
            }
        }

        /// <summary>
        /// The AMO's 9-digit code: regime (2), fund (3) and centre (4); null when one is missing.
        /// </summary>
        public static string ToAmoCode(this Amo _amo)
        {
            if (String.IsNullOrWhiteSpace(_amo.RegimeCode) || String.IsNullOrWhiteSpace(_amo.CaisseCode) || String.IsNullOrWhiteSpace(_amo.CentreCode))
                return null;
            return _amo.RegimeCode.Trim().PadLeft(2, '0') + _amo.CaisseCode.Trim().PadLeft(3, '0') + _amo.CentreCode.Trim().PadLeft(4, '0');
        }

        /// <summary>
        /// In single management the insurer is reached through the AMO: its end point is the AMO
        /// code.
        /// </summary>
        public static string BuildSingleManagementSecondaryEndPoint(Amo _amo)
        {
            return _amo.ToAmoCode();
        }

        public static string BuildPureGenericMutnum()
        {
            return PureGenericMutnum;
        }

        /// <summary>
        /// An AMC code that holds a mutnum: two leading zeros, then 8 digits.
        /// </summary>
        public static bool IsAmcCodeAsMutnum(string _amcCode)
        {
            string code = FormatAmcCode(_amcCode);
            return code.Length == AmcCodeLength && code.StartsWith("00") && code.All(Char.IsDigit);
        }

        public static string BuildAmcCodeAsMutnum(string _amcCode)
        {
            return FormatAmcCode(_amcCode).SSubstring(AmcCodeLength - MutnumLength, MutnumLength);
        }

        /// <summary>
        /// A whole-value pattern where each '?' stands for one digit.
        /// </summary>
        public static Regex BuildRegex(string _wildcardValue)
        {
            return new Regex("^" + Regex.Escape(_wildcardValue).Replace(@"\?", "[0-9]") + "$");
        }

        /// <summary>
        /// Whether the grouping or convention applies to an access criterion: same convention type,
        /// and a secondary end point that is blank on either side or matches with its '?'.
        /// </summary>
        public static bool IsLikeCriterion(this IAmcGroupingConvention _convention, string _conventionType, string _secondaryEndPoint)
        {
            if (FormatConventionType(_convention.ConventionType) != FormatConventionType(_conventionType))
                return false;
            string sep = (_convention.SecondaryEndPoint ?? "").Trim();
            if (sep.Length == 0 || String.IsNullOrWhiteSpace(_secondaryEndPoint))
                return true;
            return BuildRegex(sep).IsMatch(_secondaryEndPoint.Trim());
        }
    }
}
