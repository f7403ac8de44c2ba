/*
 * Sequence picker screen for SelectSequenceViewModel. It exposes the sequence list, an empty-state
 * placeholder and a loading spinner from a_sequence_select. OnCreate only calls the base, so all
 * behaviour comes from the base activity and the view model.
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
    public class SelectSequenceActivity : NotMainActivity<SelectSequenceActivity, SelectSequenceViewModel>
    {
        public RecyclerView rvSequences;
        public LinearLayout vEmptyPlaceHolder;
        public ProgressBar pbLoading;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_sequence_select;

        protected override void FindActivityViews()
        {
            rvSequences = FindViewById<RecyclerView>(Resource.Id.rvSequences);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
        }
    }
}
