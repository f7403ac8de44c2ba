/*
 * Short-backed channel values, SMS 0 and Mail 1, with Description labels.
 */
using System.ComponentModel;

namespace Selvolia.Enums {
    public enum eOtpTypeCanal : short {
        [Description("sms")]
        SMS = 0,
        [Description("e-mail")]
        Mail = 1
    }
}
