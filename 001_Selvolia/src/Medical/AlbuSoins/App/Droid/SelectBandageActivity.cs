/*
 * Enum selection screen for SuiviPlaiesBandageViewModel that extends SelectEnumActivity with a
 * detail edit field and routes SaveAction to ViewModel.Save.
 */
namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using Android.App;
    using Android.Content.PM;
    using Android.Runtime;
    using AndroidX.AppCompat.Widget;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectBandageActivity : SelectEnumActivity<SelectBandageActivity, SuiviPlaiesBandageViewModel>
    {
        public AppCompatEditText etDetail;

        protected override int LayoutRessourceId => Resource.Layout.a_suivi_plaies_enum_bandage;

        protected override void FindActivityViews()
        {
            // Base lookups run first so the inherited view fields are set before etDetail is
            // added.
            base.FindActivityViews();
            etDetail = (AppCompatEditText)FindViewById(Resource.Id.etDetail);
        }

        protected override void SaveAction()
        {
            ViewModel.Save();
        }
    }
}
