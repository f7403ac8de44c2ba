/*
 * Two screens. The first only binds an explanation text and a go button. The second lists patients
 * to import, with search, a check-all toggle and a floating button that starts the import. In the
 * import screen the view model holds the search text and check-all state. The menu title follows
 * the view model through a binding, and the save action, through the floating button, asks the
 * view model to import.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class ReceivePatientIllustrationActivity : NotMainActivity<ReceivePatientIllustrationActivity, ReceivePatientIllustrationViewModel>
    {
        public Android.Widget.FrameLayout btGo;
        public AndroidX.AppCompat.Widget.AppCompatTextView tvwExplanation;

        protected override int LayoutRessourceId { get => Resource.Layout.a_receive_patient_illustration; }

        protected override void FindActivityViews()
        {
            btGo = FindViewById<Android.Widget.FrameLayout>(Resource.Id.btGo);
            tvwExplanation = FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.tvwExplanation);
        }
    }

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class ImportPatientActivity : BackingResultActivity<ImportPatientActivity, ImportPatientListViewModel>, Com.Miguelcatalan.Materialsearchview.MaterialSearchView.IOnQueryTextListener
    {
        /// <summary>
        /// Menu ids: MENU_SEARCH is passed on to the base handler, while MENU_CHECK is handled
        /// here.
        /// </summary>
        private const int MENU_CHECK = 2;
        private const int MENU_SEARCH = 1;

        private IMenuItem mCheck;
        private Com.Miguelcatalan.Materialsearchview.MaterialSearchView MaterialSearchView;

        public Android.Widget.ProgressBar pbLoading;
        public Android.Widget.LinearLayout vEmptyPlaceHolder;
        public Android.Widget.LinearLayout vEmptySearchPlaceHolder;
        public AndroidX.AppCompat.Widget.AppCompatTextView vEmptyPlaceHolderMessage;
        public AndroidX.RecyclerView.Widget.RecyclerView rvPatient;
        public Google.Android.Material.FloatingActionButton.FloatingActionButton fab;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The binding may fire before the options menu exists, so the null check skips the
            // update until mCheck is created. The menu then takes its first title directly from
            // CheckAllText.
            BuildBinding(vm => vm.CheckAllText, text =>
            {
                if (mCheck != null)
                {
                    mCheck.SetTitle(text);
                }
            });

            // The floating button runs the same save as the toolbar OK item handled by
            // BackingResultActivity. Both import the selected patients.
            FindViewById(Resource.Id.fab).Click += (sender, e) => SaveAction();

            MaterialSearchView = FindViewById<Com.Miguelcatalan.Materialsearchview.MaterialSearchView>(Resource.Id.msv_search);
            // The search view must be set here before the menu is built, because
            // OnCreateOptionsMenu links the search item to it.
            MaterialSearchView.SetOnQueryTextListener(this);
        }

        protected override void SaveAction()
        {
            ViewModel.ImportPatients();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The check-all item is kept in the overflow menu. Its reference is stored so the
            // binding can change its title later.
            mCheck = menu.Add(0, MENU_CHECK, 2, ViewModel.CheckAllText);
            mCheck.SetShowAsActionFlags(ShowAsAction.Never);

            var item1 = menu.Add(0, MENU_SEARCH, 0, "Rechercher");
            item1.SetIcon(Resource.Drawable.ic_search);
            item1.SetShowAsActionFlags(ShowAsAction.Always);
            // This links the toolbar search icon to the search view, so tapping the icon opens the
            // search bar.
            MaterialSearchView.SetMenuItem(item1);

            return base.OnCreateOptionsMenu(menu);
        }

        public bool OnQueryTextChange(string p0)
        {
            OnSearchTextChange(p0);
            // Every keystroke updates the view model's filter. Returning false leaves any further
            // handling of the change to the search view.
            return false;
        }

        public bool OnQueryTextSubmit(string p0)
        {
            OnSearchTextChange(p0);
            // Submitting sets the same filter as typing. Returning true marks the submit as
            // handled by this listener.
            return true;
        }

        private void OnSearchTextChange(string _text)
        {
            ViewModel.SearchString = _text;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_CHECK))
            {
                ViewModel.CheckAllClick();
                // Consumed here, so the base handler never sees the check-all item.
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            // Back closes an open search first, and only a second back press leaves the screen.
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
            pbLoading = FindViewById<Android.Widget.ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<Android.Widget.LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            vEmptySearchPlaceHolder = FindViewById<Android.Widget.LinearLayout>(Resource.Id.vEmptySearchPlaceHolder);
            // The lookup runs inside vEmptyPlaceHolder, so it returns that placeholder's text view
            // with this shared id, not one elsewhere in the layout.
            vEmptyPlaceHolderMessage = vEmptyPlaceHolder.FindViewById<AndroidX.AppCompat.Widget.AppCompatTextView>(Resource.Id.common_placeholder_tv);
            rvPatient = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.rvPatient);
            fab = FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.fab);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_check_patient_list_import;
    }
}
