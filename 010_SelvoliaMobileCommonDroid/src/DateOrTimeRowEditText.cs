using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using I18NPortable;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A date (or time) row: a read-only field and a button at its right (layout
    /// common_datetimerow_edittext). The screen opens its picker from either; android:hint gives
    /// the field's hint (translated), app:mode "date" or "time" what the row holds.
    /// </summary>
    public class DateOrTimeRowEditText : FrameLayout
    {
        public DateOrTimeRowEditText(Context context) : base(context) { Init(context, null); }
        public DateOrTimeRowEditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(context, attrs); }
        public DateOrTimeRowEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Init(context, attrs); }

        /// <summary>"date" or "time".</summary>
        public string Mode { get; private set; } = "date";

        void Init(Context context, IAttributeSet attrs)
        {
            Inflate(Context, Resource.Layout.common_datetimerow_edittext, this);
            if (attrs != null)
            {
                var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.DateOrTimeRowEditText);
                var hint = attributes.GetString(Resource.Styleable.DateOrTimeRowEditText_android_hint);
                if (!string.IsNullOrEmpty(hint) && EditText != null) EditText.Hint = hint.Translate();
                Mode = attributes.GetString(Resource.Styleable.DateOrTimeRowEditText_mode) ?? Mode;
                attributes.Recycle();
            }
            if (EditText != null)
            {
                EditText.ReadOnly = true;
                EditText.Clickable = true;
            }
        }

        /// <summary>The field (the first AppEditText of the layout).</summary>
        public AppEditText EditText => FindFirst<AppEditText>(this);

        public AppCompatImageView IvRightButton => FindViewById<AppCompatImageView>(Resource.Id.common_datetime_iv);

        static T FindFirst<T>(ViewGroup group) where T : View
        {
            for (int i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (child is T found) return found;
                if (child is ViewGroup inner && FindFirst<T>(inner) is T deep) return deep;
            }
            return null;
        }
    }
}
