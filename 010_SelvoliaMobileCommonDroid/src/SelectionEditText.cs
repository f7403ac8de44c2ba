/*
 * A FrameLayout that inflates a text field with delete and selection icons, and that can switch
 * into a read-only mode. Init inflates the layout. Only when XML attributes are supplied does it
 * then apply the translated android:hint to the TextInputLayout and hide the cursor. Setting
 * ReadOnly runs ToggleReadOnly, which updates the field, the usable icons and a text watcher. That
 * watcher keeps the whole control hidden while it is read-only and empty. Subclasses can replace
 * the layout and turn off either icon through the virtual members.
 */
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Google.Android.Material.TextField;
using I18NPortable;

namespace Selvolia.Mobile.Common.Droid
{
    public class SelectionEditText : FrameLayout
    {
        private bool readOnly;
        private TextWatcher VisibilityTextWatcher;

        public SelectionEditText(Context context) : base(context)
        {
            Init(context, null);
        }

        public SelectionEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public SelectionEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init(context, attrs);
        }

        protected virtual void Init(Context context, IAttributeSet attrs)
        {
            // Inflates into this FrameLayout, so any layout returned by an override of LayoutId
            // must still contain the common_selection ids that the view properties look up.
            Inflate(Context, LayoutId(), this);

            if (attrs == null)
            {
                // The single-argument constructor passes null, so such instances keep no hint and
                // a visible cursor.
                return;
            }

            var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.SelectionEditText);
            var hint = attributes.GetString(Resource.Styleable.SelectionEditText_android_hint);

            if (!string.IsNullOrEmpty(hint))
            {
                // The XML hint is translated with I18NPortable before it is shown.
                this.FindViewById<TextInputLayout>(Resource.Id.common_selection_til).Hint = hint.Translate();
            }

            EditText.SetCursorVisible(false);
        }

        protected virtual int LayoutId()
        {
            return Resource.Layout.common_selection_edittext;
        }

        protected virtual bool IsDeleteImageViewUsable => true;
        protected virtual bool IsSelectionImageViewUsable => true;

        /// <summary>
        /// Each access runs FindViewById again, so these ids must exist in the inflated layout.
        /// </summary>
        public AppEditText EditText => this.FindViewById<AppEditText>(Resource.Id.common_selection_et);
        public AppCompatImageView DeleteImageView => this.FindViewById<AppCompatImageView>(Resource.Id.common_selection_delete);
        public AppCompatImageView SelectionImageView => this.FindViewById<AppCompatImageView>(Resource.Id.common_selection_select);

        public bool ReadOnly
        {
            get => this.readOnly;
            set
            {
                this.readOnly = value;
                this.ToggleReadOnly();
            }
        }

        protected virtual void ToggleReadOnly()
        {
            EditText.ReadOnly = ReadOnly;

            if (IsDeleteImageViewUsable)
            {
                DeleteImageView.Visibility = ReadOnly ? ViewStates.Gone : ViewStates.Visible;
            }

            if (IsSelectionImageViewUsable)
            {
                SelectionImageView.Visibility = ReadOnly ? ViewStates.Gone : ViewStates.Visible;
            }

            if (ReadOnly)
            {
                // The watcher is added only once, so setting ReadOnly to true repeatedly does not
                // stack listeners.
                if (this.VisibilityTextWatcher == null)
                {
                    this.VisibilityTextWatcher = new TextWatcher(null, null, (e) =>
                    {
                        this.UpdateVisibilityForReadOnly();
                    });
                    EditText.AddTextChangedListener(this.VisibilityTextWatcher);
                }
            }
            else
            {
                if (this.VisibilityTextWatcher != null)
                {
                    // Removing and clearing the watcher stops later text changes from hiding the
                    // editable control.
                    EditText.RemoveTextChangedListener(this.VisibilityTextWatcher);
                    this.VisibilityTextWatcher = null;
                }
            }

            // Also applied right away, because the watcher only reacts to later text changes.
            this.UpdateVisibilityForReadOnly();
        }

        private void UpdateVisibilityForReadOnly()
        {
            // The control hides itself only when it is read-only and its text is null or empty.
            // Otherwise it is shown.
            if (ReadOnly && string.IsNullOrEmpty(EditText.Text))
            {
                this.Visibility = ViewStates.Gone;
            }
            else
            {
                this.Visibility = ViewStates.Visible;
            }
        }
    }
}
