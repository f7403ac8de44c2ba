/*
 * Adds constructors to the standard generic dictionary that fill it from key/value pairs, given as
 * an array or any sequence. The two-parameter form sets TList to this namespace's List<TValue>.
 */
using System.Collections.Generic;

namespace Selvolia.Collections {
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

    /// <summary>
    /// A standard dictionary filled from key/value pairs; TList names the list type that goes with
    /// the values.
    /// </summary>
    public class Dictionary<TKey, TValue, TList> : System.Collections.Generic.Dictionary<TKey, TValue>
        where TList : IList<TValue> {
        public Dictionary() {
        }

        public Dictionary(params KeyValuePair<TKey, TValue>[] _items)
            : this((IEnumerable<KeyValuePair<TKey, TValue>>)_items) {
        }

        public Dictionary(IEnumerable<KeyValuePair<TKey, TValue>> _rhs) {
            // Pairs go through Add in sequence order, so a repeated key throws ArgumentException
            // and the pairs already added stay in.
            foreach (var pair in _rhs)
                Add(pair.Key, pair.Value);
        }
    }
}
