/*
 * Client-type registration screen whose own code only names its layout and finds the rvDataSource
 * list; other behaviour comes from InscrActivityBase and the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Content;
using Selvolia.Mobile.Common.Droid;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [global::Android.App.Activity(ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden))]
    public class InscrClientTypeActivity : InscrActivityBase<InscrClientTypeActivity, InscrClientTypeViewModel>
    {
        public RecyclerView rvDataSource;
        protected override int LayoutRessourceId => Resource.Layout.a_inscr_clienttype;

        protected override void FindActivityViews()
        {
            // FindViewById returns null when the layout has no view with this id, which would
            // leave rvDataSource null.
            rvDataSource = FindViewById<RecyclerView>(Resource.Id.rvDataSource);
        }
    }
}
