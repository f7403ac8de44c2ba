using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Stored as a short; only one state defined.
    /// </summary>
    public enum eCabinetPatientState : short
    {
        Associated = 0,

        // Name used by the app (001) for the links it creates with a patient; GetCabinetPatients lists links in state 0,
        // so a new link is this same (associated) state.
        UNKNOWN = Associated,
    }
}
