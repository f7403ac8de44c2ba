// Stand-in for the Android API: AndroidX (AppCompat widgets, RecyclerView, SwipeRefreshLayout,
// ViewPager, CoordinatorLayout, Core helpers, custom tabs, interpolators) and Google Material
// (FloatingActionButton, AppBarLayout, TabLayout, TextInputLayout, Snackbar). A RecyclerView asks
// its adapter for one view holder per item (OnCreateViewHolder, OnBindViewHolder) and keeps the
// rows as its children, rebuilding them on the UI queue when the adapter notifies a change, so
// that a caller can read and tap rows. Snackbars are recorded in AndroidHost.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public AppCompatTextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public AppCompatEditText(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public AppCompatButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public AppCompatImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context) { }
        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context) : base(context) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayoutCompat : ViewGroup
    {
        public LinearLayoutCompat(Context context) : base(context) { }
        public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayoutCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class SearchView : LinearLayoutCompat
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Query { get; private set; }
        /// <summary>
        /// The submit flag is ignored and only the text is stored, unlike AndroidX, where passing
        /// true also submits the query to the query listener.
        /// </summary>
        public void SetQuery(string query, bool submit) => Query = query;
    }

    public class Toolbar : ViewGroup
    {
        string title;
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public string Title { get => title; set => SetField(ref title, value); }
        public int ContentInsetLeft { get; private set; }
        public int ContentInsetRight { get; private set; }
        public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight) { ContentInsetLeft = contentInsetLeft; ContentInsetRight = contentInsetRight; }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int ScrollY { get; private set; }
        /// <summary>
        /// The x argument is ignored and y is stored at once, with no animation and no clamping to
        /// the content height, unlike AndroidX, which scrolls smoothly within the scrollable range.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollY = y;
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;
        ItemAnimator itemAnimator;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        bool layoutPending;
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RecyclerView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public bool HasFixedSize { get; set; }
        public void SetItemAnimator(ItemAnimator animator) => itemAnimator = animator;
        public ItemAnimator GetItemAnimator() => itemAnimator;
        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; if (layout != null) layout.RecyclerView = this; }
        public LayoutManager GetLayoutManager() => layoutManager;
        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter value)
        {
            adapter?.Observers.Remove(this);
            adapter = value;
            adapter?.Observers.Add(this);
            RemoveAllRows();
            RequestRows();
        }

        /// <summary>The item view holders, one per adapter position, built and bound now if a change is pending.</summary>
        public IReadOnlyList<ViewHolder> Rows
        {
            get
            {
                if (layoutPending) LayoutRows();
                return holders.ToList();
            }
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < Rows.Count ? holders[position] : null;

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);
        public void ClearOnScrollListeners() => scrollListeners.Clear();
        public void ScrollToPosition(int position) { layoutManager?.ScrollToPosition(position); }
        public void SmoothScrollToPosition(int position) => ScrollToPosition(position);
        /// <summary>
        /// Only the listeners are called, with the given distances, and no row moves, unlike
        /// AndroidX, which scrolls the content and reports the distance actually consumed.
        /// </summary>
        public void ScrollBy(int x, int y) { foreach (var l in scrollListeners.ToList()) l.OnScrolled(this, x, y); }
        public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);

        internal void RequestRows()
        {
            if (layoutPending) return;
            layoutPending = true;
            AndroidHost.Post(() => { if (layoutPending) LayoutRows(); });
        }

        void RemoveAllRows()
        {
            foreach (var h in holders) h.Position = -1;
            holders.Clear();
            RemoveAllViews();
        }

        /// <summary>Builds and binds the rows: a holder of the same view type is bound again, else a new one is created.</summary>
        void LayoutRows()
        {
            layoutPending = false;
            var count = adapter?.ItemCount ?? 0;
            var old = holders.ToList();
            RemoveAllRows();
            // Every item gets its own holder and child view, unlike AndroidX, which creates only
            // the rows that fit on screen and recycles them while scrolling.
            for (int i = 0; i < count; i++)
            {
                var type = adapter.GetItemViewType(i);
                var holder = i < old.Count && old[i].ItemViewType == type ? old[i] : adapter.OnCreateViewHolder(this, type);
                holder.ItemViewType = type;
                holder.Position = i;
                if (holder.ItemView.Parent is ViewGroup p && p != this) p.RemoveView(holder.ItemView);
                holders.Add(holder);
                AddView(holder.ItemView);
                adapter.OnBindViewHolder(holder, i);
            }
            foreach (var l in scrollListeners.ToList()) l.OnScrolled(this, 0, 0);
        }

        internal void RebindRange(int start, int count)
        {
            if (layoutPending) return;
            for (int i = start; i < start + count && i < holders.Count; i++)
            {
                if (adapter.GetItemViewType(i) != holders[i].ItemViewType) { RequestRows(); return; }
                adapter.OnBindViewHolder(holders[i], i);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();
            protected Adapter() { }
            protected Adapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;
            public bool HasStableIds { get; set; }
            public void NotifyDataSetChanged() { foreach (var o in Observers) o.RequestRows(); }
            public void NotifyItemChanged(int position) { foreach (var o in Observers) o.RebindRange(position, 1); }
            public void NotifyItemRangeChanged(int positionStart, int itemCount) { foreach (var o in Observers) o.RebindRange(positionStart, itemCount); }
            /// <summary>
            /// Each insert, remove and move notice rebuilds all rows, unlike AndroidX, which
            /// updates only the affected range and animates it.
            /// </summary>
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();
            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => NotifyDataSetChanged();
            public void NotifyItemMoved(int fromPosition, int toPosition) => NotifyDataSetChanged();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            public View ItemView { get; }
            internal int Position { get; set; } = -1;
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public int BindingAdapterPosition => Position;
            public int ItemViewType { get; internal set; }
            /// <summary>
            /// This is always -1 here, unlike AndroidX, which returns the adapter's GetItemId when
            /// the adapter has stable ids.
            /// </summary>
            public long ItemId => -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public RecyclerView RecyclerView { get; internal set; }
            public int FirstVisiblePosition { get; protected set; }
            public virtual void ScrollToPosition(int position) => FirstVisiblePosition = Math.Max(0, position);
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
        }

        public abstract class ItemAnimator : Java.Lang.Object { }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }
    }

    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
        public bool SupportsChangeAnimations { get; set; } = true;
    }

    public class DefaultItemAnimator : SimpleItemAnimator { }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Context = context; Orientation = orientation; ReverseLayout = reverseLayout; }
        public Context Context { get; }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public int FindFirstVisibleItemPosition() => ItemCount == 0 ? -1 : Math.Min(FirstVisiblePosition, ItemCount - 1);
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        /// <summary>
        /// Every item counts as visible, so this gives the last item's position, unlike AndroidX,
        /// which gives the last row actually on screen.
        /// </summary>
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        /// <summary>
        /// The offset is ignored, unlike AndroidX, which places the item that many pixels from the
        /// start edge.
        /// </summary>
        public void ScrollToPositionWithOffset(int position, int offset) => ScrollToPosition(position);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; Orientation = orientation; }
        public int SpanCount { get; }
        public int Orientation { get; }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        bool refreshing;
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get => refreshing; set => SetField(ref refreshing, value); }
        public event EventHandler Refresh;
        public int[] ColorSchemeResources { get; private set; }
        public void SetColorSchemeResources(params int[] colorResIds) => ColorSchemeResources = colorResIds;

        /// <summary>A pull-to-refresh gesture: shows the spinner and raises Refresh (when enabled).</summary>
        public bool PerformRefresh()
        {
            if (!Enabled) return false;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event EventHandler Changed;
        public abstract int Count { get; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A pager: each page of a fragment adapter gets its fragment view (all pages are created at once).</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int currentItem;
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                // Only a FragmentStatePagerAdapter gets pages, so any other adapter leaves the
                // pager empty, and the adapter's NotifyDataSetChanged does not rebuild pages here,
                // unlike AndroidX, which asks any adapter for its pages and refreshes them on that
                // notice.
                adapter = value;
                RemoveAllViews();
                if (adapter is AndroidX.Fragment.App.FragmentStatePagerAdapter fragments)
                {
                    var activity = Context as AndroidX.Fragment.App.FragmentActivity;
                    for (int i = 0; i < fragments.Count; i++)
                    {
                        var page = new FrameLayout(Context);
                        AddView(page);
                        var fragment = fragments.GetItem(i);
                        activity?.SupportFragmentManager.Fragments.Add(fragment);
                        fragment.AttachTo(activity, page);
                    }
                    ShowCurrentPage();
                }
            }
        }

        /// <summary>Only the current page is on screen; the others wait beside it.</summary>
        void ShowCurrentPage()
        {
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Visibility = i == currentItem ? ViewStates.Visible : ViewStates.Gone;
        }

        public int CurrentItem { get => currentItem; set => SetCurrentItem(value, false); }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // An item out of range is ignored here, unlike AndroidX, which clamps it to the first
            // or last page; smoothScroll is also ignored, and the switch is immediate.
            if (adapter == null || item < 0 || item >= adapter.Count || item == currentItem) return;
            currentItem = item;
            ShowCurrentPage();
            RaisePropertyChanged(nameof(CurrentItem));
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            PageChanged?.Invoke(this, item);
        }

        internal event EventHandler<int> PageChanged;

        /// <summary>The view of page <paramref name="position"/>.</summary>
        public View GetPage(int position) => GetChildAt(position);
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>A colour resource as ARGB: values/colors.xml of the app's resources when it has it, else grey.</summary>
        public static int GetColor(Context context, int id) => ColorTable.Get(id).ToArgb();
        public static Drawable GetDrawable(Context context, int id) => new ResourceDrawable(id);
        /// <summary>
        /// Every permission is granted unless it is named in AndroidHost.DeniedPermissions, unlike
        /// Android, where the result depends on the manifest and on what the user granted.
        /// </summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
            AndroidHost.DeniedPermissions.Contains(permission) ? Android.Content.PM.Permission.Denied : Android.Content.PM.Permission.Granted;
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// The file's path is appended to the authority and "/files" without any check, unlike
        /// AndroidX, which maps the file through the provider's configured paths and throws
        /// IllegalArgumentException when the file lies outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/files" + file.AbsolutePath.Replace('\\', '/'));
    }

    internal static class ColorTable
    {
        static Dictionary<string, Color> colors;
        public static Color Get(int id)
        {
            if (colors == null)
            {
                colors = new Dictionary<string, Color>();
                var folder = global::Android.Content.Res.ResourceTable.ResourcesFolder;
                var file = folder == null ? null : System.IO.Path.Combine(folder, "values", "colors.xml");
                if (file != null && System.IO.File.Exists(file))
                    foreach (var e in System.Xml.Linq.XDocument.Load(file).Root.Elements("color"))
                        try { colors[(string)e.Attribute("name")] = Color.ParseColor(e.Value.Trim()); } catch (ArgumentException) { }
            }
            var name = global::Android.Content.Res.ResourceTable.NameOf("color", id);
            return name != null && colors.TryGetValue(name, out var c) ? c : Color.Gray;
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public class ResourcesCompat : Java.Lang.Object
    {
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => new ResourceDrawable(id);
    }
}

namespace AndroidX.Core.View
{
    public class ViewCompat : Java.Lang.Object
    {
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
    }
}

namespace AndroidX.Core.Util
{
    /// <summary>The app imports this namespace; it uses no member of it.</summary>
    public class Pair : Java.Lang.Object { }
}

namespace AndroidX.Interpolator.View.Animation
{
    public class FastOutSlowInInterpolator : Java.Lang.Object, Android.Views.Animations.IInterpolator { }
}

namespace AndroidX.Browser.CustomTabs
{
    /// <summary>A browser tab: launching it records an ACTION_VIEW intent for another app.</summary>
    public class CustomTabsIntent : Java.Lang.Object
    {
        public Intent Intent { get; } = new Intent(Intent.ActionView);
        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            Intent.SetData(url);
            context.StartActivity(Intent);
        }

        public class Builder : Java.Lang.Object
        {
            public int ToolbarColor { get; private set; }
            public Builder SetToolbarColor(int color) { ToolbarColor = color; return this; }
            /// <summary>
            /// The toolbar colour set on the builder is not carried into the built intent, unlike
            /// AndroidX, which passes it to the browser as an extra.
            /// </summary>
            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>Children read app:layout_scrollFlags ("scroll|enterAlways").</summary>
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            int flags = 0;
            foreach (string flag in (attrs?.GetValue(null, "layout_scrollFlags") ?? "").Split('|'))
                flags |= flag.Trim() == "scroll" ? LayoutParams.ScrollFlagScroll : flag.Trim() == "enterAlways" ? LayoutParams.ScrollFlagEnterAlways : 0;
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) { ScrollFlags = flags };
        }

        public new class LayoutParams : LinearLayout.LayoutParamsBase
        {
            public const int ScrollFlagScroll = 1;
            public const int ScrollFlagEnterAlways = 4;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public int ScrollFlags { get; set; }
        }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs over a ViewPager: selecting a tab selects the page and calls the listener.</summary>
    public class TabLayout : FrameLayout
    {
        readonly List<Tab> tabs = new List<Tab>();
        IOnTabSelectedListener listener;
        AndroidX.ViewPager.Widget.ViewPager pager;
        int selected = -1;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
            void OnTabReselected(Tab tab);
        }

        public class Tab : Java.Lang.Object
        {
            internal Tab(TabLayout parent, int position, string text) { Parent = parent; Position = position; Text = text; }
            public TabLayout Parent { get; }
            public int Position { get; }
            public string Text { get; set; }
            public void Select() => Parent.SelectTab(Position);
        }

        public int TabCount => tabs.Count;
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        public int SelectedTabPosition => selected;
        public void SetOnTabSelectedListener(IOnTabSelectedListener l) => listener = l;
        /// <summary>
        /// This replaces the single listener, unlike Material, which adds it to a list so that
        /// every registered listener is called.
        /// </summary>
        public void AddOnTabSelectedListener(IOnTabSelectedListener l) => listener = l;

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            pager = viewPager;
            tabs.Clear();
            var adapter = viewPager?.Adapter;
            for (int i = 0; i < (adapter?.Count ?? 0); i++)
                tabs.Add(new Tab(this, i, adapter.GetPageTitleFormatted(i)?.ToString()));
            selected = tabs.Count > 0 ? viewPager.CurrentItem : -1;
            // The tabs follow the pager: a page shown by the app selects its tab, as a swipe does.
            if (viewPager != null)
                viewPager.PageChanged += (s, position) => { if (pager == viewPager) SelectTab(position); };
        }

        internal void SelectTab(int position)
        {
            if (position < 0 || position >= tabs.Count) return;
            if (position == selected) { listener?.OnTabReselected(tabs[position]); return; }
            if (selected >= 0) listener?.OnTabUnselected(tabs[selected]);
            selected = position;
            pager?.SetCurrentItem(position, true);
            listener?.OnTabSelected(tabs[position]);
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        string hint, error;
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { hint = global::Android.Content.Res.ResourceTable.ResolveText(attrs?.GetValue("android", "hint")); }
        public string Hint { get => hint; set => SetField(ref hint, value); }
        public string Error { get => error; set => SetField(ref error, value); }
        public bool ErrorEnabled { get; set; }
    }

    public class TextInputEditText : AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.Snackbar
{
    /// <summary>A snackbar: its view holds a text and an action button (ids snackbar_text, snackbar_action); shown ones are recorded in AndroidHost.Snackbars.</summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthShort = -1;
        public const int LengthLong = 0;
        public const int LengthIndefinite = -2;
        readonly TextView text;
        readonly Button action;
        Action<View> onAction;

        Snackbar(View parent, string message, int duration)
        {
            Parent = parent;
            Duration = duration;
            var layout = new LinearLayout(parent.Context);
            text = new AndroidX.AppCompat.Widget.AppCompatTextView(parent.Context) { Id = global::Android.Content.Res.ResourceTable.IdOf("id", "snackbar_text"), Text = message ?? "" };
            action = new AndroidX.AppCompat.Widget.AppCompatButton(parent.Context) { Id = global::Android.Content.Res.ResourceTable.IdOf("id", "snackbar_action"), Visibility = ViewStates.Gone };
            action.Click += (s, e) => { onAction?.Invoke(action); Dismiss(); };
            layout.AddView(text);
            layout.AddView(action);
            View = layout;
        }

        public View Parent { get; }
        public View View { get; }
        public int Duration { get; set; }
        public string Text => text.Text;
        public string ActionText => action.Visibility == ViewStates.Visible ? action.Text : null;
        public bool IsShown { get; private set; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);
        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString(), duration);

        public Snackbar SetAction(string text, Action<View> clickHandler)
        {
            action.Text = text ?? "";
            action.Visibility = ViewStates.Visible;
            onAction = clickHandler;
            return this;
        }

        public Snackbar SetActionTextColor(Color color) { action.SetTextColor(color); return this; }
        /// <summary>
        /// The snackbar stays shown until it is dismissed, whatever Duration says, unlike Material,
        /// which hides it after the short or long timeout.
        /// </summary>
        public void Show() { IsShown = true; AndroidHost.Snackbars.Add(this); }
        public void Dismiss() => IsShown = false;

        /// <summary>Presses the action button (AndroidHost.Tap on it does the same).</summary>
        public bool PressAction() => IsShown && action.Visibility == ViewStates.Visible && action.PerformClick();
        public override string ToString() => Text;
    }
}
