/*
 * Hosts two patient list fragments, recent and all, in a pager tied to tabs, plus a search view
 * that writes its text into the view model and an expandable floating button menu for creating or
 * importing patients. The view model's data-change callback recomputes the app bar scroll flags
 * for the current tab, and its load-finished callback can switch the pager to the all tab.
 * IsFabOpened holds the menu state and is flipped by the main button, the overlay, the menu
 * entries and the back key. Tutorial overlays are scheduled once the window is attached.
 * SelectEnumActivity is a separate base that adds an "OK" menu action and finds the enum list
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Com.Miguelcatalan.Materialsearchview;
using Google.Android.Material.AppBar;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Tabs;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using Selvolia.Medical.Mobile.WebApi;
using Android.Widget;
namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ParentActivity = typeof(HomeActivity), ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class PatientsListActivity : FragmentedActivity<PatientsListActivity, PatientsListViewModel>, TabLayout.IOnTabSelectedListener, MaterialSearchView.IOnQueryTextListener
    {
        /// <summary>
        /// Item id of the search action added in OnCreateOptionsMenu.
        /// </summary>
        private const int MENU_SEARCH = 1;

        private ViewPager Pager;
        private AllPatientsFragment AllPatientsFm;
        private RecentPatientsFragment RecentPatientsFm;

        /// <summary>
        /// Scroll flags read from the layout at creation, so UpdateScroll can restore them after
        /// setting them to 0.
        /// </summary>
        private int ScrollFlag;

        private FrameLayout FlScrollable;

        #region FAB menu
        /// <summary>
        /// True while the menu is expanded; ToggleFabMenu flips it and the back key closes the menu
        /// first.
        /// </summary>
        private bool IsFabOpened = false;
        private View VFabOverlay;
        private LinearLayout LlImportContainer;
        private LinearLayout LlCreateContainer;
        private FloatingActionButton FabOpen;
        private FloatingActionButton FabImport;
        private FloatingActionButton FabCreate;
        private TextView TvImport;
        private TextView TvCreate;

        /// <summary>
        /// Status bar color used while the menu is closed; StatusBarFabMenuColor is used while it
        /// is open.
        /// </summary>
        private Android.Graphics.Color StatusBarDefaultColor;
        private Android.Graphics.Color StatusBarFabMenuColor;
        #endregion

        private MaterialSearchView MaterialSearchView;
        private TabLayout tabLayout;
        public ProgressBar pbSyncLoader;

        public PatientsListActivity() :base(){ }


        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // Created before base.OnCreate, so the Fragments property and the page adapter built
            // below hold real instances rather than nulls.
            AllPatientsFm = AllPatientsFragment.NewInstance();
            RecentPatientsFm = RecentPatientsFragment.NewInstance();
            base.OnCreate(bundle);

            // Callbacks can arrive after the activity is destroyed; the IsDestroyed check keeps
            // them from touching its views.
            ViewModel.OnDataChanged = () =>
            {
                if (!IsDestroyed)
                    UpdateScroll();
            };

            #region FAB
            FlScrollable = FindViewById<FrameLayout>(Resource.Id.flScrollable);
            ScrollFlag = (FlScrollable.LayoutParameters as AppBarLayout.LayoutParams).ScrollFlags;
            VFabOverlay = FindViewById(Resource.Id.fabOverlay);
            LlImportContainer = FindViewById<LinearLayout>(Resource.Id.llFabImportContainer);
            LlCreateContainer = FindViewById<LinearLayout>(Resource.Id.llFabCreateContainer);
            FabOpen = FindViewById<FloatingActionButton>(Resource.Id.btPatientForm);
            FabImport = FindViewById<FloatingActionButton>(Resource.Id.fabImport);
            FabCreate = FindViewById<FloatingActionButton>(Resource.Id.fabCreate);
            TvImport = FindViewById<TextView>(Resource.Id.tvImport);
            TvCreate = FindViewById<TextView>(Resource.Id.tvCreate);

            StatusBarDefaultColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.accent_dark));
            StatusBarFabMenuColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.statusbar_fabmenu));
            #endregion
            Pager = FindViewById<ViewPager>(Resource.Id.patientsPager);
            tabLayout = (TabLayout)FindViewById(Resource.Id.patientsTabs);
            // The pager starts on the view model's current tab without animation, and
            // SetupWithViewPager then links the tabs to the pages.
            PatientsPageAdapter pageAdapter = new PatientsPageAdapter(SupportFragmentManager, AllPatientsFm, RecentPatientsFm, ViewModel.Titles);
            Pager.Adapter = pageAdapter;
            Pager.SetCurrentItem(ViewModel.CurrentFragment, false);
            tabLayout.SetupWithViewPager(Pager);
            // Makes this activity receive tab selections, which update the view model, the pager
            // and the scroll flags.
            tabLayout.SetOnTabSelectedListener(this);
            // With tabs shown, the pager can move to the all tab after loading when the view model
            // asks for it; without tabs the bar is hidden and the pager stays on the all tab.
            if (ViewModel.PatientsList.ShowTabs)
            {
                ViewModel.OnDataLoadFinished = () =>
                {
                    if (!IsDestroyed && ViewModel.NeedSwitchToAllTab())
                        Pager.SetCurrentItem(PatientsListViewModel.TabAllPatients, false);
                };
            }
            else
            {
                tabLayout.Visibility = ViewStates.Gone;
                Pager.SetCurrentItem(PatientsListViewModel.TabAllPatients, false);
            }
      
            MaterialSearchView = FindViewById<MaterialSearchView>(Resource.Id.msv_search);
            MaterialSearchView.SetOnQueryTextListener(this);

            // Reruns whenever PatientsList.ShowBtAdd changes, showing or hiding the main button.
            BuildBinding<bool>(vm => vm.PatientsList.ShowBtAdd, () =>
            {
                if (ViewModel.PatientsList.ShowBtAdd)
                {
                    FabOpen.SetVisibility(ViewStates.Visible);
                    // The handler is removed before it is added, so repeated firings keep a
                    // single handler and one tap toggles the menu once.
                    FabOpen.Click -= FabOpen_Click;
                    FabOpen.Click += FabOpen_Click;
                }
                else
                {
                    FabOpen.SetVisibility(ViewStates.Gone);
                }
            });

            VFabOverlay.Click += (sender, e) =>
            {
                ToggleFabMenu();
            };

            // The create and import entries, and their labels, all close the menu before telling
            // the view model what was chosen.
            FabCreate.Click += (object sender, EventArgs e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientFormClicked();
            };
            TvCreate.Click += (object sender, EventArgs e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientFormClicked();
            };
            FabImport.Click += (object sender, EventArgs e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientImportClicked();
            };
            TvImport.Click += (object sender, EventArgs e) =>
            {
                ToggleFabMenu();
                ViewModel.PatientImportClicked();
            };
        }

        private void FabOpen_Click(object sender, EventArgs e)
        {
            ToggleFabMenu();
        }

        /// <summary>
        /// Closing always runs, but opening happens only when NeedToShowPatientImport returns true;
        /// otherwise a tap on the closed menu does nothing. Closing slides both containers back to
        /// 0, fades them and the overlay out, and sets them Gone at the end of the animation.
        /// Opening makes them visible at the start, then lifts create by 56 + 8 = 64 dp and import
        /// by 56 × 2 + 8 = 120 dp, so import sits above create. The main button rotates to 135
        /// degrees when open and back to 0 when closed.
        /// </summary>
        private void ToggleFabMenu()
        {
            // Duration in milliseconds shared by every animation of the menu.
            int animDuration = 120;
            if (IsFabOpened)
            {
                //Close FAB Menu
                IsFabOpened = false;
                LlCreateContainer.Animate().SetDuration(animDuration).TranslationY(0).Alpha(0).WithEndAction(new Selvolia.Mobile.Common.Droid.Runnable(() =>
                {
                    LlCreateContainer.Visibility = ViewStates.Gone;
                }));
                LlImportContainer.Animate().SetDuration(animDuration).TranslationY(0).Alpha(0).WithEndAction(new Selvolia.Mobile.Common.Droid.Runnable(() =>
                {
                    LlImportContainer.Visibility = ViewStates.Gone;
                }));

                VFabOverlay.Animate().SetDuration(animDuration).Alpha(0).WithEndAction(new Selvolia.Mobile.Common.Droid.Runnable(() =>
                {
                    VFabOverlay.Visibility = ViewStates.Gone;
                }));
                FabOpen.Animate().SetDuration(animDuration).Rotation(0);
                // Window.SetStatusBarColor exists only from API level 21, so older devices keep
                // their status bar color.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    Window.SetStatusBarColor(StatusBarDefaultColor);
            }
            else if (ViewModel.NeedToShowPatientImport())
            {
                //Open FAB Menu
                IsFabOpened = true;
                float menuOffset = Selvolia.Mobile.Common.Droid.DimensionHelper.DpToPx(56);
                float margin = Selvolia.Mobile.Common.Droid.DimensionHelper.DpToPx(8);

                LlCreateContainer.Animate().SetDuration(animDuration).TranslationY(-(menuOffset + margin)).Alpha(1).WithStartAction(new Selvolia.Mobile.Common.Droid.Runnable(() =>
                {
                    LlCreateContainer.Visibility = ViewStates.Visible;
                }));
                LlImportContainer.Animate().SetDuration(animDuration).TranslationY(-(menuOffset * 2 + margin)).Alpha(1).WithStartAction(new Selvolia.Mobile.Common.Droid.Runnable(() =>
                {
                    LlImportContainer.Visibility = ViewStates.Visible;
                }));

                VFabOverlay.Animate().SetDuration(animDuration).Alpha(1).WithStartAction(new Selvolia.Mobile.Common.Droid.Runnable(() =>
                {
                    VFabOverlay.Visibility = ViewStates.Visible;
                }));
                FabOpen.Animate().SetDuration(animDuration).Rotation(135);

                if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    Window.SetStatusBarColor(StatusBarFabMenuColor);
            }
        }

        /// <summary>
        /// The back key closes the open menu first, then an open search, and only then leaves the
        /// activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (IsFabOpened)
                ToggleFabMenu();
            else if (MaterialSearchView.IsSearchOpen)
                MaterialSearchView.CloseSearch();
            else
                base.OnBackPressed();
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The add tutorial is shown, pointing at the main button, only when the login type is
            // not REMPLACANT and TutoPatientsAdd is not set, after a 400 ms sleep run through
            // Async.
            if (SettingsHelper.LoginType != eAppCompteType.REMPLACANT && !SettingsHelper.TutoPatientsAdd)
            {
                new Async(() => System.Threading.Thread.Sleep(400), () =>
                {
                    ViewModel.ShowTutoPatientsAdd(() => FabOpen);
                }).Execute();
            }
            ViewModel.NeedShowTabTutos(() =>
            {
                // The tab views are the children of the TabLayout's first child, indexed by the
                // TabRecents and TabAllPatients constants.
                ViewGroup tabBar = (ViewGroup)((ViewGroup)tabLayout).GetChildAt(0);
                new Async(() => System.Threading.Thread.Sleep(400), () =>
                {
                    ViewModel.ShowTabTutos(
                        () => ((ViewGroup)Toolbar).GetChildAt(0),
                        () => tabBar.GetChildAt(PatientsListViewModel.TabRecents),
                        () => tabBar.GetChildAt(PatientsListViewModel.TabAllPatients),
                        Selvolia.Mobile.Common.Droid.DimensionHelper.DpToPx(70)
                        );
                }).Execute();
            });
        }

        protected override int LayoutRessourceId => Resource.Layout.a_patients;

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // The search action is always shown in the app bar and handed to the search view,
            // which opens from it.
            var menuItem = menu.Add(0, MENU_SEARCH, 0, "Rechercher");
            menuItem.SetIcon(Resource.Drawable.ic_search);
            menuItem.SetShowAsActionFlags(Android.Views.ShowAsAction.Always);

            MaterialSearchView.SetMenuItem(menuItem);
            return base.OnCreateOptionsMenu(menu);
        }

        #region IOnQueryTextListener

        /// <summary>
        /// Both handlers write the text into SearchString, so filtering follows every keystroke and
        /// not only submission.
        /// </summary>
        public bool OnQueryTextChange(string p0) { OnSearchTextChange(p0); return false; }
        public bool OnQueryTextSubmit(string p0) { OnSearchTextChange(p0); return true; }

        private void OnSearchTextChange(string _text)
        {
            ViewModel.SearchString = _text;
        }


        #endregion

        #region FragmentedActivity
        public override bool IsRoot => false;

        /// <summary>
        /// Listed in recent-then-all order.
        /// </summary>
        public override IEnumerable<FragmentBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>> Fragments => new FragmentBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>[]
        {RecentPatientsFm, AllPatientsFm  };
        #endregion

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // After a successful patient add, the pager moves to the all tab without animation.
            if (resultCode == Result.Ok && requestCode == (int)RequestCodes.Patient_Add)
            {
                Pager.SetCurrentItem(PatientsListViewModel.TabAllPatients, false);
            }
        }
        /// <summary>
        /// Scroll flags become 0 while the current tab shows its empty placeholder, so the app bar
        /// stays put; otherwise the flags captured at creation are restored. Assigning
        /// LayoutParameters back applies the change.
        /// </summary>
        private void UpdateScroll()
        {
            PatientsFragmentViewModel currentVM = (PatientsFragmentViewModel)((IFragmentedViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>)ViewModel).GetFragmentViewModel(ViewModel.CurrentFragment);
            var layoutParams = FlScrollable.LayoutParameters as AppBarLayout.LayoutParams;
            layoutParams.ScrollFlags = currentVM.ShowEmptyPlaceHolder ? 0 : ScrollFlag;
            FlScrollable.LayoutParameters = layoutParams;
        }
         
        /// <summary>
        /// UpdateScroll reads ViewModel.CurrentFragment, so it runs after the view model is told
        /// about the new tab.
        /// </summary>
        public void OnTabSelected(TabLayout.Tab tab)
        {
            ViewModel.OnSelectedTabChanged(tab.Position);
            Pager.SetCurrentItem(tab.Position, true);
            UpdateScroll();
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {

        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {

        }

        protected override void FindActivityViews()
        {
            pbSyncLoader = FindViewById<ProgressBar>(Resource.Id.pbSyncLoader);
        }
    }

    /// <summary>
    /// Base for selection screens: adds an "OK" action with the TO_HOME id, always shown in the app
    /// bar, and finds the rvEnums list.
    /// </summary>
    public abstract class SelectEnumActivity<TView, TViewModel> : BackingResultActivity<TView, TViewModel> where TView : ActivityBase<TView, TViewModel> where TViewModel : ViewModel, new()
    {
        public AndroidX.RecyclerView.Widget.RecyclerView rvEnums;

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            menu.Add(0, (int)MenuItems.TO_HOME, 0, "OK").SetShowAsActionFlags(Android.Views.ShowAsAction.Always);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void FindActivityViews()
        {
            rvEnums = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.rvEnums);
        }
    }
}
