using System.Collections.Generic;

namespace Selvolia.Collections {
    /// <summary>
    /// Fixes the list type of the three-parameter base to List of TValue.
    /// </summary>
    public class Dictionary<TKey, TValue> : Dictionary<TKey, TValue, List<TValue>> {
        public Dictionary() {
        }

        public Dictionary(params KeyValuePair<TKey, TValue>[] _items)
            : base(_items) {
        }

        public Dictionary(IEnumerable<KeyValuePair<TKey, TValue>> _rhs)
            : base(_rhs) {
        }
    }
}
