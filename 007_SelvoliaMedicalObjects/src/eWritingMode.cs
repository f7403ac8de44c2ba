/*
 * How a payment entry is settled, from cash through bank transfer to loss, numbered 0 to 5 with
 * French labels. Cash is 0, so an unset entry reads as a cash payment.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    public enum eWritingMode : short
    {
        [DescriptionAttribute("Remise espèces")]
        Cash = 0,

        [DescriptionAttribute("Remise chèques")]
        BankCheck = 1,
        
        [DescriptionAttribute("Carte de crédit")]
        CreditCard = 2,
        
        [DescriptionAttribute("Virement bancaire")]
        Transfer = 3,
        
        [DescriptionAttribute("Retour noémie")]
        Noemie = 4,
        
        [DescriptionAttribute("Perte")]
        Lost = 5
    }
}
