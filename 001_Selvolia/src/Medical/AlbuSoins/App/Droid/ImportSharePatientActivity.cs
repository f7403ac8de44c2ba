/*
 * Shows a patient list for importing shares, with a check-all entry in the overflow menu. OnCreate
 * binds the view model's CheckAllText to that entry's title. OnCreateOptionsMenu creates the
 * entry, and OnOptionsItemSelected sends taps on it to CheckAllClick. FindActivityViews looks up
 * the views of the layout that LayoutRessourceId names.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [global::Android.App.Activity(ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden))]
    public class ImportSharePatientActivity : NotMainActivity<ImportSharePatientActivity, ImportSharePatientListViewModel>
    {
        /// <summary>
        /// Item id that OnOptionsItemSelected matches, so it must stay distinct from any other id
        /// added to this menu.
        /// </summary>
        private const int MENU_CHECK = 2;
        /// <summary>
        /// Stays null until OnCreateOptionsMenu runs; the CheckAllText binding writes its title
        /// through this reference.
        /// </summary>
        IMenuItem mCheck;

        public global::Android.Widget.ProgressBar pbLoading;
        public LinearLayout vEmptyPlaceHolder;
        public LinearLayout vEmptySearchPlaceHolder;
        public AppCompatTextView vEmptyPlaceHolderMessage;
        public RecyclerView rvPatient;
        public FloatingActionButton fab;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.BuildBinding<string>(
                vm => vm.CheckAllText,
                text =>
                {
                    // Text that arrives before the menu exists is dropped, which costs nothing
                    // because OnCreateOptionsMenu reads CheckAllText directly for the initial
                    // title.
                    if (mCheck != null)
                    {
                        mCheck.SetTitle(text);
                    }
                });

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            mCheck = menu.Add(0, MENU_CHECK, 2, this.ViewModel.CheckAllText);
            // Never keeps the entry in the overflow menu rather than on the action bar.
            mCheck.SetShowAsActionFlags(ShowAsAction.Never);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_CHECK))
            {
                this.ViewModel.CheckAllClick();
                // Returning true marks the tap as handled, so the base handler is not called for
                // it.
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            pbLoading = FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            vEmptySearchPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptySearchPlaceHolder);
            // The lookup runs inside vEmptyPlaceHolder, so that placeholder must be found first
            // and must contain common_placeholder_tv.
            vEmptyPlaceHolderMessage = vEmptyPlaceHolder.FindViewById<AppCompatTextView>(Resource.Id.common_placeholder_tv);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
            fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_check_patient_list_import_share;
    }
}
