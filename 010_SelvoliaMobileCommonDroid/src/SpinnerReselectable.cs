/*
 * An AppCompatSpinner that reports a reselection of the current item. Each SetSelection overload
 * first records whether the requested position equals the current one, then calls the base. In
 * that case it calls the item-selected listener itself, passing the selected view and id, because
 * the base spinner does not notify when the selection is unchanged. Init is an empty hook for
 * subclasses.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public class SpinnerReselectable : AppCompatSpinner
    {
        public SpinnerReselectable(Context context) : base(context) { Init(context, null); }
        public SpinnerReselectable(Context context, IAttributeSet attrs) : base(context, attrs) { Init(context, attrs); }
        public SpinnerReselectable(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Init(context, attrs); }

        protected virtual void Init(Context context, IAttributeSet attrs)
        {
        }

        public override void SetSelection(int position)
        {
            // Compared before the base call, which may change SelectedItemPosition.
            var isSameItem = position == SelectedItemPosition;
            base.SetSelection(position);

            if (isSameItem && OnItemSelectedListener != null)
            {
                OnItemSelectedListener.OnItemSelected(this, SelectedView, position, SelectedItemId);
            }
        }

        public override void SetSelection(int position, bool animate)
        {
            var isSameItem = position == SelectedItemPosition;
            base.SetSelection(position, animate);

            if (isSameItem && OnItemSelectedListener != null)
            {
                OnItemSelectedListener.OnItemSelected(this, SelectedView, position, SelectedItemId);
            }
        }
    }
}
