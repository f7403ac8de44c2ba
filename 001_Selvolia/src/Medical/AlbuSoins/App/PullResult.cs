using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The result of a pull: each pulled row with what the pull did to it.
    /// </summary>
    public class PullResult<T> : SyncResult
    {
        public PullResult()
        {
        }

        public PullResult(Dictionary<T, eSyncAction> _items)
        {
            Items = _items;
        }

        public Dictionary<T, eSyncAction> Items { get; }

        public bool HasData => Items != null && Items.Count > 0;
    }
}
