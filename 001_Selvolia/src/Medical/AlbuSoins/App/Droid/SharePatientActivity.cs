/*
 * Patient list for sharing, with a MaterialSearchView for filtering and a check-all overflow
 * entry. OnCreate binds CheckAllText to the entry's title and registers the activity as the search
 * view's query listener. OnCreateOptionsMenu then attaches the search item to that view, so
 * OnCreate must run first. Typed or submitted text is written to ViewModel.SearchString. Back
 * closes an open search before it leaves the screen.
 */
using System;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using Android.Runtime;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Database;
using AndroidX.Core.Util;
using Com.Miguelcatalan.Materialsearchview;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [global::Android.App.Activity(ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden))]
    public class SharePatientActivity : NotMainActivity<SharePatientActivity, SharePatientListViewModel>, MaterialSearchView.IOnQueryTextListener
    {
        private const int MENU_CHECK = 2;
        /// <summary>
        /// The search item is not handled in OnOptionsItemSelected; it is given to
        /// MaterialSearchView in OnCreateOptionsMenu.
        /// </summary>
        private const int MENU_SEARCH = 1;

        IMenuItem mCheck;
        /// <summary>
        /// Assigned in OnCreate and used by OnCreateOptionsMenu and OnBackPressed.
        /// </summary>
        MaterialSearchView MaterialSearchView;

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
                    if (mCheck != null)
                    {
                        mCheck.SetTitle(text);
                    }
                });

            // msv_search must exist in the layout; otherwise SetOnQueryTextListener on the next
            // line fails on null.
            MaterialSearchView = FindViewById<MaterialSearchView>(Resource.Id.msv_search);
            MaterialSearchView.SetOnQueryTextListener(this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            mCheck = menu.Add(0, MENU_CHECK, 2, this.ViewModel.CheckAllText);
            mCheck.SetShowAsActionFlags(ShowAsAction.Never);

            // The title is a fixed French string here, unlike the translated titles in other
            // screens.
            IMenuItem item = menu.Add(0, MENU_SEARCH, 0, "Rechercher");
            item.SetIcon(Resource.Drawable.ic_search);
            item.SetShowAsActionFlags(ShowAsAction.Always);
            // Attaches the menu item to the search view.
            MaterialSearchView.SetMenuItem(item);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_CHECK))
            {
                this.ViewModel.CheckAllClick();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Each change to the text updates SearchString at once, so the list is filtered as the
        /// user types.
        /// </summary>
        public bool OnQueryTextChange(string p0)
        {
            OnSearchTextChange(p0);
            return false;
        }

        /// <summary>
        /// Submit writes the same value as a text change; only the returned flag differs.
        /// </summary>
        public bool OnQueryTextSubmit(string p0)
        {
            OnSearchTextChange(p0);
            return true;
        }

        void OnSearchTextChange(string _text)
        {
            ViewModel.SearchString = _text;
        }

        public override void OnBackPressed()
        {
            // While search is open, Back only closes it, and a second press leaves the activity.
            if (MaterialSearchView.IsSearchOpen)
            {
                MaterialSearchView.CloseSearch();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void FindActivityViews()
        {
            pbLoading = FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            vEmptySearchPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptySearchPlaceHolder);
            vEmptyPlaceHolderMessage = vEmptyPlaceHolder.FindViewById<AppCompatTextView>(Resource.Id.common_placeholder_tv);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
            fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_check_patient_list_share;
    }
}
