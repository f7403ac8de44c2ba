/*
 * Enum selection screen for SuiviPlaiesStageViewModel whose SaveAction calls ViewModel.Save and
 * whose layout's bottom bar is hidden.
 */
namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectStageActivity : SelectEnumActivity<SelectStageActivity, SuiviPlaiesStageViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Runs after base.OnCreate so the layout is in place; if a_suivi_plaies_enum_stage has
            // no llBottom, FindViewById returns null and this line throws.
            FindViewById(Resource.Id.llBottom).Visibility = ViewStates.Gone;
        }

        protected override int LayoutRessourceId => Resource.Layout.a_suivi_plaies_enum_stage;

        protected override void SaveAction()
        {
            ViewModel.Save();
        }
    }
}
