/*
 * Screen for ExportTimelineInfoViewModel that inflates the a_export_timeline_info layout and
 * exposes two frame layouts, flContinue and flNetwork, as public fields. Those fields stay null
 * until FindActivityViews has looked them up.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class ExportTimelineInfoActivity : NotMainActivity<ExportTimelineInfoActivity, ExportTimelineInfoViewModel>
    {
        public FrameLayout flContinue;
        public FrameLayout flNetwork;

        protected override int LayoutRessourceId => Resource.Layout.a_export_timeline_info;

        protected override void FindActivityViews()
        {
            flContinue = FindViewById<FrameLayout>(Resource.Id.flContinue);
            flNetwork = FindViewById<FrameLayout>(Resource.Id.flNetwork);
        }
    }
}
