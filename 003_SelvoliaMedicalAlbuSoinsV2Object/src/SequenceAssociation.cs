/*
 * A SQLite-mapped line of a sequence, tied to its parent by SequenceId, that may point at a
 * constante, soin, traitement or wound through nullable ids, or carry note text.
 */
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(SequenceAssociation))]
    public class SequenceAssociation : Data.Entity.IItem, Data.Entity.IItemId<Guid>, IEntitySyncV2
    {
        public SequenceAssociation()
        {
        }

        /// <summary>
        /// Gives the line a fresh random key and attaches it to the given sequence; the other
        /// fields keep their defaults, so links are null and SyncState is NotSynchronized (0).
        /// </summary>
        public SequenceAssociation(Guid _sequenceId)
        {
            SequenceAssociationId = Guid.NewGuid();
            SequenceId = _sequenceId;
        }

        [PrimaryKey]
        public Guid SequenceAssociationId { get; set; }

        [Ignore]
        public Guid Id { get => SequenceAssociationId; set => SequenceAssociationId = value; }

        public Guid SequenceId { get; set; }
        public DateTime SequenceAssociationDt { get; set; }
        public Guid? ConstanteId { get; set; }
        public Guid? SoinId { get; set; }
        public Guid? TraitementId { get; set; }
        public Guid? WoundId { get; set; }
        public String NoteText { get; set; }
        public eSyncState SyncState { get; set; }
        public bool IsDeleted { get; set; }
    }
}
