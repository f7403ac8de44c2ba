/*
 * Lets the user pick timeline entries to export, using an overflow menu of six checkable "select
 * all" toggles: all, soin, constante, note, photo and treatment. Each item's checked and visible
 * state follows a view-model flag through bindings set up in OnCreate. Choosing an item calls the
 * matching Toggle method on the view model. The menu items do not exist yet when the bindings are
 * created, so the bindings use null-conditional calls, and OnCreateOptionsMenu seeds each item
 * from the view model's current values. OnCreate also asks the view model whether to show the
 * tutorial and schedules it if so.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;
using I18NPortable;
using System.Threading;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class ExportTimelineSelectionActivity : NotMainActivity<ExportTimelineSelectionActivity, ExportTimelineSelectionViewModel>
    {

        /// <summary>
        /// Public view fields filled by FindActivityViews from the a_export_timeline_selection
        /// layout; each is null until then.
        /// </summary>
        public RecyclerView rvTimeline;
        public ProgressBar pbLoading;
        public LinearLayout vEmptyPlaceHolder;
        public FloatingActionButton btExport;
        public AppCompatTextView vScrollHider;
        public FastScroller fast_scroller;
        public StickyIndex sticky_index_container;

        /// <summary>
        /// Menu item ids, each paired with the IMenuItem field that holds the created item;
        /// OnOptionsItemSelected switches on these same values, so an id must stay unique within
        /// this menu.
        /// </summary>
        private const int MENU_CHECK_ALL = 2;
        private IMenuItem MenuCheckAll;
        private const int MENU_CHECK_SOIN = 3;
        private IMenuItem MenuCheckSoin;
        private const int MENU_CHECK_CONSTANTE = 4;
        private IMenuItem MenuCheckConstante;
        private const int MENU_CHECK_NOTE = 5;
        private IMenuItem MenuCheckNote;
        private const int MENU_CHECK_PHOTO = 6;
        private IMenuItem MenuCheckPhoto;
        private const int MENU_CHECK_TRAITEMENT = 7;
        private IMenuItem MenuCheckTraitement;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Checked-state bindings, one per menu item. On Android, OnCreate runs before
            // OnCreateOptionsMenu, so a value pushed now finds a null field and the `?.` skips it;
            // OnCreateOptionsMenu applies the current value instead.
            this.BuildBinding(vm => vm.AllChecked, allChecked => MenuCheckAll?.SetChecked(allChecked));
            this.BuildBinding(vm => vm.AllSoinChecked, allChecked => MenuCheckSoin?.SetChecked(allChecked));
            this.BuildBinding(vm => vm.AllConstanteChecked, allChecked => MenuCheckConstante?.SetChecked(allChecked));
            this.BuildBinding(vm => vm.AllNoteChecked, allChecked => MenuCheckNote?.SetChecked(allChecked));
            this.BuildBinding(vm => vm.AllPhotoChecked, allChecked => MenuCheckPhoto?.SetChecked(allChecked));
            this.BuildBinding(vm => vm.AllTraitementChecked, allChecked => MenuCheckTraitement?.SetChecked(allChecked));

            // Visibility bindings: an enabled flag of false hides the item (SetVisible) rather
            // than greying it out. The lambda parameter is named allChecked but carries the
            // enabled flag.
            this.BuildBinding(vm => vm.AllCheckEnabled, allChecked => MenuCheckAll?.SetVisible(allChecked));
            this.BuildBinding(vm => vm.AllSoinCheckEnabled, allChecked => MenuCheckSoin?.SetVisible(allChecked));
            this.BuildBinding(vm => vm.AllConstanteCheckEnabled, allChecked => MenuCheckConstante?.SetVisible(allChecked));
            this.BuildBinding(vm => vm.AllNoteCheckEnabled, allChecked => MenuCheckNote?.SetVisible(allChecked));
            this.BuildBinding(vm => vm.AllPhotoCheckEnabled, allChecked => MenuCheckPhoto?.SetVisible(allChecked));
            this.BuildBinding(vm => vm.AllTraitementCheckEnabled, allChecked => MenuCheckTraitement?.SetVisible(allChecked));


            // NeedShowTutos gets a callback. When it runs, the first delegate given to Async
            // sleeps 400 ms, then the second calls ShowTutos with lazy lookups, so the target
            // views are located only when ShowTutos invokes them.
            this.ViewModel.NeedShowTutos(() =>
            {
                new Async(
                    () => Java.Lang.Thread.Sleep(400),
                    () =>
                    {
                        this.ViewModel.ShowTutos(
                            () => FindViewById(Resource.Id.llTimelineIconContainer),
                            () => Toolbar.GetChildAt(2)
                        );
                    }
                ).Execute();
            });
        }

        protected override int LayoutRessourceId => Resource.Layout.a_export_timeline_selection;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Items are built from the view model's current values because any earlier binding
            // pushes were dropped while these fields were null. The order arguments 1 to 6 fix
            // their position in the overflow menu.
            MenuCheckAll = AddCheckableMenu(menu, "all".Translate(), MENU_CHECK_ALL, 1, ViewModel.AllChecked, ViewModel.AllCheckEnabled);
            MenuCheckSoin = AddCheckableMenu(menu, "soin".Translate(), MENU_CHECK_SOIN, 2, ViewModel.AllSoinChecked, ViewModel.AllSoinCheckEnabled);
            MenuCheckConstante = AddCheckableMenu(menu, "constante".Translate(), MENU_CHECK_CONSTANTE, 3, ViewModel.AllConstanteChecked, ViewModel.AllConstanteCheckEnabled);
            MenuCheckNote = AddCheckableMenu(menu, "note".Translate(), MENU_CHECK_NOTE, 4, ViewModel.AllNoteChecked, ViewModel.AllNoteCheckEnabled);
            MenuCheckPhoto = AddCheckableMenu(menu, "photo".Translate(), MENU_CHECK_PHOTO, 5, ViewModel.AllPhotoChecked, ViewModel.AllPhotoCheckEnabled);
            MenuCheckTraitement = AddCheckableMenu(menu, "treatment".Translate(), MENU_CHECK_TRAITEMENT, 6, ViewModel.AllTraitementChecked, ViewModel.AllTraitementCheckEnabled);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Adds a checkable item to group 0 that never shows as a toolbar action. The enabled
        /// argument maps to visibility, not to SetEnabled.
        /// </summary>
        private IMenuItem AddCheckableMenu(IMenu menu, string text, int id, int order, bool isChecked, bool enabled)
        {
            IMenuItem menuItem = menu.Add(0, id, order, text);
            menuItem.SetShowAsActionFlags(ShowAsAction.Never);
            menuItem.SetCheckable(true);
            menuItem.SetChecked(isChecked);
            menuItem.SetVisible(enabled);
            return menuItem;
        }

        /// <summary>
        /// Each known id toggles its group on the view model and returns true to consume the event.
        /// The check mark is not flipped here; it changes only when the view model's matching
        /// AllXChecked value changes and the binding pushes it. Other ids, such as the home arrow,
        /// fall through to the base.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case MENU_CHECK_ALL:
                    this.ViewModel.ToggleCheckAll();
                    return true;
                case MENU_CHECK_SOIN:
                    this.ViewModel.ToggleCheckAllSoin();
                    return true;
                case MENU_CHECK_CONSTANTE:
                    this.ViewModel.ToggleCheckAllConstante();
                    return true;
                case MENU_CHECK_NOTE:
                    this.ViewModel.ToggleCheckAllNote();
                    return true;
                case MENU_CHECK_PHOTO:
                    this.ViewModel.ToggleCheckAllPhoto();
                    return true;
                case MENU_CHECK_TRAITEMENT:
                    this.ViewModel.ToggleCheckAllTraitement();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected override void FindActivityViews()
        {
            rvTimeline = FindViewById<RecyclerView>(Resource.Id.rvTimeline);
            pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
            vEmptyPlaceHolder = FindViewById<LinearLayout>(Resource.Id.vEmptyPlaceHolder);
            btExport = FindViewById<FloatingActionButton>(Resource.Id.btExport);
            vScrollHider = FindViewById<AppCompatTextView>(Resource.Id.vScrollHider);
            fast_scroller = FindViewById<FastScroller>(Resource.Id.fast_scroller);
            sticky_index_container = FindViewById<StickyIndex>(Resource.Id.sticky_index_container);
        }
    }
}
