/*
 * Treatment selection list with a provide button and, outside sequence mode, a check-all item in
 * the overflow menu. Bindings set in OnCreate keep the provide item's visibility, the check-all
 * title and the pull-to-refresh spinner in step with the view model. ModeSequence hides the
 * floating button and leaves out the check-all item. The menu items are created later, in
 * OnCreateOptionsMenu, and taps on them go to OnProvideBtClicked or CheckAllClick.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using AndroidX.SwipeRefreshLayout.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [global::Android.App.Activity(ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden))]
    public class SelectTreatmentActivity : NotMainActivity<SelectTreatmentActivity, SelectTreatmentViewModel>
    {
        /// <summary>
        /// MENU_PROVIDE and MENU_CHECK are the case labels in OnOptionsItemSelected and must
        /// differ.
        /// </summary>
        private const int MENU_PROVIDE = 2;
        private const int MENU_CHECK = 3;

        IMenuItem mCheck;
        /// <summary>
        /// Like mCheck, this stays null until OnCreateOptionsMenu; the ShowProvideBt binding checks
        /// for null before using it.
        /// </summary>
        IMenuItem ProvideItem;

        public RecyclerView rvTreatments;
        public LinearLayout vEmptyPlaceHolder;
        public FloatingActionButton fab;
        public SwipeRefreshLayout swipeContainer;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This callback takes no value and reads ViewModel.ShowProvideBt itself.
            this.BuildBinding<bool>(vm => vm.ShowProvideBt, () =>
            {
                if (ProvideItem != null)
                {
                    ProvideItem.SetVisible(this.ViewModel.ShowProvideBt);
                }
            });


            // fab is read directly after base.OnCreate, so it must already be assigned by then. In
            // sequence mode no check-all binding is built, matching the menu, where mCheck is
            // never created.
            if (this.ViewModel.ModeSequence)
            {
                fab.Visibility = ViewStates.Gone;
            }
            else
            {
                this.BuildBinding<string>(
                    vm => vm.CheckAllText,
                    text =>
                    {
                        if (mCheck != null)
                        {
                            mCheck.SetTitle(text);
                        }
                    }
                );
            }

            // Only network versions bind the spinner to ContainerRefreshing; other versions force
            // it off once.
            if(SettingsHelper.HasNetworkVersion)
            {
                this.BuildBinding<bool>(vm => vm.ContainerRefreshing, () => swipeContainer.Refreshing = ViewModel.ContainerRefreshing);
            }
            else
            {
                swipeContainer.Refreshing = false;
            }
        }

        protected override int LayoutRessourceId => Resource.Layout.a_treatment_select;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The menu order values 1 and 2 place the provide item before check-all. Its first
            // visibility comes from ShowProvideBt; later changes arrive through the binding.
            ProvideItem = menu.Add(0, MENU_PROVIDE, 1, this.ViewModel.GetRightBarButtonText());
            ProvideItem.SetShowAsActionFlags(ShowAsAction.Always);
            ProvideItem.SetVisible(this.ViewModel.ShowProvideBt);

            if (!this.ViewModel.ModeSequence)
            {
                mCheck = menu.Add(0, MENU_CHECK, 2, this.ViewModel.CheckAllText);
                mCheck.SetShowAsActionFlags(ShowAsAction.Never);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Ids other than these two go to the base handler.
            switch (item.ItemId)
            {
                case MENU_PROVIDE:
                    this.ViewModel.OnProvideBtClicked();
                    return true;
                case MENU_CHECK:
                    this.ViewModel.CheckAllClick();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected override void FindActivityViews()
        {
            rvTreatments = FindViewById<RecyclerView>(Resource.Id.rvTreatments);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
            swipeContainer = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
        }
    }
}
