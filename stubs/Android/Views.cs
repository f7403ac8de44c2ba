// Stand-in for the Android API: Android.Views. Views keep their state (Visibility, Enabled,
// Alpha, Tag, focus, size) and raise INotifyPropertyChanged, so the app's ReactiveUI bindings
// see changes; Click is raised by PerformClick (AndroidHost.Tap). ViewGroups hold children and
// FindViewById searches the tree. Animations apply their end values at once. Menus record their
// items so that a caller can pick one (AndroidHost.PickMenuItem).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

    [Flags]
    public enum SoftInput { AdjustResize = 16, AdjustPan = 32, StateHidden = 2 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024, TranslucentStatus = 0x4000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

    public enum Keycode { Back = 4, Menu = 82, Enter = 66, Del = 67 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(int action, Keycode code) { KeyCode = code; }
        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        /// <summary>
        /// The position is always 0 here, where Android gives the touch point.
        /// </summary>
        public float GetX() => 0;
        public float GetY() => 0;
    }

    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner = null) : base(message, inner) { }
    }

    public interface IViewParent : IJavaObject { }

    public class View : Java.Lang.Object, INotifyPropertyChanged
    {
        ViewStates visibility = ViewStates.Visible;
        bool enabled = true;
        float alpha = 1f;
        Java.Lang.Object tag;
        ViewGroup.LayoutParams layoutParameters;
        IOnClickListener clickListener;
        ViewTreeObserver treeObserver;
        bool focused;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { ApplyAttributes(attrs); }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        /// <summary>
        /// This constructor leaves Context null, unlike the Android binding, where the view's
        /// context comes from the Java object.
        /// </summary>
        public View(IntPtr handle, JniHandleOwnership transfer) { }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(name);
            return true;
        }

        public Context Context { get; private set; }
        public virtual int Id { get; set; }
        public IViewParent Parent { get; internal set; }
        /// <summary>The activity whose window holds this view tree (set on the content root).</summary>
        internal Activity AttachedActivity { get; set; }

        public ViewStates Visibility { get => visibility; set => SetField(ref visibility, value); }
        public bool Enabled { get => enabled; set => SetField(ref enabled, value); }
        public float Alpha { get => alpha; set => SetField(ref alpha, value); }
        public Java.Lang.Object Tag { get => tag; set => SetField(ref tag, value); }
        /// <summary>
        /// Views are clickable by default here; a plain Android View is not.
        /// </summary>
        public bool Clickable { get; set; } = true;
        public bool LongClickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Rotation { get; set; }
        public float Elevation { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Measured sizes are just the current Width and Height; no measure pass runs.
        /// </summary>
        public int MeasuredHeight => Height;
        public int MeasuredWidth => Width;
        public int MinimumHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Drawable Background { get; set; }
        public Color? BackgroundColor { get; private set; }
        /// <summary>
        /// A new token is returned on every call and never null, unlike Android, which gives null
        /// while the view is not attached to a window.
        /// </summary>
        public IBinder WindowToken => new IBinder();
        public ViewGroup.LayoutParams LayoutParameters
        {
            // Never null: a view without params gets WrapContent by WrapContent here, unlike
            // Android, which returns null until params are set.
            get => layoutParameters ??= new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            set => layoutParameters = value;
        }
        public ViewTreeObserver ViewTreeObserver => treeObserver ??= new ViewTreeObserver(this);
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public bool IsFocused => focused;
        public bool HasFocus => focused;

        /// <summary>True when this view and its ancestors are visible.</summary>
        public bool IsShownOnScreen
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                    if (v.Visibility != ViewStates.Visible) return false;
                return true;
            }
        }
        public bool IsShown => IsShownOnScreen;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public void SetOnClickListener(IOnClickListener listener) => clickListener = listener;

        /// <summary>A tap: raises Click and the click listener when the view is enabled.</summary>
        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            // A disabled view does nothing and returns false, and both the Click event and the
            // listener run, unlike the Android binding, where Click and SetOnClickListener share
            // one listener and performClick does not check Enabled.
            var handled = Click != null || clickListener != null;
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            if (!Enabled || LongClick == null) return false;
            var args = new LongClickEventArgs(true);
            LongClick(this, args);
            return args.Handled;
        }

        public virtual bool RequestFocus()
        {
            if (!Focusable) return false;
            var previous = RootView.FindFocus();
            if (previous == this) return true;
            previous?.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public virtual void ClearFocus() { if (focused) SetFocused(false); }

        void SetFocused(bool value)
        {
            focused = value;
            OnFocusChanged(value);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(value));
        }

        protected virtual void OnFocusChanged(bool gainFocus) { }

        public virtual View FindFocus() => focused ? this : null;

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => Cast<T>(FindViewTraversal(id), id);

        protected internal virtual View FindViewTraversal(int id) => id != 0 && Id == id ? this : null;

        /// <summary>FindViewById&lt;T&gt;: null when absent, InvalidCastException when the view is of another class (as JavaCast).</summary>
        internal static T Cast<T>(View view, int id) where T : View
        {
            if (view == null || view is T) return (T)view;
            throw new InvalidCastException($"View '{Android.Content.Res.ResourceTable.NameOf("id", id) ?? id.ToString()}' is a {view.GetType().FullName}, not a {typeof(T).FullName}.");
        }

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root, root != null);

        public void SetBackgroundColor(Color color) { BackgroundColor = color; Background = new ColorDrawable(color); }
        public void SetBackgroundResource(int resid) { BackgroundResource = resid; }
        public int BackgroundResource { get; private set; }
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void Invalidate() { }
        public void RequestLayout() { }
        public bool Post(Action action) { AndroidHost.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) => new Android.OS.Handler().PostDelayed(action, delayMillis);
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
        public void SetVisibility(ViewStates visibility) => Visibility = visibility;

        protected virtual void DispatchDraw(Canvas canvas) { }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual void DrawableHotspotChanged(float x, float y) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        /// <summary>
        /// Width and Height are set at once; on Android measuring only sets the measured size and
        /// the layout pass sets the real size.
        /// </summary>
        protected void SetMeasuredDimension(int width, int height) { Width = width; Height = height; }

        /// <summary>Reads the android: attributes every view has (id, visibility, enabled, alpha, tag, size).</summary>
        void ApplyAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var id = attrs.GetValue("android", "id");
            if (id != null)
            {
                var slash = id.IndexOf('/');
                Id = id.StartsWith("@android:id/") ? Android.Content.Res.ResourceTable.IdOf("id", id.Substring(slash + 1)) : Android.Content.Res.ResourceTable.IdOf("id", id.Substring(slash + 1));
            }
            switch (attrs.GetValue("android", "visibility"))
            {
                case "gone": visibility = ViewStates.Gone; break;
                case "invisible": visibility = ViewStates.Invisible; break;
            }
            if (attrs.GetValue("android", "enabled") == "false") enabled = false;
            if (float.TryParse(attrs.GetValue("android", "alpha"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var a)) alpha = a;
            var tagText = attrs.GetValue("android", "tag");
            if (tagText != null) tag = Android.Content.Res.ResourceTable.ResolveText(tagText);
            if (attrs.GetValue("android", "focusable") == "false") Focusable = false;
            layoutParameters = new ViewGroup.LayoutParams(Dimension(attrs.GetValue("android", "layout_width")), Dimension(attrs.GetValue("android", "layout_height")));
        }

        static int Dimension(string value) => value switch
        {
            null => ViewGroup.LayoutParams.WrapContent,
            "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            _ => int.TryParse(new string(value.TakeWhile(char.IsDigit).ToArray()), out var n) ? n : ViewGroup.LayoutParams.WrapContent,
        };

        public override string ToString() => $"{GetType().Name}#{Android.Content.Res.ResourceTable.NameOf("id", Id) ?? Id.ToString()}";
    }

    public class IBinder : Java.Lang.Object { }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public IReadOnlyList<View> Children => children;
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        public virtual void AddView(View child, LayoutParams lp) { child.LayoutParameters = lp; AddView(child); }

        /// <summary>The layout parameters a child inflated in this group gets from its XML attributes.</summary>
        public virtual LayoutParams GenerateLayoutParams(Android.Util.IAttributeSet attrs) => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public int IndexOfChild(View child) => children.IndexOf(child);

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        protected internal override View FindViewTraversal(int id)
        {
            if (id != 0 && Id == id) return this;
            foreach (var c in children)
            {
                var found = c.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        public override View FindFocus()
        {
            if (IsFocused) return this;
            foreach (var c in children)
            {
                var f = c.FindFocus();
                if (f != null) return f;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>Animations end at once: the end values are set, then the end action runs on the UI queue.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> changes = new List<Action>();
        Action startAction, endAction;
        bool scheduled;

        /// <summary>
        /// Each call to Animate makes a new animator that posts itself at once, unlike Android,
        /// where Animate returns the same animator for a view each time.
        /// </summary>
        internal ViewPropertyAnimator(View view) { this.view = view; Schedule(); }

        void Schedule()
        {
            if (scheduled) return;
            scheduled = true;
            AndroidHost.Post(Run);
        }

        void Run()
        {
            startAction?.Invoke();
            foreach (var c in changes) c();
            endAction?.Invoke();
        }

        ViewPropertyAnimator Add(Action change) { changes.Add(change); return this; }
        public ViewPropertyAnimator Alpha(float value) => Add(() => view.Alpha = value);
        public ViewPropertyAnimator ScaleX(float value) => Add(() => view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Add(() => view.ScaleY = value);
        public ViewPropertyAnimator TranslationX(float value) => Add(() => view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Add(() => view.TranslationY = value);
        public ViewPropertyAnimator Rotation(float value) => Add(() => view.Rotation = value);
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;
        public ViewPropertyAnimator SetInterpolator(Android.Views.Animations.IInterpolator interpolator) => this;
        public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable runnable) { startAction = runnable.Run; return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { endAction = runnable.Run; return this; }
        public void Start() { }
        public void Cancel() { changes.Clear(); startAction = endAction = null; }
    }

    public static class ViewAnimationUtils
    {
        /// <summary>
        /// The animator returned here is not tied to the view and changes nothing on it.
        /// </summary>
        public static Android.Animation.Animator CreateCircularReveal(View view, int centerX, int centerY, float startRadius, float endRadius) => new Android.Animation.ValueAnimator();
    }

    /// <summary>Global-layout listeners are called on the UI queue, as after the next layout pass.</summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly View view;
        readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();
        internal ViewTreeObserver(View view) { this.view = view; }

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            listeners.Add(listener);
            AndroidHost.Post(() =>
            {
                if (!listeners.Contains(listener)) return;
                // A view still sized zero is given 1080 by 540 before the listener runs, and each
                // listener is called once, unlike Android, which calls it after every layout pass
                // until it is removed.
                if (view.Width == 0) view.Width = 1080;
                if (view.Height == 0) view.Height = 540;
                listener.OnGlobalLayout();
            });
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => listeners.Remove(listener);
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) => listeners.Remove(listener);
        /// <summary>
        /// Always true here, even once the observer is no longer in use.
        /// </summary>
        public bool IsAlive => true;
    }

    public class Window : Java.Lang.Object
    {
        readonly Activity activity;
        internal Window(Activity activity) { this.activity = activity; }
        public SoftInput SoftInputMode { get; private set; }
        public WindowManagerFlags Flags { get; private set; }
        public Color StatusBarColor { get; private set; }
        /// <summary>
        /// The activity's content view stands in for the decor view, which on Android is the
        /// window's top view holding that content.
        /// </summary>
        public View DecorView => activity.ContentView;
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem Add(Java.Lang.ICharSequence title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
        void RemoveItem(int id);
        void SetGroupVisible(int group, bool visible);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool IsEnabled { get; }
        View ActionView { get; }
        Drawable Icon { get; }
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
        void SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum);
    }

    public static class MenuExtensions
    {
        public static IMenuItem Add(this IMenu menu, int groupId, int itemId, int order, string title) => menu.Add(groupId, itemId, order, new Java.Lang.String(title ?? ""));
        public static IMenuItem Add(this IMenu menu, string title) => menu.Add(new Java.Lang.String(title ?? ""));
        public static IMenuItem SetTitle(this IMenuItem item, string title) => item.SetTitle(new Java.Lang.String(title ?? ""));
    }

    /// <summary>An options menu: its items in order.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly Activity activity;
        readonly List<MenuItem> items = new List<MenuItem>();
        internal Menu(Activity activity) { this.activity = activity; }
        public IReadOnlyList<IMenuItem> Items => items.OrderBy(i => i.Order).ToList();

        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title)
        {
            var item = new MenuItem(activity, groupId, itemId, order, title?.ToString());
            items.Add(item);
            return item;
        }
        public IMenuItem Add(Java.Lang.ICharSequence title) => Add(0, 0, 0, title);
        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => items.Count;
        public void Clear() => items.Clear();
        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);
        public void SetGroupVisible(int group, bool visible) { foreach (var i in items.Where(i => i.GroupId == group)) i.SetVisible(visible); }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Activity activity;
        string title;

        public MenuItem(Activity activity, int groupId, int itemId, int order, string title)
        {
            this.activity = activity; GroupId = groupId; ItemId = itemId; Order = order; this.title = title;
        }

        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(title ?? "");
        public bool IsVisible { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public View ActionView { get; private set; }
        public Drawable Icon { get; private set; }
        public int IconResource { get; private set; }
        public ShowAsAction ShowAsAction { get; private set; }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(IMenuItem item) { Item = item; }
            public IMenuItem Item { get; }
            public bool Handled { get; set; } = true;
        }

        internal bool RaiseClick()
        {
            if (MenuItemClick == null) return false;
            var args = new MenuItemClickEventArgs(this);
            MenuItemClick(this, args);
            return args.Handled;
        }

        public IMenuItem SetTitle(Java.Lang.ICharSequence t) { title = t?.ToString(); return this; }
        public IMenuItem SetIcon(int iconRes) { IconResource = iconRes; return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = LayoutInflater.From(activity).Inflate(resId, null, false); return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) => ShowAsAction = actionEnum;
        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) { ShowAsAction = actionEnum; return this; }
        public override string ToString() => title;
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : IJavaObject { }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>The soft keyboard: records whether it is shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsKeyboardShown { get; private set; }
        /// <summary>
        /// The window token and the flags are ignored and the result is always true.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { IsKeyboardShown = false; return true; }
        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => HideSoftInputFromWindow(windowToken, (HideSoftInputFlags)flags);
        /// <summary>
        /// The view is ignored: the keyboard is marked shown whether or not that view has focus.
        /// </summary>
        public bool ShowSoftInput(View view, int flags) { IsKeyboardShown = true; return true; }
    }
}
