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
        Patient,

        // A sequence's detail lines are its associations (the app pulls Sequence + SequenceDetail for a patient's routines).
        SequenceDetail = SequenceAssociation,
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
        Created,

        // Names used by the app (001). Its V1 push (PushQueryBuilder) sends only rows whose status is Added, Updated,
        // Deleted or Unchanged, and pull/push then mark rows Synced, so each "still to send" name must be one of those four.
        // Untouched default, pushed (Unchanged is in the push set; GetItemsToPush turns None rows into Sending).
        None = Unknown,
        Unchanged = Unknown,
        // In step with the server, never pushed: after pull/push, built-in constantes/soins, media already uploaded, FixFieldLengths' synced rows.
        Synced = Synchronized,
        UpToDate = Synchronized,
        AlreadySent = Synchronized,
        Synchro = Synchronized,
        // Changed locally, pushed as an update (Updated is in the push set): treatment/wound/patient/author/custom type saves, signature, import.
        Updated = NotSynchronized,
        Update = NotSynchronized,
        NotSynced = NotSynchronized,
        NeedSync = NotSynchronized,
        NeedUpdateToRemote = NotSynchronized,
        UpdatedOnClient = NotSynchronized,
        ModifiedAndSynced = NotSynchronized,
        Entity = NotSynchronized,
        // Deleted locally, deletion still to push (Deleted is in the push set; GetPatients/GetTraitements hide DeletedToUpdate, so rows set Deleted must match it).
        DeletedToUpdate = Deleted,
        ToDelete = Deleted,
        NeedDeleteToRemote = Deleted,
        LocallyDeleted = Deleted,
        ToBeDeleted = Deleted,
        // Created locally, never sent (Added is in the push set; UpdateEvenement edits NeedInsert events in place, MediaSynchronizer drops New events).
        Added = Created,
        New = Created,
        NeedInsert = Created,
        ToCreate = Created,
        InsertedInMobile = Created,
        LocalOnly = Created,
        ToSend = Created,
        // Deletion already sent: hidden like DeletedToUpdate, but no longer pushed.
        DeletedUpdated = 6,
        // Patient import failed (ImportPatientHelper): kept apart, not pushed.
        UpdateRefused = 7,
        // Sample (demo) data: never pushed, like its media (AlreadySent); HomeViewModel drops the demo patient since it is not New.
        Desynchronized = 8,
        // In flight: set on untouched rows while they are pushed, then Synced.
        Sending = 9,
    }

    /// <summary>
    /// Default 0 means a new row is pending upload.
    /// </summary>
    public enum eSyncState
    {
        NotSynchronized = 0,
        Synchronized,

        // Names used by the app (001).
        // Pending upload, the 0 default: new CabinetPatient links (PatientFormViewModel).
        New = NotSynchronized,
        // Nothing pending: LoadObjectsToPush sends every row whose state is not None, and pull/push set Sync so rows are not sent back.
        None = Synchronized,
        Sync = Synchronized,
        // Pending deletion, a state of its own: TableSynchronizer counts it apart among the rows to push.
        Delete = 2,
    }
}
