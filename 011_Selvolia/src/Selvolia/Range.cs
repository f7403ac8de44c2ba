/*
 * Holds a generic interval whose bounds are compared only through IComparable<T>. A range whose
 * start is greater than its end counts as empty, and empty ranges compare equal to each other and
 * sort before any non-empty one. The Start and End setters raise Changed, while the Extend and
 * Reduce helpers write the fields directly and raise nothing. Intersect and GetUnion build new
 * ranges from clones of existing ones.
 */
using System;
using System.Collections.Generic;

namespace Selvolia
{
	public class Range<T> : IComparable<Range<T>>, IComparable where T : IComparable<T>
	{
		private T start;
		private T end;

		public Range()
		{
		}

		public Range(T _start, T _end)
		{
			this.start = _start;
			this.end = _end;
		}

		public Range(Range<T> _rhs)
		{
			this.start = _rhs.start;
			this.end = _rhs.end;
		}

		/// <summary>
		/// MemberwiseClone also copies the Changed delegate, so the clone notifies the same
		/// subscribers as this range.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Returns null for an empty sequence. Otherwise the result spans from the lowest start to
		/// the highest end, gaps included, so [1,3] and [5,8] give [1,8].
		/// </summary>
		public static Range<TS> GetUnion<TS>(IEnumerable<Range<TS>> _ranges) where TS : IComparable<TS>
		{
			Range<TS> result = null;
			foreach (Range<TS> range in _ranges)
			{
				if (result == null)
					result = range.Clone() as Range<TS>;
				else
					result.Extend(range);
			}

			return result;
		}

		public event EventHandler Changed;

		protected virtual void OnChanged(EventArgs e)
		{
			if (this.Changed != null)
				this.Changed(this, e);
		}

		public T Start
		{
			get { return start; }
			set
			{
				// Changed fires only when the new value differs by CompareTo, or when a null
				// replaces a non-null bound.
				if (((value != null && value.CompareTo(start) != 0)) || (value == null && start != null))
				{
					start = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public T End
		{
			get { return end; }
			set
			{
				if (((value != null && value.CompareTo(end) != 0)) || (value == null && end != null))
				{
					end = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public virtual bool Contains(T _value)
		{
			// Both bounds are exclusive: [1,5] contains 3 but not 1 or 5.
			return start.CompareTo(_value) < 0 && end.CompareTo(_value) > 0;
		}

		public bool Contains(Range<T> _value)
		{
			return Contains(_value.start) && Contains(_value.end);
		}

		public static bool operator ==(Range<T> _leftRange, Range<T> _rightRange)
		{
			if ((object)_leftRange != null)
				return _leftRange.CompareTo(_rightRange) == 0;
			else if ((object)_rightRange != null)
				return false;
			else
				return true;
		}

		public static bool operator !=(Range<T> _leftRange, Range<T> _rightRange)
		{
			return !(_leftRange == _rightRange);
		}

		#region IComparable<Range<T>> 成員
		public int CompareTo(Range<T> other)
		{
			if (other == null)
				return 1;

			// Empty ranges are equal whatever their bounds, so == and Equals treat [5,1] and [9,2]
			// as the same. GetHashCode returns 0 for every empty range to match.
			if (IsEmpty)
				return other.IsEmpty ? 0 : -1;
			if (other.IsEmpty)
				return 1;

			int result = start.CompareTo(other.start);
			if (result != 0)
				return result;

			return end.CompareTo(other.end);
		}
		#endregion

		#region IComparable 成員

		public int CompareTo(object obj)
		{
			return CompareTo((Range<T>) obj);
		}
		#endregion

		public override bool Equals(object obj)
		{
			return CompareTo(obj as Range<T>) == 0;
		}

		public override int GetHashCode()
		{
			if (IsEmpty)
				return 0;

			return start.GetHashCode() ^ end.GetHashCode();
		}

		public bool IsEmpty
		{
			// Equal bounds are not empty, so [3,3] is a non-empty range that Contains no value.
			get { return start.CompareTo(end) > 0; }
		}

		#region C
		/// <summary>
		/// 2つの範囲が共有部分を持つかを判定する。
		/// </summary>
		/// <param name="_range"></param>
		/// <returns></returns>
		public bool IsIntersect(Range<T> _range)
		{
			// Because Contains is exclusive, two identical non-empty ranges pass none of the
			// endpoint tests, so the last clause catches them.
			return Contains(_range.start) || Contains(_range.end) || _range.Contains(start) || _range.Contains(end) || (!IsEmpty && CompareTo(_range) == 0);
		}

		/// <summary>
		/// 2つの範囲の共有部分を取得する。
		/// </summary>
		/// <param name="_range"></param>
		/// <returns></returns>
		public Range<T> Intersect(Range<T> _range)
		{
			// Takes the larger start and the smaller end. Disjoint inputs such as [1,3] with [5,8]
			// give [5,3], which is empty. An empty or null argument yields null.
			Range<T> range = null;
			if (_range != null && !_range.IsEmpty)
			{
				range = this.Clone() as Range<T>;
				range.Start = start.CompareTo(_range.start) >= 0 ? start : _range.start;
				range.End = end.CompareTo(_range.end) <= 0 ? end : _range.end;
			}

			return range;
		}

		/// <summary>
		/// 範囲の下限を拡張する
		/// </summary>
		/// <param name="_value"></param>
		public void ExtendStart(T _value)
		{
			if (start.CompareTo(_value) > 0)
				start = _value;
		}

		/// <summary>
		/// 範囲の上限を拡張する
		/// </summary>
		/// <param name="_value"></param>
		public void ExtendEnd(T _value)
		{
			if (_value.CompareTo(end) > 0)
				end = _value;
		}

		/// <summary>
		/// 範囲の上下限を拡張する
		/// </summary>
		/// <param name="_value"></param>
		public void ExtendBoth(T _value)
		{
			ExtendStart(_value);
			ExtendEnd(_value);
		}

		/// <summary>
		/// 範囲の上下限を拡張する
		/// </summary>
		/// <param name="_value"></param>
		public void Extend(Range<T> _value)
		{
			if (!_value.IsEmpty)
			{
				ExtendStart(_value.start);
				ExtendEnd(_value.end);
			}
		}

		public void ReduceEnd(T _value)
		{
			if (this.IsEmpty || _value == null)
				return;

			if (end.CompareTo(_value) > 0)
				end = _value;
		}

		public void ReduceStart(T _value)
		{
			if (this.IsEmpty || _value == null)
				return;

			if (start.CompareTo(_value) < 0)
				start = _value;
		}

		public void Reduce(Range<T> _value)
		{
			if (_value == null)
				throw new ArgumentNullException("_value");

			if (this.IsEmpty)
				return;

			// Reducing by an empty range makes this range empty by copying the empty bounds.
			if (_value.IsEmpty)
			{
				start = _value.start;
				end = _value.end;
			}
			else
			{
				ReduceStart(_value.start);
				ReduceEnd(_value.end);
			}
		}
		#endregion

		public override string ToString()
		{
			return string.Format("Début : {0} - Fin : {1}", start, end);
		}
	}
}
