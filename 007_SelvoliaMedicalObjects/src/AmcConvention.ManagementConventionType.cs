using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Class AmcConvention
    /// </summary>
    public partial class AmcConvention
    {
        /// <summary>
        /// To know if convention is a single management convention
        /// </summary>
        public const string SingleManagementConventionType = "RO";

        /// <summary>
        /// Field use to store the code oeprator needed by the synthetic file 1.3.3.0
        /// </summary>
        public string SsvGroup1330_OperatorCode;


        /// <summary>
        /// Filter expression for amc with single management conventions
        /// </summary>
        public static Expression<Func<AmcConvention, bool>> IsSingleManagementConventionType()
        {
            // Builds an expression rather than a delegate, so a LINQ provider that can translate
            // it may run it as a query filter. A null ConventionType does not match.
            return ac => (ac.ConventionType == SingleManagementConventionType);
        }

        /// <summary>
        /// Is single management convention
        /// </summary>
        public static bool IsSingleManagementConventionType(string _conventionType)
        {
            return (_conventionType == SingleManagementConventionType);
        }

        /// <summary>
        /// Filter expression for amc with separate management conventions
        /// </summary>
        public static Expression<Func<AmcConvention, bool>> IsSeparateManagementConventionType()
        {
            // The negation includes null or empty convention types, so anything that is not "RO"
            // counts as separate management.
            return ac => (ac.ConventionType != SingleManagementConventionType);
        }

        /// <summary>
        /// Is separate management convention
        /// </summary>
        public static bool IsSeparateManagementConventionType(string _conventionType)
        {
            // Null returns true, which is consistent with the expression filter above.
            return (_conventionType != SingleManagementConventionType);
        }

        /// <summary>
        /// Composite key
        /// </summary>
        public override string GetCompositeKey()
        {
            // Builds a fixed-width key from segments that are each padded to a set length. Null
            // strings become empty before padding. The result is upper-cased, so keys compare
            // without regard to case. For example, SignatoryCode "123" becomes "0000000123", and
            // ConventionType "R" becomes "R ". A value longer than its width is not cut, so it
            // shifts every later segment.
            return (
                ((int)CategoryCode).PadLeft0(1, true) +
                ((int)SpecialityCode).PadLeft0(2, true) +
                (SignatoryCode ?? "").PadLeft(10, '0') +
                (ConventionType ?? "").PadRight(2) +
                (SecondaryEndPoint ?? "").PadRight(9) +
                (AmcCode ?? "").PadLeft(10, '0') +
                (AgreementType ?? "").PadRight(1)
                ).ToUpper();
        }
    }
}
