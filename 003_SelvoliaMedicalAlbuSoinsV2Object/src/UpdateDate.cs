/*
 * A SQLite-mapped row pairing a Guid key with an opaque byte array; the two-argument constructor
 * sets both, while the empty one leaves them unset.
 */
using Selvolia.Data.Entity;
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(UpdateDate))]
    public class UpdateDate : IItem, IItemId<Guid>
    {
        public UpdateDate()
        {
        }

        public UpdateDate(Guid _id, byte[] _value)
        {
            Id = _id;
            Value = _value;
        }

        [PrimaryKey]
        public Guid Id { get; set; }

        public byte[] Value { get; set; }
    }
}
