/*
 * Turns the selection field into a spinner. It supplies the spinner layout, turns off the delete
 * image, and keeps the spinner's enabled state in step with read-only mode.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Mobile.Common.Droid
{
public class SpinnerEditText : SelectionEditText
{
    #region Constructor

    public SpinnerEditText(Context context)
        : base(context)
    {
    }

    public SpinnerEditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public SpinnerEditText(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
    }

    protected override void Init(Context context, IAttributeSet attrs)
    {
        base.Init(context, attrs);
    }

    #endregion

    protected override int LayoutId() => Resource.Layout.common_selection_spinner;

    protected override bool IsDeleteImageViewUsable => false;

    /// <summary>
    /// Looked up again on every access, inside the layout that LayoutId supplies.
    /// </summary>
    public AppCompatSpinner Spinner => FindViewById<AppCompatSpinner>(Resource.Id.common_selection_spinner);

    protected override void ToggleReadOnly()
    {
        base.ToggleReadOnly();
        // Runs after the base toggle, so a read-only field disables the spinner.
        Spinner.Enabled = !ReadOnly;
    }
}

}
