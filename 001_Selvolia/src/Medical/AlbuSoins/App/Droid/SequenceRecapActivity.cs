/*
 * Recap screen with one timeline list and a single toolbar action that is always visible. The view
 * model supplies the action's title, and tapping it calls BtNextClicked.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class SequenceRecapActivity : NotMainActivity<SequenceRecapActivity, SequenceRecapViewModel>
    {
        const int MENU_NEXT = 1;

        public RecyclerView rvTimeline;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_sequence_recap;

        protected override void FindActivityViews()
        {
            rvTimeline = FindViewById<RecyclerView>(Resource.Id.rvTimeline);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is read once, when the menu is built; later changes in
            // GetRightBarButtonText appear only if the menu is created again.
            menu.Add(0, MENU_NEXT, 0, this.ViewModel.GetRightBarButtonText()).SetShowAsActionFlags(ShowAsAction.Always);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The event is consumed here, so the base never also handles the next action.
            if (item.ItemId == MENU_NEXT)
            {
                this.ViewModel.BtNextClicked();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

    }
}
