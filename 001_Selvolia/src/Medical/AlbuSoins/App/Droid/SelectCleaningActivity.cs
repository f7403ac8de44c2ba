/*
 * Enum selection screen for SuiviPlaiesCleaningViewModel: SelectEnumActivity plus a detail edit
 * field, with SaveAction calling ViewModel.Save.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.AppCompat.Widget;


namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectCleaningActivity : SelectEnumActivity<SelectCleaningActivity, SuiviPlaiesCleaningViewModel>
    {
        public AppCompatEditText etDetail;

        protected override int LayoutRessourceId => Resource.Layout.a_suivi_plaies_enum_cleaning;

        protected override void FindActivityViews()
        {
            // Keeps the base lookups first; the cast below throws if etDetail is not an
            // AppCompatEditText.
            base.FindActivityViews();
            etDetail = (AppCompatEditText)FindViewById(Resource.Id.etDetail);
        }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }
    }
}
