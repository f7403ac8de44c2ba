/*
 * Subclasses the standard List<T> and adds a params-array constructor that copies the array
 * through the IEnumerable constructor. The one-parameter form fixes TLIST to the standard List<T>.
 */
using System.Collections.Generic;
using System.Linq;
using Selvolia.Reflection;

namespace Selvolia.Collections {
    public class List<T> : List<T, System.Collections.Generic.List<T>> {
        public List() {
        }

        public List(IEnumerable<T> _items)
            : base(_items) {
        }

        /// <summary>
        /// For List&lt;int&gt;, a single int argument binds to the capacity constructor, not this
        /// one.
        /// </summary>
        public List(params T[] _items)
            : this(_items.AsEnumerable()) {
        }

        public List(int _capacity)
            : base(_capacity) {
        }
    }

    public class List<T, TLIST> : System.Collections.Generic.List<T>
        where TLIST : IList<T>, new() {
        public List() {
        }

        public List(IEnumerable<T> _items)
            : base(_items) {
        }

        public List(params T[] _items)
            : this(_items.AsEnumerable()) {
        }

        public List(int _capacity)
            : base(_capacity) {
        }
    }
}
