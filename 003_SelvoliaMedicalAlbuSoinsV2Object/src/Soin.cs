/*
 * A SQLite-mapped care act keyed by SoinId; Id mirrors that key without its own column, and
 * EventType always reports Soin.
 */
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(Soin))]
    public class Soin : AuteurEntity<Soin>, IWithNom
    {
        [PrimaryKey]
        public Guid SoinId { get; set; }

        [Ignore]
        public override Guid Id { get => this.SoinId; set => this.SoinId = value; }

        public eEvenementType EventType => eEvenementType.Soin;
        public string Nom { get; set; }
    }
}
