/*
 * Orders values of T either directly or by one named property read through
 * PropertyReflector.GetValue, and negates the result unless the direction is Ascending.
 * CompareNoDirection picks the two operands and settles identical values and a null left side.
 * CompareCore handles the rest through IComparable and throws when the left value offers no
 * comparison. The non-generic Compare casts both arguments to T before delegating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Selvolia.Reflection;

namespace Selvolia.Collections {
    public class GenericComparer<T> : IComparer<T>, IComparer {
        private ListSortDirection direction;
        private String propertyName;

        public GenericComparer(ListSortDirection _direction) {
            this.direction = _direction;
        }

        public GenericComparer(ListSortDirection _direction, String _propertyName)
            : this(_direction) {
            if (String.IsNullOrEmpty(_propertyName))
                throw new ArgumentNullException("_propertyName");
            this.propertyName = _propertyName;
        }

        public virtual int Compare(T x, T y) {
            var res = this.CompareNoDirection(x, y);
            if (ListSortDirection.Ascending == this.direction)
                return res;
            return -res;
        }

        public int Compare(Object x, Object y) {
            return this.Compare((T)x, (T)y);
        }

        protected virtual int CompareNoDirection(T x, T y) {
            Object object1 = null;
            Object object2 = null;
            if (this.propertyName == null) {
                object1 = x;
                object2 = y;
            } else {
                object1 = PropertyReflector.GetValue(this.propertyName, x, null);
                object2 = PropertyReflector.GetValue(this.propertyName, y, null);
            }
            // This is reference equality on object, so two equal boxed values in separate boxes go
            // on to CompareCore; two nulls give 0.
            if (object1 == object2)
                return 0;
            // A null left operand sorts first; a null right operand with a non-null left is left
            // to that value's CompareTo.
            if (object1 == null)
                return -1;
            return this.CompareCore(object1, object2);
        }

        private int CompareCore(Object x, Object y) {
            if (x is IComparable)
                return (x as IComparable).CompareTo(y);
            else if (x is IComparable<T>)
                return ((IComparable<T>)x).CompareTo((T)y);
            throw new InvalidOperationException(String.Format("La propriété {0} n'expose pas un IComparable", this.propertyName));
        }
    }
}
