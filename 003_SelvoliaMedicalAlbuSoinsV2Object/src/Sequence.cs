/*
 * A SQLite-mapped named sequence belonging to a patient, keyed by SequenceId, with Id as an
 * unmapped mirror of that key. EventType always reports Sequence, and SyncState with IsDeleted
 * carry its sync and deletion state.
 */
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(Sequence))]
    public class Sequence : IWithNom, IWithEventType, IEntitySyncV2
    {
        [PrimaryKey]
        public Guid SequenceId { get; set; }

        [Ignore]
        public Guid Id { get => SequenceId; set => SequenceId = value; }

        public string Nom { get; set; }
        public Guid PatientId { get; set; }
        public DateTime SequenceDt { get; set; }
        public eSyncState SyncState { get; set; }
        public bool IsDeleted { get; set; }

        public eEvenementType EventType => eEvenementType.Sequence;
    }
}
