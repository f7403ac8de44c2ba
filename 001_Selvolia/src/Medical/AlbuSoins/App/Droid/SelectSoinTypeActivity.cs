/*
 * Selection screen for care types, bound to SelectSoinTypeViewModel, holding a RecyclerView and a
 * floating add button. The OnCreate override only delegates to the base.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SelectSoinTypeActivity : NotMainActivity<SelectSoinTypeActivity, SelectSoinTypeViewModel>
    {
        public RecyclerView rvSelectSoinType;

        public FloatingActionButton btAddElement;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void FindActivityViews()
        {
            rvSelectSoinType = FindViewById<RecyclerView>(Resource.Id.rvSelectSoinType);
            // The btAddElement id is shared with other layouts. The lookup stays within this
            // activity's content view.
            btAddElement = FindViewById<FloatingActionButton>(Resource.Id.btAddElement);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_select_soin_type;
    }
}
