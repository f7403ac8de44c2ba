/*
 * Classifies RSP entries, such as payments, rejections, reports and financial movements, with
 * short values and French labels.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    public enum eSvRspType : short
    {
        [DescriptionAttribute("")]
        None = 0,

        [DescriptionAttribute("Paiement")]
        Payment = 1,

        [DescriptionAttribute("Rejet")]
        Rejection = 2,

        [DescriptionAttribute("Signalement")]
        Deferment = 3,

        [DescriptionAttribute("Paiement ponctuel")]
        PonctualPayment = 4,

        [DescriptionAttribute("Mvt financier")]
        FinancialMovement = 5,
        
        /// <summary>
        /// Values jump from 5 to 21 and 22, which split rejections into those still to treat and
        /// those already treated.
        /// </summary>
        [DescriptionAttribute("Rejets à traiter")]
        RejectToTreat = 21,

        [DescriptionAttribute("Rejets traités")]
        RejectTreated = 22,
    }
}
