/*
 * Activity listing cabinets in a RecyclerView with a loading bar, laid out by a_select_cabinet. An
 * "OK" action with a done icon calls the view model's Validate.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class SelectCabinetActivity : NotMainActivity<SelectCabinetActivity, SelectCabinetViewModel>
	{
		protected override int LayoutRessourceId => Resource.Layout.a_select_cabinet;

		public RecyclerView rvCabinets;
		public ProgressBar pbLoading;

		private const int MENU_SAVE = 1;

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// The label is a literal "OK" and is not translated.
			var save = menu.Add(0, MENU_SAVE, 0, "OK");
			save.SetIcon(Resource.Drawable.ic_action_done);
			save.SetShowAsActionFlags(ShowAsAction.IfRoom);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// After Validate runs, the base handler still runs, and its result is what is
			// returned.
			if (item.ItemId.Equals(MENU_SAVE))
				ViewModel.Validate();
			return base.OnOptionsItemSelected(item);
		}

		protected override void FindActivityViews()
		{
			this.rvCabinets = (RecyclerView)this.FindViewById(Resource.Id.rvCabinets);
			this.pbLoading = FindViewById<ProgressBar>(Resource.Id.pbLoading);
		}
	}
}
