/*
 * Byte-backed codes U, M and F, valued 0 to 2, with French descriptions.
 */
using System.ComponentModel;

namespace Selvolia {
    public enum eGender : byte {
        [Description("Inconnu")]
        U,
        [Description("Masculin")]
        M,
        [Description("Féminin")]
        F
    }
}
