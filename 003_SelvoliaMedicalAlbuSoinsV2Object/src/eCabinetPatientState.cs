using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Stored as a short; only one state defined.
    /// </summary>
    public enum eCabinetPatientState : short
    {
        Associated = 0
    }
}
