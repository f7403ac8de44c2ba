/*
 * Shared base for the Inscr screens. It adds nothing to NotMainActivity except the Activity
 * attribute and the view and view-model type constraints its subclasses share.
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
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public abstract class InscrActivityBase<TView, TViewModel> : NotMainActivity<TView, TViewModel>
        where TView : ActivityBase<TView, TViewModel>
        where TViewModel : ViewModel, new()
    {
    }
}
