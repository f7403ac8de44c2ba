/*
 * Screen for SuiviPlaiesStateViewModel with a detail field and a RecyclerView from the
 * a_suivi_plaies_state layout. Saving goes through BackingResultActivity: the OK item added in
 * OnCreateOptionsMenu ends in SaveAction, which calls ViewModel.Save.
 */
using System.Reactive.Linq;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using I18NPortable;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using Android.App;
    using Android.Content.PM;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.Widget;
    using AndroidX.RecyclerView.Widget;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectStateActivity : BackingResultActivity<SelectStateActivity, SuiviPlaiesStateViewModel>
    {
        public AppCompatEditText etDetail;
        public RecyclerView rvState;

        protected override int LayoutRessourceId => Resource.Layout.a_suivi_plaies_state;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Item id TO_HOME is the OK action that the base class handles, which in turn calls
            // SaveAction.
            menu.Add(0, (int)MenuItems.TO_HOME, 0, "OK").SetShowAsActionFlags(ShowAsAction.Always);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }

        protected override void FindActivityViews()
        {
            // Plain casts: a view of another type under either id throws InvalidCastException,
            // while a missing id leaves the field null.
            etDetail = (AppCompatEditText)FindViewById(Resource.Id.etDetail);
            rvState = (RecyclerView)FindViewById(Resource.Id.rvState);
        }
    }
}
