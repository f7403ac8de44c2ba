/*
 * Thin subclasses of AndroidX and SignaturePad views give the app its own control types. Three of
 * the five add only the constructors that Android and the Xamarin runtime call, either when
 * inflating from XML or when wrapping an existing Java object. AppEditText adds a read-only switch
 * that turns focus and the cursor off together. DynamicHeightImageView overrides measuring so that
 * its height is a set ratio of its width.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// The app's edit text. ReadOnly keeps the text shown but stops editing: the field can no
    /// longer take focus, loses it, and hides its cursor.
    /// </summary>
    public class AppEditText : AppCompatEditText
    {
        /// <summary>
        /// Backing field for ReadOnly; it starts false, so a new field is editable.
        /// </summary>
        bool readOnly;

        public AppEditText(Context context) : base(context) { }
        public AppEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        /// <summary>
        /// The Xamarin runtime uses this constructor when it makes a managed wrapper for a Java
        /// view that already exists.
        /// </summary>
        public AppEditText(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public bool ReadOnly
        {
            get => readOnly;
            set
            {
                // The focus and cursor settings change only when SetField returns true, so setting
                // the same value again does nothing more.
                if (!SetField(ref readOnly, value)) return;
                Focusable = !value;
                FocusableInTouchMode = !value;
                SetCursorVisible(!value);
                // Only switching to read-only clears focus; switching back does not give focus
                // back.
                if (value) ClearFocus();
            }
        }
    }

    /// <summary>The app's button.</summary>
    public class AppButton : AppCompatButton
    {
        public AppButton(Context context) : base(context) { }
        public AppButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public AppButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    /// <summary>The app's text view.</summary>
    public class AppTextView : AppCompatTextView
    {
        public AppTextView(Context context) : base(context) { }
        public AppTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public AppTextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    /// <summary>The signature pad of the signature screen (SignaturePad's view).</summary>
    public class AppSignatureView : Xamarin.Controls.SignaturePadView
    {
        public AppSignatureView(Context context) : base(context) { }
        public AppSignatureView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppSignatureView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    /// <summary>An image view whose height follows its width by HeightRatio (photo grids).</summary>
    public class DynamicHeightImageView : AppCompatImageView
    {
        public DynamicHeightImageView(Context context) : base(context) { }
        public DynamicHeightImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DynamicHeightImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        /// <summary>Height / width; 0 keeps the measured height.</summary>
        public double HeightRatio { get; set; }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Width is the size from the last layout, not from this measure pass. Before the first
            // layout it is 0, so the base height stands until a later pass. For example, width 301
            // with ratio 0.75 gives 225.75, which the cast turns into 225.
            if (HeightRatio > 0 && Width > 0)
                SetMeasuredDimension(Width, (int)(Width * HeightRatio));
        }
    }
}
