/*
 * SQLite-mapped record linking TraId to JouId, exposed through IItem with TrjId as its id.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoins.App
{
    [Table("TraitementJour")]
    public class TraitementJour : IItem
    {
        public Guid TrjId { get; set; }
        public Guid TraId { get; set; }
        public Guid JouId { get; set; }

        #region IItem
        public Guid Id { get { return TrjId; } }
        #endregion
    }
}
