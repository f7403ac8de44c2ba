using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    /// <summary>
    /// Objet de décharge avec entity framework time stamp
    /// </summary>
    public interface ITSDischarge : IDischarge, IItemId<Guid>
    {
        /// <summary>
        /// Entity framework time stamp
        /// </summary>
        byte[] TS { get; set; }
    }
}
