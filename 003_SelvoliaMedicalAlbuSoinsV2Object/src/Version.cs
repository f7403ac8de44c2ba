/*
 * A SQLite-mapped row storing an integer version number under a Guid primary key.
 */
using Selvolia.Data.Entity;
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(Version))]
    public class Version : IItem, IItemId<Guid>
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public int VersionNumber { get; set; }
    }
}
