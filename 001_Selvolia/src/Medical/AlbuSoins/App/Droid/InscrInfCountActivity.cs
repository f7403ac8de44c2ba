/*
 * Screen for InscrInfCountViewModel with a single RecyclerView, rvDataSource, taken from the
 * a_inscr_infcount layout. It adds no menu and no lifecycle code of its own.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class InscrInfCountActivity : InscrActivityBase<InscrInfCountActivity, InscrInfCountViewModel>
    {
        public RecyclerView rvDataSource;

        protected override int LayoutRessourceId => Resource.Layout.a_inscr_infcount;

        protected override void FindActivityViews()
        {
            rvDataSource = FindViewById<RecyclerView>(Resource.Id.rvDataSource);
        }
    }
}
