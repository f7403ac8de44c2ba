using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// The index column beside an alphabetical list (a C# port of the "sticky-index" library): it
    /// holds one section letter per row of the list and shows the letter of the row at the top,
    /// following the list's scrolling. It publishes the list's scroll to its subscribers (the fast
    /// scroller).
    /// </summary>
    public class StickyIndex : RelativeLayout, Publisher
    {
        readonly List<Subscriber> subscribers = new List<Subscriber>();
        readonly IndexColumn index;

        public StickyIndex(Context context) : this(context, null) { }
        public StickyIndex(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            index = new IndexColumn();
            subscribers.Add(index);
        }

        /// <summary>The section letters of each row of an adapter.</summary>
        public static char[] GenerateData(IStickyIndexAdapter adapter)
        {
            var data = new char[adapter.ItemCount];
            for (int i = 0; i < data.Length; i++)
            {
                var text = adapter.GetSectionText(i);
                data[i] = string.IsNullOrEmpty(text) ? ' ' : char.ToUpperInvariant(text[0]);
            }
            return data;
        }

        /// <summary>The height of one index row, in pixels.</summary>
        public int RowHeight => DimensionHelper.DpToPx(72);

        public IndexColumn getStickyIndex() => index;

        public void setDataSet(char[] data) => index.SetData(data);

        /// <summary>Follows the list's scrolling and passes it on to the subscribers.</summary>
        public void setOnScrollListener(RecyclerView recyclerView) => recyclerView.AddOnScrollListener(new ScrollForwarder(this));

        public void subscribeForScrollListener(Subscriber subscriber) => Register(subscriber);

        public void setPaddingBottom(int paddingBottom) => SetPadding(PaddingLeft, PaddingTop, PaddingRight, paddingBottom);

        public void Register(Subscriber newObserver) { if (!subscribers.Contains(newObserver)) subscribers.Add(newObserver); }
        public void Unregister(Subscriber existentObserver) => subscribers.Remove(existentObserver);
        public void NotifySubscribers(RecyclerView rv, int dx, int dy) { foreach (var s in subscribers.ToList()) s.Update(rv, dx, dy); }

        /// <summary>The letters, and the one shown for the list's first visible row.</summary>
        public class IndexColumn : Java.Lang.Object, Subscriber
        {
            public char[] Data { get; private set; } = Array.Empty<char>();
            /// <summary>The letter of the section at the top of the list (a space when none).</summary>
            public char CurrentSection { get; private set; } = ' ';
            /// <summary>The distinct letters, in list order, as the column lists them.</summary>
            public IReadOnlyList<char> Letters => Data.Where(c => c != ' ').Distinct().ToList();

            public void SetData(char[] data)
            {
                Data = data ?? Array.Empty<char>();
                CurrentSection = Data.Length > 0 ? Data[0] : ' ';
            }

            public void Update(RecyclerView rv, float dx, float dy)
            {
                var first = (rv?.GetLayoutManager() as LinearLayoutManager)?.FindFirstVisibleItemPosition() ?? 0;
                CurrentSection = first >= 0 && first < Data.Length ? Data[first] : ' ';
            }
        }

        class ScrollForwarder : RecyclerView.OnScrollListener
        {
            readonly StickyIndex owner;
            public ScrollForwarder(StickyIndex owner) { this.owner = owner; }
            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy) => owner.NotifySubscribers(recyclerView, dx, dy);
        }
    }

    /// <summary>
    /// The handle beside a long list: dragging it to a fraction of its height scrolls the list
    /// to the matching row and shows that row's bubble text; it follows the list's scrolling.
    /// </summary>
    public class FastScroller : LinearLayout, Subscriber
    {
        RecyclerView recyclerView;
        Subscriber stickyIndex;

        public FastScroller(Context context) : base(context) { }
        public FastScroller(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int RowHeight { get; private set; }
        public bool SmoothScroll { get; private set; }
        /// <summary>The bubble text of the row the handle points at.</summary>
        public string BubbleText { get; private set; }
        /// <summary>The handle's position, from 0 (top) to 1 (bottom).</summary>
        public float HandlePosition { get; private set; }

        public void SetRecyclerView(RecyclerView rv, int rowHeight, bool smoothScroll)
        {
            recyclerView = rv;
            RowHeight = rowHeight;
            SmoothScroll = smoothScroll;
        }

        public void SetStickyIndex(Subscriber index) => stickyIndex = index;

        /// <summary>A drag of the handle to <paramref name="fraction"/> of the list.</summary>
        public void ScrollTo(float fraction)
        {
            var count = recyclerView?.GetAdapter()?.ItemCount ?? 0;
            if (count == 0) return;
            var position = Math.Min(count - 1, Math.Max(0, (int)(fraction * count)));
            recyclerView.ScrollToPosition(position);
            Show(position, count);
            stickyIndex?.Update(recyclerView, 0, 0);
        }

        public void Update(RecyclerView rv, float dx, float dy)
        {
            var count = rv?.GetAdapter()?.ItemCount ?? 0;
            var first = (rv?.GetLayoutManager() as LinearLayoutManager)?.FindFirstVisibleItemPosition() ?? 0;
            if (count > 0 && first >= 0) Show(first, count);
        }

        void Show(int position, int count)
        {
            HandlePosition = count <= 1 ? 0 : (float)position / (count - 1);
            BubbleText = (recyclerView?.GetAdapter() as IStickyIndexAdapter)?.GetFastScrollBubleText(position);
        }
    }

    /// <summary>
    /// A vertical list layout that pins the header of the section at the top: the header positions
    /// come from the adapter (IsSticky), and Reset reads them again after the data changed.
    /// </summary>
    public class StickyLayoutManager : LinearLayoutManager
    {
        readonly IStickyHeaderHandler handler;

        public StickyLayoutManager(Context context, IStickyHeaderHandler headerHandler) : base(context, Vertical, false)
        {
            handler = headerHandler;
            Reset();
        }

        public IReadOnlyList<int> HeaderPositions { get; private set; } = Array.Empty<int>();

        /// <summary>The header over the first visible row, or -1.</summary>
        public int StickyHeaderPosition
        {
            get
            {
                var first = FindFirstVisibleItemPosition();
                return HeaderPositions.Where(p => p <= first).DefaultIfEmpty(-1).Max();
            }
        }

        public void Reset()
        {
            if (handler == null) { HeaderPositions = Array.Empty<int>(); return; }
            HeaderPositions = Enumerable.Range(0, handler.ItemCount).Where(handler.IsSticky).ToList();
        }
    }
}
