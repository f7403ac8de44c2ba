/*
 * Extension methods that compare, format, filter, group, order, slice, split and bound sequences.
 * The ToString overloads all converge on the non-generic version taking a separator, a format and
 * a value getter, which writes through a StringWriter; ToStringManySeparator reuses it for all but
 * the last item. Grouping runs through ToDictionaryList with a list factory, which
 * ToDictionaryAggregate and then Distinct build on. The delegate-based OrderBy and
 * OrderByDescending overloads wrap comparison functions in the private EnumerableFacadeComparer.
 * Count-based Split cuts chunks with TakeFrom, and SelectBySplitToArray feeds those chunks to a
 * selector. Several methods enumerate their source more than once, so it should yield the same
 * items on every pass.
 */
using System;
using System.IO;
using System.Linq;
using Selvolia;
using Selvolia.Reflection;

namespace System.Collections.Generic
{
    public static partial class IEnumerableGExtensions
    {
        #region CompareContentTo<T>(...)

        /// <summary>
        /// Renvoi une valeur indiquant l'égalité des keys des objets des deux collections.
        /// </summary>
        public static eContentComparable CompareContentTo<T>(this IEnumerable<T> _rhs, IEnumerable<T> _other)
        {
            // The check is made on T itself before any element is looked at, so a type not found
            // to implement IComparable<T> fails even for two empty collections.
            if (!typeof(T).ImplementsInterface(typeof(IComparable<T>)))
                throw new NotImplementedException($"{typeof(T)} n'implémente pas IComparable<T>");

            // Elements match when CompareTo gives 0; a null left element is not IComparable<T>, so
            // it never matches through this comparer.
            return _rhs.CompareContentTo(_other, (r, o) => r is IComparable<T> && (r as IComparable<T>).CompareTo(o) == 0);
        }

        /// <summary>
        /// Renvoi une valeur indiquant l'égalité des objets des deux collections.
        /// </summary>
        public static eContentComparable CompareContentTo<T>(this IEnumerable<T> _rhs, IEnumerable<T> _other, Func<T, T, bool> _comparer)
        {
            // Copying the other side into a list lets each matched element be removed, so every
            // element there is consumed at most once and duplicates must pair one for one: {1,1}
            // against {1,2} gives Different.
            List<T> other = new List<T>(_other);
            int comparison;

            // Only a side no larger than the other is scanned here; for example rhs {1,2} against
            // other {2,1,3} gives comparison -1, removes 1 and then 2 from the copy, and returns
            // OtherContainsAll.
            if ((comparison = _rhs.Count().CompareTo(other.Count)) <= 0)
            {
                int otherenumerator;

                foreach (T rhselement in _rhs)
                {
                    for (otherenumerator = 0; otherenumerator < other.Count; )
                    {
                        if (_comparer(rhselement, other[otherenumerator]))
                        {
                            other.RemoveAt(otherenumerator);
                            // int.MaxValue both ends the inner loop and marks that the current
                            // element found a partner.
                            otherenumerator = int.MaxValue;
                        }

                        else if (rhselement is Type && rhselement.Equals(other[otherenumerator])
                                || (rhselement is Type && (rhselement as Type).ImplementsInterface(other[otherenumerator] as Type))
                                || (rhselement is Type && (rhselement as Type).IsBaseType(other[otherenumerator] as Type)))
                        {
                            // Reached for Type elements the comparer rejected that equal the
                            // candidate, implement it as an interface, or pass IsBaseType against
                            // it; the candidate is consumed the same way as a comparer match.
                            other.RemoveAt(otherenumerator);
                            otherenumerator = int.MaxValue;
                        }
                        else
                            otherenumerator++;
                    }

                    // The inner loop ran out of candidates, so this element has no counterpart on
                    // the other side.
                    if (otherenumerator != int.MaxValue)
                        return eContentComparable.Different;
                }

                // Every scanned element found a partner: equal counts mean Equal, and a larger
                // other side means OtherContainsAll.
                return comparison == 0 ? eContentComparable.Equal : eContentComparable.OtherContainsAll;
            }

            else
            {
                // The sides are swapped so the smaller one is scanned. Because the counts differ,
                // the swapped call can only give Different or OtherContainsAll, and the latter
                // becomes ContainsAll from the caller's side.
                eContentComparable otherComparison = ((IEnumerable<T>)other).CompareContentTo(_rhs, _comparer);

                switch (otherComparison)
                {
                    case eContentComparable.Different:
                        return eContentComparable.Different;
                    case eContentComparable.OtherContainsAll:
                        return eContentComparable.ContainsAll;
                    default:
                        throw new InvalidEnumException<eContentComparable>(otherComparison);
                }
            }
        }

        #endregion

        #region Représentation textuelle des collections

        public static string ToString(this IEnumerable _items, string _separator)
        {
            return _items.ToString(_separator, "{0}");
        }

        public static string ToString(this IEnumerable _items, string _separator, string _format)
        {
            return _items.ToString(_separator, _format, o => o);
        }

        /// <summary>
        /// Each item goes through the value getter and then the composite format; e.g. items 1, 2,
        /// 3 with separator ", " and format "'{0}'" give "'1', '2', '3'", and an empty sequence
        /// gives an empty string.
        /// </summary>
        public static string ToString(this IEnumerable _items, string _separator, string _format, Func<object, object> _valueGetter)
        {
            _separator.ThrowIfNull(nameof(_separator));
            _format.ThrowIfNull(nameof(_format));
            _valueGetter.ThrowIfNull(nameof(_valueGetter));

            // The flag puts the separator only between items, never before the first one.
            bool first = true;

            using (StringWriter stringWriter = new StringWriter())
            {

                foreach (object item in _items)
                {
                    if (!first)
                        stringWriter.Write(_separator);
                    else
                        first = false;

                    stringWriter.Write(_format, _valueGetter(item));
                }

                return stringWriter.ToString();
            }
        }

        #region Avec IEnumerable<T>

        public static string ToString<T>(this IEnumerable<T> _items, string _separator)
        {
            // Resolves to the non-generic overload taking a separator and a format, since "{0}" is
            // a string and not a getter.
            return _items.ToString(_separator, "{0}");
        }

        public static string ToString<T>(this IEnumerable<T> _items, string _separator, Func<T, object> _valueGetter)
        {
            return _items.ToString(_separator, "{0}", _valueGetter);
        }

        public static string ToString<T>(this IEnumerable<T> _items, string _separator, string _format, Func<T, object> _valueGetter)
        {
            // The cast back to T holds because every item comes from the IEnumerable<T> being
            // formatted.
            return _items.ToString(_separator, _format, (object o) => _valueGetter((T)o));
        }

        #endregion

        #region ToStringManySeparator

        public static string ToStringManySeparator<T>(this IEnumerable<T> _items, string _separator, string _lastSeparator)
        {
            return _items.ToStringManySeparator(_separator, _lastSeparator, "{0}");
        }

        public static string ToStringManySeparator<T>(this IEnumerable<T> _items, string _separator, string _lastSeparator, string _format)
        {
            return _items.ToStringManySeparator(_separator, _lastSeparator, _format, o => o);
        }

        public static string ToStringManySeparator<T>(this IEnumerable<T> _items, string _separator, string _lastSeparator, Func<T, object> _valueGetter)
        {
            return _items.ToStringManySeparator(_separator, _lastSeparator, "{0}", _valueGetter);
        }

        /// <summary>
        /// Joins all items but the last with the separator and puts the last separator before the
        /// final item; e.g. a, b, c with ", " and " and " give "a, b and c".
        /// </summary>
        public static string ToStringManySeparator<T>(this IEnumerable<T> _items, string _separator, string _lastSeparator, string _format, Func<T, object> _valueGetter)
        {
            _separator.ThrowIfNull(nameof(_separator));
            _lastSeparator.ThrowIfNull(nameof(_lastSeparator));
            _format.ThrowIfNull(nameof(_format));
            _valueGetter.ThrowIfNull(nameof(_valueGetter));

            // Zero or one item leaves no final gap, so the plain join applies. The source is
            // counted here and again below, then taken from and its last item read, so it is
            // enumerated several times.
            if (_items.Count() < 2)
                return _items.ToString(_separator, _format, _valueGetter);

            return
                string.Format("{0}{1}{2}",
                              _items.Take(_items.Count() - 1).ToString(_separator, _format, _valueGetter),
                              _lastSeparator,
                              string.Format(_format, _valueGetter(_items.Last())));
        }

        #endregion

        #endregion

        #region Exclude<T>(this IEnumerable<T> _rhs, T _toExclude)

        /// <summary>
        /// Renvoi une nouvelle collection contenant tous les objets de la collection courante moins ceux donnés par <param name="_toExclude" />.
        /// </summary>
        public static List<T> Exclude<T>(this IEnumerable<T> _rhs, T _toExclude)
        {
            // The single value is wrapped in an array, which is an IList<T>, so the overload below
            // uses it directly.
            return _rhs.Exclude(new[] { _toExclude });
        }

        #endregion

        #region Exclude<T>(this IEnumerable<T> _rhs, IEnumerable<T> _toExclude)

        /// <summary>
        /// Renvoi une nouvelle collection contenant tous les objets de la collection courante moins ceux donnés par <param name="_toExclude" />.
        /// </summary>
        public static List<T> Exclude<T>(this IEnumerable<T> _rhs, IEnumerable<T> _toExclude)
        {
            List<T> result = new List<T>();
            // An IList argument is used as is; any other sequence is copied once, so Contains can
            // be called per item without re-enumerating it.
            IList<T> ltoExclude = _toExclude as IList<T> ?? new List<T>(_toExclude);

            // Every occurrence equal to an excluded value is dropped, using the list's Contains
            // equality, and kept items stay in source order.
            foreach (T inspected in _rhs)
                if (!ltoExclude.Contains(inspected))
                    result.Add(inspected);

            return result;
        }

        #endregion

        #region ToDictionaryList<...>

        #region ToDictionaryList<TKey, TValueList, TValue>(this IEnumerable<TValue> _rhs, Func<TValue, TKey> _keySelector)

        /// <summary>
        /// Convertit la collection en Dictionary<c>TKey</c>, List<c>TValue</c>.
        /// </summary>
        /// <typeparam name="TKey">Type de la conversion</typeparam>
        /// <typeparam name="TValue">Objets de la collection à convertir</typeparam>
        /// <param name="_keySelector">Converti un objet d'une collection en clé du sac</param>
        /// <returns>Une collection parcourable convertien</returns>
        public static Dictionary<TKey, TValueList> ToDictionaryList<TKey, TValue, TValueList>(this IEnumerable<TValue> _rhs, Func<TValue, TKey> _keySelector)
            where TValueList : IList<TValue>, new()
        {
            // The new() constraint lets each group list be created through its parameterless
            // constructor.
            return _rhs.ToDictionaryList(_keySelector, () => new TValueList());
        }

        #endregion

        /// <summary>
        /// Groups the items by key, in a list made by _listFactory for each key, keeping their order.
        /// </summary>
        public static Dictionary<TKey, TValueList> ToDictionaryList<TKey, TValue, TValueList>(this IEnumerable<TValue> _rhs, Func<TValue, TKey> _keySelector, Func<TValueList> _listFactory)
            where TValueList : IList<TValue>
        {
            _rhs.ThrowIfNull(nameof(_rhs));
            var result = new Dictionary<TKey, TValueList>();
            foreach (TValue item in _rhs)
            {
                // The key selector runs once per item; a null key makes the dictionary throw.
                TKey key = _keySelector(item);
                // The first item with a new key creates that key's list through the factory, and
                // later items with the same key append to it, so each list keeps source order.
                if (!result.TryGetValue(key, out TValueList list))
                    result.Add(key, list = _listFactory());
                list.Add(item);
            }
            return result;
        }

        #endregion

        #region ToDictionaryAggregate<TKey, TAggregation, TValue>(...)

        /// <summary>
        /// Renvoi une collection parcourable à partir de <param name="_rhs" /> regroupés par <param name="_keySelector" />, en agrégeant les éléments de chaque sac avec <param name="_aggregator" />.
        /// </summary>
        /// <typeparam name="TKey">Type de la clé constituant l'aggrégation</typeparam>
        /// <typeparam name="TAggregation">Type de l'agrégation</typeparam>
        /// <typeparam name="TValue">Type des objets de la collection</typeparam>
        /// <param name="_rhs">Collection parcourable contenant les objets à grouper</param>
        /// <param name="_keySelector">Function anonyme qui envoi la clé du sac auquel appartient l'objet passé en paramètre.</param>
        /// <param name="_aggregator">Function anonyme qui envoi l'aggrégation à ajouter dans les secs</param>
        /// <returns>Un Dictionnaire dont la clé est le résultat de <c>TKey</c> et la valeur le résultat de l'aggrégation</returns>
        public static Dictionary<TKey, TAggregation> ToDictionaryAggregate<TKey, TAggregation, TValue>(this IEnumerable<TValue> _rhs, Func<TValue, TKey> _keySelector, Func<IEnumerable<TValue>, TAggregation> _aggregator)
        {
            _rhs.ThrowIfNull(nameof(_rhs));
            _rhs.ThrowIfNull(nameof(_keySelector));

            // Items are first grouped into one List<TValue> per key, in source order.
            Dictionary<TKey, List<TValue>> list = _rhs.ToDictionaryList<TKey, TValue, List<TValue>>(_keySelector);

            // Each whole group is passed to the aggregator, giving one aggregated value per key.
            return new Selvolia.Collections.Dictionary<TKey, TAggregation>(
                    list.Select(pair => new KeyValuePair<TKey, TAggregation>(pair.Key, _aggregator(pair.Value))));
        }

        #endregion

        /// <summary>
        /// Returns false for null or empty and true as soon as one item is seen, without
        /// enumerating further.
        /// </summary>
        public static bool HasValue<T>(this IEnumerable<T> _rhs)
        {
            if (_rhs != null)
                foreach (T inspecting in _rhs)
                    return true;

            return false;
        }

        /// <summary>
        /// The same rule as the generic version, applied to non-generic sequences.
        /// </summary>
        public static bool HasValue(this IEnumerable _rhs)
        {
            if (_rhs != null)
                foreach (object inspecting in _rhs)
                    return true;

            return false;
        }

        #region Distinct<T, TKey>(this IEnumerable<T> _rhs, Func<T, TKey> _predicate)

        /// <summary>
        /// Renvoi la liste en ayant retiré les doublons selon le prédicat <param name="_predicate" /> donné.
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> _rhs, Func<T, TKey> _predicate)
        {
            // Items are grouped by the selector's key, and each group keeps its first item in
            // source order, so for keys a, b, a the first a-item wins; the result is a
            // materialised list.
            return _rhs.ToDictionaryAggregate(_predicate, list => list.First()).Values.ToList();
        }

        #endregion

        #region OrderBy<T, TKey>(...)

        /// <summary>
        /// Adapts a comparison delegate to IComparer&lt;T&gt; so the Enumerable ordering overloads
        /// that take a comparer can be used.
        /// </summary>
        private class EnumerableFacadeComparer<TSource> : IComparer<TSource>
        {
            private Func<TSource, TSource, int> comparer;

            public EnumerableFacadeComparer(Func<TSource, TSource, int> _comparer)
            {
                comparer = _comparer;
            }

            public int Compare(TSource x, TSource y)
            {
                return comparer(x, y);
            }
        }

        public static IOrderedEnumerable<T> OrderBy<T, TKey>(this IEnumerable<T> _items, Func<T, int, TKey> _keySelector)
        {
            // The counter i hands the selector 0, 1, 2 and so on in the order keys are requested,
            // letting an item's position take part in its key.
            int i = 0;
            return _items.OrderBy(item => _keySelector(item, i++));
        }

        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> _items, IComparer<T> _comparer)
        {
            // Each element is its own key, so the comparer compares the elements directly.
            return _items.OrderBy(t => t, _comparer);
        }

        public static IOrderedEnumerable<T> OrderBy<T>(this IEnumerable<T> _items, Func<T, T, int> _comparer)
        {
            // Goes through the IComparer overload above, which uses each element as its own key.
            return _items.OrderBy(new EnumerableFacadeComparer<T>(_comparer));
        }

        public static IOrderedEnumerable<T> OrderBy<T, TKey>(this IEnumerable<T> _items,
                                                              Func<T, TKey> _keySelector,
                                                              Func<TKey, TKey, int> _comparer)
        {
            return _items.OrderBy(_keySelector, new EnumerableFacadeComparer<TKey>(_comparer));
        }

        public static IOrderedEnumerable<T> OrderBy<T, TKey>(this IEnumerable<T> _items,
                                                              Func<T, int, TKey> _keySelector,
                                                              Func<TKey, TKey, int> _comparer)
        {
            int i = 0;
            // Combines the same positional counter with a key comparer built from the delegate.
            return _items.OrderBy(item => _keySelector(item, i++), new EnumerableFacadeComparer<TKey>(_comparer));
        }

        #endregion

        #region OrderByDescending<T, TKey>(...)

        /// <summary>
        /// The descending versions mirror the OrderBy overloads above, with the same positional
        /// counter and comparer adapter.
        /// </summary>
        public static IOrderedEnumerable<T> OrderByDescending<T, TKey>(this IEnumerable<T> _items, Func<T, int, TKey> _keySelector)
        {
            int i = 0;
            return _items.OrderByDescending(item => _keySelector(item, i++));
        }

        public static IOrderedEnumerable<T> OrderByDescending<T>(this IEnumerable<T> _items, IComparer<T> _comparer)
        {
            return _items.OrderByDescending(t => t, _comparer);
        }

        public static IOrderedEnumerable<T> OrderByDescending<T>(this IEnumerable<T> _items, Func<T, T, int> _comparer)
        {
            return _items.OrderByDescending(new EnumerableFacadeComparer<T>(_comparer));
        }

        public static IOrderedEnumerable<T> OrderByDescending<T, TKey>(this IEnumerable<T> _items,
                                                                        Func<T, TKey> _keySelector,
                                                                        Func<TKey, TKey, int> _comparer)
        {
            return _items.OrderByDescending(_keySelector, new EnumerableFacadeComparer<TKey>(_comparer));
        }

        public static IOrderedEnumerable<T> OrderByDescending<T, TKey>(this IEnumerable<T> _items, Func<T, int, TKey> _keySelector, Func<TKey, TKey, int> _comparer)
        {
            int i = 0;
            return _items.OrderByDescending(item => _keySelector(item, i++), new EnumerableFacadeComparer<TKey>(_comparer));
        }

        #endregion

        #region IndexOf<T>(...)

        /// <summary>
        /// Returns the zero-based position of the first item the predicate accepts, or -1; e.g. the
        /// predicate x &gt; 2 over 1, 3, 5 gives 1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> _items, Func<T, bool> _predicate)
        {
            _items.ThrowIfNull(nameof(_items));
            _predicate.ThrowIfNull(nameof(_predicate));

            int index = 0;

            foreach (T item in _items)
            {
                if (_predicate(item))
                    return index;

                index++;
            }

            return -1;
        }

        #endregion

        public static T[] TakeFrom<T>(this IEnumerable<T> _rhs, int _from)
        {
            // Passing null as the count means every item from _from to the end.
            return TakeFrom(_rhs, _from, null);
        }

        public static T[] TakeFrom<T>(this IEnumerable<T> _rhs, int _from, int _count)
        {
            return TakeFrom(_rhs, _from, (int?)_count);
        }

        /// <summary>
        /// A null source, or a start at or past the end, gives an empty array. Otherwise the length
        /// is whatever remains, capped by _count: five items from 1 with count 2 give min(4, 2) =
        /// 2, the items at positions 1 and 2.
        /// </summary>
        private static T[] TakeFrom<T>(IEnumerable<T> _rhs, int _from, int? _count)
        {
            if (_rhs == null)
                return new T[0];

            if (_from >= _rhs.Count())
                return new T[0];

            int count = _rhs.Count() - _from;

            if (_count.HasValue)
                count = Math.Min(count, _count.Value);

            T[] data = new T[count];

            // Lists are read by index directly; other sequences are walked from the start,
            // skipping the items before _from.
            if (_rhs is IList<T>)
            {
                IList<T> list = _rhs as IList<T>;

                for (int index = _from; index < _from + count; index++)
                    data[index - _from] = list[index];
            }
            else
            {
                int index = 0;

                foreach (T item in _rhs)
                {
                    if (index >= _from)
                    {
                        // With a null _count the lifted comparison is false, so the walk runs to
                        // the end; otherwise it stops after the requested items.
                        if (index >= (_from + _count))
                            break;

                        if (index >= _from)
                            data[index - _from] = item;
                    }

                    index++;
                }
            }

            return data;
        }

        #region Flat<TSource, TResult>(this IEnumerable<TSource> _rhs, Func<TSource, IEnumerable<TResult>> _getter)

        /// <summary>
        /// Applique une projection sur chaque élément de la collection et fusionne le résultat dans une unique collection.
        /// </summary>
        public static IEnumerable<TResult> Flat<TSource, TResult>(this IEnumerable<TSource> _rhs, Func<TSource, IEnumerable<TResult>> _getter)
        {
            // A null source gives null rather than an empty sequence; otherwise the projections
            // are concatenated eagerly in source order.
            if (_rhs == null) return null;

            List<TResult> results = new List<TResult>();

            foreach (TSource item in _rhs)
                foreach (TResult value in _getter(item))
                    results.Add(value);

            return results;
        }

        #endregion

        #region Dispose(this IEnumerable<IDisposable> _rhs)

        /// <summary>
        /// Dispose chacun des éléments de la collection.
        /// </summary>
        /// <param name="_rhs">La collection dont chaque élément est à disposer</param>
        public static void Dispose(this IEnumerable<IDisposable> _rhs)
        {
            // A null collection and null items are skipped; the remaining items are disposed in
            // enumeration order.
            if (_rhs != null)
                foreach (IDisposable item in _rhs)
                    if (item != null)
                        item.Dispose();
        }

        #endregion

        #region Split<T>(this IEnumerable<T> _rhs, ...)

        /// <summary>
        /// Cuts consecutive chunks of _count items with TakeFrom; e.g. five items with _count 2
        /// give chunks starting at 0, 2 and 4, of sizes 2, 2 and 1. The source is counted once and
        /// read again for each chunk.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> _rhs, int _count)
        {
            List<IEnumerable<T>> items = new List<IEnumerable<T>>();
            int length = _rhs.Count();

            for (int start = 0; start < length; start += _count)
                items.Add(_rhs.TakeFrom(start, _count));

            return items;
        }

        /// <summary>
        /// An item accepted by the predicate starts a new chunk and stays at its head: 1, x, 2, 3,
        /// x, 4, with x as the start, gives [1], [x, 2, 3], [x, 4]. The empty-buffer throw can only
        /// happen on the first item, since the buffer is never empty after that.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> _rhs, Func<T, bool> _chunkStartPredicate)
        {
            List<IEnumerable<T>> items = new List<IEnumerable<T>>();
            List<T> buffer = new List<T>();

            foreach (T item in _rhs)
            {
                if (!_chunkStartPredicate(item))
                {
                    buffer.Add(item);

                    continue;
                }

                if (buffer.Count == 0)
                    throw new InvalidOperationException("La collection ne peut être découpée selon le critère.");

                items.Add(buffer.ToArray());

                buffer.Clear();
                buffer.Add(item);
            }

            // The last chunk is always added, so an empty source gives one empty chunk; this chunk
            // is the buffer list itself, not an array copy.
            items.Add(buffer);

            return items;
        }

        /// <summary>
        /// Separator items are dropped, and each one closes the group before it: 1, |, 2, 3, |
        /// gives [1], [2, 3], []. Consecutive separators give empty groups, and an empty source
        /// gives one empty group.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Group<T>(this IEnumerable<T> _rhs, Func<T, bool> _separatorPredicate)
        {
            List<IEnumerable<T>> items = new List<IEnumerable<T>>();
            List<T> buffer = new List<T>();

            foreach (T item in _rhs)
            {
                if (_separatorPredicate(item))
                {
                    items.Add(buffer.ToArray());
                    buffer.Clear();
                }
                else
                    buffer.Add(item);
            }

            items.Add(buffer);

            return items;
        }

        #endregion

        #region Min/Max

        public static T MinOrDefault<T>(this IEnumerable<T> _items, T _defaultValueIfEmpty = default(T))
        {
            T item = _items.FirstOrDefault();

            // The default is returned when the sequence is empty or its first element is null.
            if (item == null || !_items.Any())
                return _defaultValueIfEmpty;

            // Enumerable.Min runs only on a sequence already known to be non-empty; the source is
            // read up to three times.
            return _items.Min();
        }

        public static TResult MinOrDefault<T, TResult>(this IEnumerable<T> _items, TResult _defaultValueIfEmpty, Func<T, TResult> _selector)
        {
            // The null check is on the first source element, not on the selected value, so a null
            // first element gives the default even when later items exist.
            T item = _items.FirstOrDefault();

            if (item == null || !_items.Any())
                return _defaultValueIfEmpty;

            return _items.Min(_selector);
        }

        public static T MaxOrDefault<T>(this IEnumerable<T> _items, T _defaultValueIfEmpty = default(T))
        {
            // Mirrors MinOrDefault with Enumerable.Max and the same checks.
            T item = _items.FirstOrDefault();

            if (item == null || !_items.Any())
                return _defaultValueIfEmpty;

            return _items.Max();
        }

        public static TResult MaxOrDefault<T, TResult>(this IEnumerable<T> _items, TResult _defaultValueIfEmpty, Func<T, TResult> _selector)
        {
            T item = _items.FirstOrDefault();

            if (item == null || !_items.Any())
                return _defaultValueIfEmpty;

            return _items.Max(_selector);
        }

        #endregion

        #region Join

        /// <summary>
        /// Each left item is paired with every right item whose key equals its own, or once with
        /// default(TRight) when none does; e.g. left 1, 2 against right (1, a), (1, b) gives (1,
        /// a), (1, b), (2, default). The query is deferred, so the selectors run when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<TResult> LeftJoin<TLeft, TRight, TKey, TResult>(this IEnumerable<TLeft> _leftItems, IEnumerable<TRight> _rightItems,
              Func<TLeft, TKey> _leftItemKeySelector, Func<TRight, TKey> _rightItemKeySelector, Func<TLeft, TRight, TResult> _resultSelector)
        {
            var leftStuff = _leftItems.Select(leftItem => new
            {
                leftKey = _leftItemKeySelector(leftItem),
                leftItem = leftItem
            });

            var rightStuff = _rightItems.Select(rightItem => new
            {
                rightKey = _rightItemKeySelector(rightItem),
                rightItem = rightItem
            });

            // The group join collects the matching right items for each left item. DefaultIfEmpty
            // adds a null entry for an empty group; since the projected right items are anonymous
            // reference objects, null marks exactly the no-match case.
            IEnumerable<TResult> results =
                from left in leftStuff
                join right in rightStuff on left.leftKey equals right.rightKey
                  into joinResults
                from joinResult in joinResults.DefaultIfEmpty()
                select _resultSelector(left.leftItem, joinResult == null ? default(TRight) : joinResult.rightItem);

            return results;
        }

        public static IEnumerable<TResult> RightJoin<TLeft, TRight, TKey, TResult>(this IEnumerable<TLeft> _leftItems, IEnumerable<TRight> _rightItems,
              Func<TLeft, TKey> _leftItemKeySelector, Func<TRight, TKey> _rightItemKeySelector, Func<TLeft, TRight, TResult> _resultSelector)
            where TLeft : class
        {
            // Swaps the sides and key selectors, then restores argument order in the result
            // selector, so each right item appears with its matching left items or once with null.
            return _rightItems.LeftJoin(_leftItems, _rightItemKeySelector, _leftItemKeySelector, (rightItem, leftItem) => _resultSelector(leftItem, rightItem));
        }

        #endregion

        #region Par split

        /// <summary>
        /// Splits the items into packets of _splitCount, runs the selector on each, and
        /// concatenates the results in packet order; e.g. five items with 2 give three selector
        /// calls on 2, 2 and 1 items.
        /// </summary>
        public static TResult[] SelectBySplitToArray<TItem, TResult>(this IEnumerable<TItem> _items, int _splitCount, Func<IEnumerable<TItem>, IEnumerable<TResult>> _selector)
        {
            List<TResult> results = new List<TResult>();
            IEnumerable<TItem>[] packets = _items.Split(_splitCount).ToArray();

            for (int packet = 0; packet < packets.Length; packet++)
            {
                IEnumerable<TItem> group = packets[packet];

                try
                {
                    // ToArray inside the try forces a deferred selector to run here, so its
                    // failures are caught and reported for this packet.
                    TResult[] packetResult = _selector(group).ToArray();

                    results.AddRange(packetResult);
                }
                catch (Exception ex)
                {
                    // The wrapper names the zero-based packet number, its size and its items
                    // quoted and comma-separated, keeping the original exception as inner.
                    throw new Exception(string.Format("Erreur lors du chargement de {0} éléments pour le packet n° {1}\r\nDonnées du packet : \r\n{2}", group.Count(), packet, group.ToString(",", "'{0}'")), ex);
                }
            }

            return results.ToArray();
        }

        #endregion

        #region Bounds

        public static bool Bounds<T, TValue>(this IEnumerable<T> _this, Func<T, TValue> _valueSelector, out TValue _min, out TValue _max) where TValue : IComparable
        {
            // Returns false when no non-null value was found; the out values then come from
            // Bounds<TValue>.Empty.
            Bounds<TValue> result = _this.Bounds(_valueSelector);

            _min = result.Min;
            _max = result.Max;

            return !result.IsEmpty;
        }

        public static Bounds<TValue> Bounds<T, TValue>(this IEnumerable<T> _this, Func<T, TValue> _valueSelector) where TValue : IComparable
        {
            bool initialized = false;
            TValue result_min = default(TValue);
            TValue result_max = default(TValue);

            foreach (T item in _this)
            {
                TValue value = _valueSelector(item);

                // Null values are skipped, so they never become a bound, and a sequence of only
                // nulls gives Empty.
                if (value == null)
                    continue;

                // The first non-null value seeds both bounds, and strict comparisons keep the
                // earliest of equal values; e.g. 3, null, 1, 5 gives min 1 and max 5.
                if (initialized)
                {
                    if (result_min.CompareTo(value) > 0)
                        result_min = value;

                    if (result_max.CompareTo(value) < 0)
                        result_max = value;
                }
                else
                {
                    initialized = true;
                    result_min = result_max = value;
                }
            }

            if (initialized)
                return new Bounds<TValue>(result_min, result_max);

            return Bounds<TValue>.Empty;
        }

        #endregion

        #region AssertUnique

        public static void AssertUnique<T>(this IEnumerable<T> _this, Func<T, string> _throwMessageBuilder)
        {
            AssertUniqueCore<T, object>(_this, null, _throwMessageBuilder);
        }

        public static void AssertUnique<T, TSelect>(this IEnumerable<T> _this, Func<T, TSelect> _selector, Func<T, string> _throwMessageBuilder)
        {
            AssertUniqueCore(_this, _selector, _throwMessageBuilder);
        }

        /// <summary>
        /// Seen values are kept in a list and checked with Contains, so each item is compared by
        /// Equals against all earlier ones; the message builder gets the item whose value repeats
        /// an earlier one.
        /// </summary>
        private static void AssertUniqueCore<T, TSelect>(this IEnumerable<T> _this, Func<T, TSelect> _selector, Func<T, string> _throwMessageBuilder)
        {
            List<object> items = new List<object>();

            foreach (T item in _this)
            {
                // With no selector the item itself is compared, boxed to object for value types.
                object assertedItem = _selector == null ? (object)item : _selector(item);

                if (items.Contains(assertedItem))
                    throw new InvalidOperationException(_throwMessageBuilder(item));

                items.Add(assertedItem);
            }
        }

        #endregion
    }
}
