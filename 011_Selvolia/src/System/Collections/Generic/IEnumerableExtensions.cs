/*
 * Extensions over non-generic sequences. One returns the first element, or null. The other copies
 * every element into an object array. The array is sized up front from a Count property found by
 * reflection on the runtime type; when there is no such property, elements are first gathered in a
 * growable list.
 */
using System;
using Selvolia;
using System.Reflection;

namespace System.Collections.Generic
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// A null result means either an empty sequence or a null first element.
        /// </summary>
        public static object OFirst(this IEnumerable _rhs)
        {
            foreach (object item in _rhs)
                return item;

            return null;
        }

        public static object[] OToArray(this IEnumerable _rhs)
        {
            _rhs.ThrowIfNull();

            // Obtention du nombre d'éléments par méthode propriété
            PropertyInfo count = null;
            foreach (string propertyName in new[] { nameof(ICollection.Count), nameof(Array.Length) })
            {
                count = _rhs.GetType().GetProperty(nameof(ICollection.Count));

                if (count != null)
                    break;
            }

            if (count == null)
            {
                List<object> list = new List<object>();

                foreach (object item in _rhs)
                    list.Add(item);

                return list.ToArray();
            }
            else
            {
                // The Count getter is invoked with no arguments and its result unboxed to int;
                // enumeration then fills the slots in source order.
                object[] array = new object[(int)(count.GetGetMethod().Invoke(_rhs, new object[0]))];
                int index = 0;

                foreach (object item in _rhs)
                {
                    array[index] = item;
                    index++;
                }

                return array;
            }
        }
    }
}
