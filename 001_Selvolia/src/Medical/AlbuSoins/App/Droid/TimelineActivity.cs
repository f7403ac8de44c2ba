/*
 * Patient timeline screen, bound to TimelineViewModel, with PatientsListActivity as its
 * up-navigation parent. OnCreate wires view-model properties to views and menu items. The menu
 * items do not exist until OnCreateOptionsMenu runs later, so those bindings guard against null.
 * The menu has a default group and a sequence group. Sequence mode shows only the sequence group,
 * swaps the home icon for a close icon, hides the add button and makes the patient header
 * unclickable. The home button then leaves sequence mode instead of navigating up. Once the window
 * is attached, any unseen tutorials are shown after a short delay.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.AppBar;
using Google.Android.Material.FloatingActionButton;
using I18NPortable;
using Selvolia.Mobile.Common.Droid;
using System.Threading;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// ParentActivity names PatientsListActivity as the target of the toolbar's up navigation.
    /// </summary>
    [Activity(ParentActivity = typeof(PatientsListActivity), ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class TimelineActivity : NotMainActivity<TimelineActivity, TimelineViewModel>
    {
        public SwipeRefreshLayout refreshLayout;

        /// <summary>
        /// These items stay null until OnCreateOptionsMenu runs. SequenceItem stays null for good
        /// when the sequence item is not added, which the bindings tolerate through ?.
        /// </summary>
        private IMenuItem GraphItem;
        private IMenuItem SequenceItem;
        private IMenuItem SaveSequenceItem;

        /// <summary>
        /// These are menu group ids, separate from item ids. So MENUGROUP_SEQUENCE and MENU_GRAPH
        /// can both be 1 without clashing.
        /// </summary>
        private const int MENUGROUP_DEFAULT = 0;
        private const int MENUGROUP_SEQUENCE = 1;

        private const int MENU_GRAPH = 1;
        private const int MENU_EXPORT = 2;
        private const int MENU_SHARE = 3;
        private const int MENU_SEQUENCE = 4;
        private const int MENU_SAVE_SEQUENCE = 5;

        /// <summary>
        /// This holds the header's original AppBarLayout scroll flags from the layout, kept so they
        /// can be restored after being cleared to 0.
        /// </summary>
        private int scrollFlag;
        private FrameLayout flPatient;
        /// <summary>
        /// The menu is kept here so that the ModeSequence binding, which fires outside
        /// OnCreateOptionsMenu, can toggle the groups.
        /// </summary>
        private IMenu menu;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This is the same view as the swipeContainer field filled in FindActivityViews, and
            // flPatient below is the same view as btSeePatient.
            refreshLayout = (SwipeRefreshLayout)FindViewById(Resource.Id.swipeContainer);
            refreshLayout.SetColorSchemeResources(Resource.Color.as_blue);
            flPatient = FindViewById<FrameLayout>(Resource.Id.btSeePatient);
            // The cast requires the header's parent to be an AppBarLayout; any other parent throws
            // InvalidCastException here.
            scrollFlag = ((AppBarLayout.LayoutParams)flPatient.LayoutParameters).ScrollFlags;

            this.BuildBinding(vm => vm.GraphEnabled, () => GraphItem?.SetVisible(ViewModel.GraphEnabled));
            this.BuildBinding(vm => vm.ShowSaveSequenceButton, () =>
            {
                // A null value leaves the save item's visibility as it was, and only true or false
                // change it.
                if (ViewModel.ShowSaveSequenceButton.HasValue)
                    SaveSequenceItem?.SetVisible(ViewModel.ShowSaveSequenceButton.Value);
            });
            this.BuildBinding(vm => vm.Timeline.ShowBtSequence, () => SequenceItem?.SetVisible(ViewModel.Timeline.ShowBtSequence));
            this.BuildBinding(vm => vm.Timeline.ShowBtAdd, () => btAddElement.SetVisibility(ViewModel.Timeline.ShowBtAdd ? ViewStates.Visible : ViewStates.Gone));

            // Without the network version, ContainerRefreshing is never bound, and the
            // pull-to-refresh spinner is forced off once.
            if (SettingsHelper.HasNetworkVersion)
            {
                this.BuildBinding(vm => vm.ContainerRefreshing, () => refreshLayout.Refreshing = ViewModel.ContainerRefreshing);
            }
            else
                refreshLayout.Refreshing = false;

            this.BuildBinding(vm => vm.ShowEmptyPlaceHolder, () =>
            {
                var p = (AppBarLayout.LayoutParams)flPatient.LayoutParameters;
                // If the placeholder is showing, the flags become 0 and the header no longer
                // scrolls away. If not, the saved flags return. The params are assigned back so
                // the change is applied to the view.
                p.ScrollFlags = ViewModel.ShowEmptyPlaceHolder ? 0 : scrollFlag;
                flPatient.LayoutParameters = p;
            });

            this.BuildBinding(vm => vm.ModeSequence, () =>
            {
                // Before the menu exists this does nothing. The sequence group is then hidden at
                // menu creation regardless of the current mode.
                if (menu != null)
                {
                    if (ViewModel.ModeSequence)
                    {
                        menu.SetGroupVisible(MENUGROUP_DEFAULT, false);
                        menu.SetGroupVisible(MENUGROUP_SEQUENCE, true);
                        // The save item is hidden on entering the mode. The ShowSaveSequenceButton
                        // binding decides when it appears.
                        SaveSequenceItem.SetVisible(false);
                        AppCompat.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_navigation_close_inverted);
                        btAddElement.SetVisibility(ViewStates.Gone);
                        flPatient.Clickable = false;
                        // Returning here skips the restore steps below, which apply only when
                        // leaving sequence mode.
                        return;
                    }

                    menu.SetGroupVisible(MENUGROUP_DEFAULT, true);
                    menu.SetGroupVisible(MENUGROUP_SEQUENCE, false);
                    AppCompat.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_navigation_arrow_back_inverted);
                    btAddElement.SetVisibility(ViewStates.Visible);
                    flPatient.Clickable = true;
                }
            });
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // This runs if either tutorial is unseen.
            if (!SettingsHelper.TutoTimelineAdd || !SettingsHelper.TutoTimelinePatient)
            {
                new Async(() =>
                {
                    // The first delegate only waits 400 ms. The second delegate then shows the
                    // tutorials, which receive getters rather than views, so the add button and
                    // avatar are read when needed.
                    Thread.Sleep(400);

                }, () =>
                {
                    ViewModel.ShowTutos(() => btAddElement, () => ivwAvatar);
                }).Execute();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu _menu)
        {
            this.menu = _menu;

            // The sequence item is added only when the view model allows it and sequences are not
            // disabled globally. Otherwise SequenceItem stays null.
            if (ViewModel.Timeline.ShowBtSequence && !GlobalConsts.DisableSequence)
            {
                this.SequenceItem = this.menu.Add(
                    groupId: MENUGROUP_DEFAULT,
                    itemId: MENU_SEQUENCE,
                    order: 0,
                    title: "createRoutine".Translate());
                SequenceItem.SetShowAsActionFlags(ShowAsAction.Never);
            }

            GraphItem = menu.Add(
                groupId: MENUGROUP_DEFAULT,
                itemId: MENU_GRAPH,
                order: 0,
                title: "showGraphs".Translate());
            GraphItem.SetIcon(Resource.Drawable.ic_action_courbe);
            GraphItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            // Visibility is set here from the current value, because the GraphEnabled binding may
            // have fired before this item existed.
            GraphItem.SetVisible(ViewModel.GraphEnabled);

            // Export is always offered and always kept in the overflow menu.
            menu.Add(
                groupId: MENUGROUP_DEFAULT,
                itemId: MENU_EXPORT,
                order: 0,
                title: "exportTimeline".Translate()
            )
            .SetShowAsActionFlags(ShowAsAction.Never);

            if (ViewModel.Timeline.ShowBtShare)
            {
                menu.Add(
                    groupId: MENUGROUP_DEFAULT,
                    itemId: MENU_SHARE,
                    order: 0,
                    title: "share".Translate()
                )
                .SetShowAsActionFlags(ShowAsAction.Never);
            }
            // The title is read from the view model once, when the menu is built.
            SaveSequenceItem = menu.Add(
                    groupId: MENUGROUP_SEQUENCE,
                    itemId: MENU_SAVE_SEQUENCE,
                    order: 0,
                    title: ViewModel.GetSequenceNextButtonText);
            SaveSequenceItem.SetShowAsActionFlags(ShowAsAction.Always);
            // The sequence group starts hidden. The ModeSequence binding shows it when sequence
            // mode is entered.
            _menu.SetGroupVisible(MENUGROUP_SEQUENCE, false);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // In sequence mode the home button leaves the mode, and returning true stops the base
            // handler from navigating up.
            if (item.ItemId == Android.Resource.Id.Home && ViewModel.ModeSequence)
            {
                ViewModel.SwitchSequenceMode();
                return true;
            }

            // Every item, handled here or not, still reaches the base handler afterwards.
            switch (item.ItemId)
            {
                case MENU_EXPORT: ViewModel.ExportPatient(); break;
                case MENU_SHARE: ViewModel.SharePatient(); break;
                case MENU_GRAPH: ViewModel.ShowGraph(); break;
                case MENU_SEQUENCE: ViewModel.SwitchSequenceMode(); break;
                case MENU_SAVE_SEQUENCE: ViewModel.SaveSequence(); break;
            }
            return base.OnOptionsItemSelected(item);
        }

        #region Views

        public ImageView ivwAvatar;

        public AppCompatTextView tvwName;

        public AppCompatTextView tvwAge;

        public AppCompatTextView tvwCity;

        public FloatingActionButton btAddElement;

        public ProgressBar pbLoading;

        public LinearLayout vEmptyPlaceHolder;

        public ProgressBar pbSyncLoader;

        public RecyclerView rvTimeline;

        public FrameLayout btSeePatient;

        public SwipeRefreshLayout swipeContainer;

        #endregion

        protected override int LayoutRessourceId => Resource.Layout.a_timeline;

        /// <summary>
        /// btSeePatient and swipeContainer receive the same views that OnCreate also stores as
        /// flPatient and refreshLayout.
        /// </summary>
        protected override void FindActivityViews()
        {
            this.ivwAvatar = this.FindViewById<ImageView>(Resource.Id.ivwAvatar);
            this.tvwName = this.FindViewById<AppCompatTextView>(Resource.Id.tvwName);
            this.tvwAge = this.FindViewById<AppCompatTextView>(Resource.Id.tvwAge);
            this.tvwCity = this.FindViewById<AppCompatTextView>(Resource.Id.tvwCity);
            this.btAddElement = this.FindViewById<FloatingActionButton>(Resource.Id.btAddElement);
            this.pbLoading = this.FindViewById<ProgressBar>(Resource.Id.pbLoading);
            this.vEmptyPlaceHolder = this.FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            this.pbSyncLoader = this.FindViewById<ProgressBar>(Resource.Id.pbSyncLoader);
            this.rvTimeline = this.FindViewById<RecyclerView>(Resource.Id.rvTimeline);
            this.btSeePatient = this.FindViewById<FrameLayout>(Resource.Id.btSeePatient);
            this.swipeContainer = this.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
        }
    }
}
