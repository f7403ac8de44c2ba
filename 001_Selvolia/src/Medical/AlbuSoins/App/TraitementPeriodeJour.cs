/*
 * SQLite-mapped record linking TraId to PjoId, exposed through IItem with TrpId as its id.
 */
using System;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.AlbuSoins.App
{
    [Table("TraitementPeriodeJour")]
    public class TraitementPeriodeJour : IItem
    {
        public Guid TrpId { get; set; }
        public Guid TraId { get; set; }
        public Guid PjoId { get; set; }

        #region IItem
        public Guid Id { get { return TrpId; } }
        #endregion
    }
}
