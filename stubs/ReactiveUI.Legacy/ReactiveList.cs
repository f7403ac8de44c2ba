// Stand-in for ReactiveUI.Legacy.ReactiveList<T> (absent from the ReactiveUI versions the registry
// serves): an ObservableCollection<T>, so every change raises INotifyCollectionChanged (and
// PropertyChanged for Count and Item[]), with the range, search and iteration members the app
// calls, and Changed: the same change notifications as an IObservable.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace ReactiveUI.Legacy
{
    public class ReactiveList<T> : ObservableCollection<T>
    {
        readonly ChangeObservable changed = new ChangeObservable();

        public ReactiveList()
        {
        }

        /// <summary>A list holding a copy of <paramref name="items"/> (none when null).</summary>
        public ReactiveList(IEnumerable<T> items) : base(items ?? Enumerable.Empty<T>())
        {
        }

        /// <summary>Every collection change, as it is raised through CollectionChanged.</summary>
        public IObservable<NotifyCollectionChangedEventArgs> Changed => changed;

        /// <summary>Appends the items, raising one Add notification for all of them.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            InsertRange(Count, items);
        }

        /// <summary>Inserts the items at <paramref name="index"/>, raising one Add notification for all of them.</summary>
        public void InsertRange(int index, IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (index < 0 || index > Count)
                throw new ArgumentOutOfRangeException(nameof(index));
            CheckReentrancy();
            var added = items.ToList();
            if (added.Count == 0)
                return;
            for (int i = 0; i < added.Count; i++)
                Items.Insert(index + i, added[i]);
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, index));
        }

        /// <summary>Removes <paramref name="count"/> items from <paramref name="index"/> (as List&lt;T&gt;.RemoveRange), raising one Remove notification.</summary>
        public void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(nameof(index));
            if (count < 0)
                throw new ArgumentOutOfRangeException(nameof(count));
            if (Count - index < count)
                throw new ArgumentException("index and count do not denote a range of items in the list.");
            CheckReentrancy();
            if (count == 0)
                return;
            var removed = new List<T>(count);
            for (int i = 0; i < count; i++)
            {
                removed.Add(Items[index]);
                Items.RemoveAt(index);
            }
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed, index));
        }

        /// <summary>Removes the first occurrence of each of <paramref name="items"/>, raising one Reset notification when any was removed.</summary>
        public void RemoveAll(IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            CheckReentrancy();
            var toRemove = items.ToList();
            bool any = false;
            foreach (var item in toRemove)
                any |= Items.Remove(item);
            if (any)
                RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>The index of the first item matching <paramref name="predicate"/>, or -1.</summary>
        public int IndexOf(Func<T, bool> predicate)
        {
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));
            for (int i = 0; i < Count; i++)
            {
                if (predicate(this[i]))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Searches the (sorted) list as List&lt;T&gt;.BinarySearch does: the index of the item, or
        /// the bitwise complement of the index where it would be inserted.
        /// </summary>
        public int BinarySearch(T item, IComparer<T> comparer)
        {
            comparer = comparer ?? Comparer<T>.Default;
            int low = 0, high = Count - 1;
            while (low <= high)
            {
                int middle = low + ((high - low) >> 1);
                int order = comparer.Compare(this[middle], item);
                if (order == 0)
                    return middle;
                if (order < 0)
                    low = middle + 1;
                else
                    high = middle - 1;
            }
            return ~low;
        }

        /// <summary>Runs <paramref name="action"/> on each item (of a snapshot taken first).</summary>
        public void ForEach(Action<T> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            foreach (var item in this.ToList())
                action(item);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            changed.Publish(e);
        }

        void RaiseChanged(NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(e);
        }

        // The observers of Changed; Subscribe returns the handle that removes its observer.
        sealed class ChangeObservable : IObservable<NotifyCollectionChangedEventArgs>
        {
            readonly object sync = new object();
            IObserver<NotifyCollectionChangedEventArgs>[] observers = Array.Empty<IObserver<NotifyCollectionChangedEventArgs>>();

            public IDisposable Subscribe(IObserver<NotifyCollectionChangedEventArgs> observer)
            {
                if (observer == null)
                    throw new ArgumentNullException(nameof(observer));
                lock (sync)
                    observers = observers.Concat(new[] { observer }).ToArray();
                return new Subscription(this, observer);
            }

            public void Publish(NotifyCollectionChangedEventArgs e)
            {
                foreach (var observer in observers)
                    observer.OnNext(e);
            }

            void Unsubscribe(IObserver<NotifyCollectionChangedEventArgs> observer)
            {
                lock (sync)
                {
                    var list = observers.ToList();
                    list.Remove(observer);
                    observers = list.ToArray();
                }
            }

            sealed class Subscription : IDisposable
            {
                ChangeObservable owner;
                readonly IObserver<NotifyCollectionChangedEventArgs> observer;

                public Subscription(ChangeObservable owner, IObserver<NotifyCollectionChangedEventArgs> observer)
                {
                    this.owner = owner;
                    this.observer = observer;
                }

                public void Dispose()
                {
                    owner?.Unsubscribe(observer);
                    owner = null;
                }
            }
        }
    }
}
