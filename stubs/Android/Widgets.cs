// Stand-in for the Android API: Android.Widget. Text views keep Text, Hint and Error and raise
// INotifyPropertyChanged; an edit goes through text watchers as on Android (before, on, after
// text changed; the cursor moves as a keyboard moves it). Compound buttons toggle Checked when
// clicked. Spinners report selections through ItemSelected. Toasts are recorded in AndroidHost.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        string text = "";
        Java.Lang.ICharSequence formatted;
        string hint;
        string error;
        bool errorSet;
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { ApplyTextAttributes(attrs); }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        void ApplyTextAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            var t = attrs.GetValue("android", "text");
            if (t != null) text = Android.Content.Res.ResourceTable.ResolveText(t);
            var h = attrs.GetValue("android", "hint");
            if (h != null) hint = Android.Content.Res.ResourceTable.ResolveText(h);
            SelectionStart = SelectionEnd = text.Length;
        }

        public string Text
        {
            get => text;
            set => Replace(0, text.Length, value ?? "", fromSetText: true, spans: null);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => formatted ?? new Java.Lang.String(text);
            set => Replace(0, text.Length, value?.ToString() ?? "", fromSetText: true, spans: value);
        }

        public string Hint { get => hint; set => SetField(ref hint, value); }
        public Java.Lang.ICharSequence HintFormatted { get => hint == null ? null : new Java.Lang.String(hint); set => Hint = value?.ToString(); }
        public string Error { get => error; set { errorSet = true; SetField(ref error, value); } }
        public Java.Lang.ICharSequence ErrorFormatted { get => error == null ? null : new Java.Lang.String(error); set => Error = value?.ToString(); }
        public float TextSize { get; set; } = 14f;
        public Color TextColor { get; private set; } = Color.Black;
        public TypefaceStyle TypefaceStyle { get; private set; }
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public bool CursorVisible { get; private set; } = true;
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public int Length() => text.Length;
        public IEditable EditableText => new PlainEditable(text);

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public void SetTextColor(Color color) => TextColor = color;
        /// <summary>
        /// Only the style is kept here; the typeface argument is ignored, unlike Android, which
        /// applies the given typeface with that style.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => TypefaceStyle = style;
        /// <summary>
        /// This overload does nothing in this stub, unlike Android, where it sets the typeface used
        /// to draw the text.
        /// </summary>
        public void SetTypeface(Typeface tf) { }
        public void SetCursorVisible(bool visible) => CursorVisible = visible;
        public void SetText(string value, BufferType type) => Text = value;
        public void AddTextChangedListener(ITextWatcher watcher) { if (watcher != null) watchers.Add(watcher); }
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
        /// <summary>
        /// Both overloads have empty bodies in this stub, unlike Android, which attaches the given
        /// drawables around the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }

        public enum BufferType { Normal, Spannable, Editable }

        protected void SetSelectionCore(int start, int end)
        {
            SelectionStart = Math.Max(0, Math.Min(start, text.Length));
            SelectionEnd = Math.Max(SelectionStart, Math.Min(end, text.Length));
        }

        /// <summary>
        /// A keyboard edit: replaces [start, end) by <paramref name="insert"/>; the cursor moves after it.
        /// As on a device, the edit hides the field's error unless the app sets one while it runs.
        /// </summary>
        internal void UserEdit(int start, int end, string insert)
        {
            errorSet = false;
            Replace(start, end, insert, fromSetText: false, spans: null);
            if (!errorSet) Error = null;
        }

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        void Replace(int start, int end, string insert, bool fromSetText, Java.Lang.ICharSequence spans)
        {
            var old = text;
            start = Math.Max(0, Math.Min(start, old.Length));
            end = Math.Max(start, Math.Min(end, old.Length));
            int before = end - start, count = insert.Length;
            var listeners = watchers.ToList();
            var oldSeq = new Java.Lang.String(old);
            foreach (var w in listeners) w.BeforeTextChanged(oldSeq, start, before, count);
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(oldSeq, start, before, count));

            text = old.Substring(0, start) + insert + old.Substring(end);
            formatted = spans;
            if (fromSetText) SelectionStart = SelectionEnd = this is EditText ? 0 : text.Length;
            else SelectionStart = SelectionEnd = start + count;

            var seq = new Java.Lang.String(text);
            OnTextChanged(seq, start, before, count);
            foreach (var w in listeners) w.OnTextChanged(seq, start, before, count);
            TextChanged?.Invoke(this, new TextChangedEventArgs(seq, start, before, count));
            var editable = new PlainEditable(text);
            foreach (var w in listeners) w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
            if (old != text)
            {
                RaisePropertyChanged(nameof(Text));
                RaisePropertyChanged(nameof(TextFormatted));
            }
        }

        public override string ToString() => base.ToString() + " \"" + text + "\"";
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { FocusableInTouchMode = true; }
        public EditText(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { FocusableInTouchMode = true; }
        public void SetSelection(int index) => SetSelectionCore(index, index);
        public void SetSelection(int start, int stop) => SetSelectionCore(start, stop);
        public void SelectAll() => SetSelectionCore(0, Text.Length);
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Button(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { isChecked = attrs?.GetValue("android", "checked") == "true"; }
        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public CompoundButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (SetField(ref isChecked, value)) CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public void Toggle() => Checked = !Checked;

        /// <summary>A tap toggles the box, then raises Click.</summary>
        public override bool PerformClick()
        {
            // A disabled button returns false here without toggling, unlike Android, whose
            // performClick ignores the enabled state. When enabled, this stub always returns true
            // and drops the base result, whereas Android returns whether a click listener handled
            // the click.
            if (!Enabled) return false;
            Toggle();
            base.PerformClick();
            return true;
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    /// <summary>
    /// This stub inherits CompoundButton.Toggle, so a click unchecks a checked radio button. On
    /// Android, RadioButton overrides toggle so that it only ever checks the button.
    /// </summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        Drawable drawable;
        /// <summary>What the view shows: a bitmap, a drawable resource or a drawable.</summary>
        public Drawable Drawable { get => drawable; private set => SetField(ref drawable, value); }
        public int ImageAlpha { get; private set; } = 255;
        public ScaleType ScaleType { get; set; }

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        public void SetImageDrawable(Drawable d) => Drawable = d;
        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : new ResourceDrawable(resId);
        public void SetAlpha(int alpha) => ImageAlpha = alpha;
        /// <summary>
        /// This stub ignores the color, unlike Android, which tints the drawn image with it.
        /// </summary>
        public void SetColorFilter(Color color) { }
        public void SetScaleType(ScaleType type) => ScaleType = type;
    }

    public sealed class ScaleType : Java.Lang.Object
    {
        public static ScaleType CenterCrop { get; } = new ScaleType();
        public static ScaleType FitCenter { get; } = new ScaleType();
        public static ScaleType Matrix { get; } = new ScaleType();
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class ProgressBar : View
    {
        int progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Drawable IndeterminateDrawable { get; set; } = new ColorDrawable(Color.Gray);
        public bool Indeterminate { get; set; } = true;
        public int Max { get; set; } = 100;
        /// <summary>
        /// The value is stored as given here, unlike Android, which clamps progress to the bar's
        /// range up to Max.
        /// </summary>
        public int Progress { get => progress; set => SetField(ref progress, value); }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public int Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Orientation Orientation { get; set; }

        public class LayoutParamsBase : MarginLayoutParams
        {
            public LayoutParamsBase(int width, int height) : base(width, height) { }
            public LayoutParamsBase(ViewGroup.LayoutParams source) : base(source) { }
        }

        public new class LayoutParams : LayoutParamsBase
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>Children inflated here get RelativeLayout.LayoutParams, as on Android.</summary>
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public Dictionary<LayoutRules, int> Rules { get; } = new Dictionary<LayoutRules, int>();
            public void AddRule(LayoutRules verb, int subject) => Rules[verb] = subject;
            public void AddRule(LayoutRules verb) => Rules[verb] = -1;
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int ScrollY { get; private set; }
        /// <summary>
        /// The y value is kept without clamping here, unlike Android's ScrollView, which limits
        /// scrolling to the content height. FullScroll below likewise stores int.MaxValue for a
        /// downward scroll.
        /// </summary>
        public void ScrollTo(int x, int y) => ScrollY = y;
        public void SmoothScrollTo(int x, int y) => ScrollY = y;
        public bool FullScroll(FocusSearchDirection direction) { ScrollY = direction == FocusSearchDirection.Up ? 0 : int.MaxValue; return true; }
    }

    public enum FocusSearchDirection { Up = 33, Down = 130 }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event EventHandler DataSetChanged;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }
        public virtual int SelectedItemPosition { get; protected set; } = -1;
        public virtual View SelectedView { get; protected set; }
        public virtual long SelectedItemId { get; protected set; } = long.MinValue;

        protected void RaiseItemSelected(int position)
        {
            OnItemSelectedListener?.OnItemSelected(this, SelectedView, position, SelectedItemId);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, SelectedView, position, SelectedItemId));
        }
    }

    /// <summary>A spinner: the selected item's view is built by the adapter; a changed selection is reported on the UI queue.</summary>
    public abstract class AbsSpinner : AdapterView
    {
        ISpinnerAdapter adapter;
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter oldBase) oldBase.DataSetChanged -= OnDataSetChanged;
                adapter = value;
                if (adapter is BaseAdapter b) b.DataSetChanged += OnDataSetChanged;
                SelectedItemPosition = -1;
                if (adapter != null && adapter.Count > 0) Select(0, report: true);
            }
        }

        void OnDataSetChanged(object sender, EventArgs e)
        {
            if (adapter.Count == 0) { SelectedItemPosition = -1; SelectedView = null; return; }
            if (SelectedItemPosition < 0 || SelectedItemPosition >= adapter.Count) Select(0, report: true);
            else Select(SelectedItemPosition, report: false);
        }

        void Select(int position, bool report)
        {
            SelectedItemPosition = position;
            SelectedItemId = adapter.GetItemId(position);
            SelectedView = adapter.GetView(position, null, this);
            if (report) AndroidHost.Post(() => { if (SelectedItemPosition == position) RaiseItemSelected(position); });
        }

        public virtual void SetSelection(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.Count) return;
            Select(position, report: position != SelectedItemPosition);
        }

        public virtual void SetSelection(int position, bool animate) => SetSelection(position);
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class TimePicker : FrameLayout
    {
        int hour, minute;
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TimePicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public bool Is24HourView { get; private set; }
        public void SetIs24HourView(Java.Lang.Boolean is24HourView) => Is24HourView = is24HourView?.Value ?? false;
        public int Hour { get => hour; set { SetField(ref hour, value); TimeChanged?.Invoke(this, EventArgs.Empty); } }
        public int Minute { get => minute; set { SetField(ref minute, value); TimeChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler TimeChanged;
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int Year { get; private set; } = DateTime.Today.Year;
        /// <summary>0-based month, as on Android.</summary>
        public int Month { get; private set; } = DateTime.Today.Month - 1;
        public int DayOfMonth { get; private set; } = DateTime.Today.Day;
        /// <summary>Milliseconds since 1970 (UTC), as on Android; 0 for none.</summary>
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);
        /// <summary>
        /// The date is set as given here, without clamping to MinDate or MaxDate as Android does.
        /// This stub raises only a property change for DateTime.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; RaisePropertyChanged(nameof(DateTime)); }
    }

    /// <summary>A toast: recorded in AndroidHost.Toasts when shown.</summary>
    public class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }
        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public int Gravity { get; private set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public void SetText(string text) => Text = text;
        public void SetGravity(int gravity, int xOffset, int yOffset) => Gravity = gravity;
        public void Show() => AndroidHost.Toasts.Add(this);
        /// <summary>
        /// This stub does nothing, unlike Android, which hides a toast that is showing. A cancelled
        /// toast stays in AndroidHost.Toasts, since Show only adds to that list.
        /// </summary>
        public void Cancel() { }
        public override string ToString() => Text;
    }
}
