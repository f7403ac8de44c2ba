/*
 * Wraps a List<T> in a ReadOnlyCollection<T>, a read-only view that reflects later changes to the
 * list.
 */
using System.Collections.ObjectModel;

namespace System.Collections.Generic
{
    public static class ListExtensions
    {
        public static ReadOnlyCollection<T> AsReadOnly<T>(this List<T> _this)
        {
            return new ReadOnlyCollection<T>(_this);
        }
    }
}
