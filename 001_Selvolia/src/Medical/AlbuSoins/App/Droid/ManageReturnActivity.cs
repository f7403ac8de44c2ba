/*
 * Abstract base for screens that define a quit prompt. Subclasses name what is being edited
 * through BackMessageDetails, and PreventQuitMessage inserts that name into a fixed French
 * question. SetBackArrow only forwards to the base.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class ManageReturnActivity<TView, TViewModel> : NotMainActivity<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : ViewModel, new()
    {
        protected abstract string BackMessageDetails { get; }

        protected override void SetBackArrow()
        {
            base.SetBackArrow();
        }

        protected override string PreventQuitMessage()
        {
            // BackMessageDetails fills {0}; if it is null, string.Format inserts an empty string.
            return string.Format("Voulez-vous vraiment annuler les modifications apportées à {0} ?", BackMessageDetails);
        }
    }
}
