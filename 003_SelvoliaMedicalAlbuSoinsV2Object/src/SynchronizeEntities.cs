using Newtonsoft.Json;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// Starts at 0, so Sequence is the default value.
    /// </summary>
    public enum eSynchronizerType
    {
        Sequence = 0,
        SequenceAssociation,
        CabinetPatient,
        Patient
    }

    /// <summary>
    /// Deleted, Archived and Created take 3, 4 and 5 by following NotSynchronized.
    /// </summary>
    public enum eSyncStatus
    {
        Unknown = 0,
        Synchronized = 1,
        NotSynchronized = 2,
        Deleted,
        Archived,
        Created
    }

    /// <summary>
    /// Default 0 means a new row is pending upload.
    /// </summary>
    public enum eSyncState
    {
        NotSynchronized = 0,
        Synchronized
    }
}
