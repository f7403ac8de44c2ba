/*
 * Byte-backed state whose first value, Unknown, is the default zero.
 */
using Selvolia.Medical.SesamVitale.Objects;
using Newtonsoft.Json;

namespace Selvolia.Medical.Mobile.WebApi
{
    public enum eRtcDoneState : byte
    {
        Unknown,
        Done,
        Unaccomplished,
    }
}
