/*
 * Activity with a name input, a recap text and two save frames, laid out by a_add_new_sequence. It
 * keeps references to those views and sends the inherited save action to its view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	public class AddNewSequenceActivity: BackingResultActivity<AddNewSequenceActivity, AddNewSequenceViewModel>
	{
		public AppCompatEditText edtConstanteName = null;
		public AppCompatTextView tvwRecap = null;

		public FrameLayout flSave = null, flSaveDispense = null;
		/// <summary>
		/// Each field stays null until this lookup runs, and it stays null if the id is missing
		/// from the layout.
		/// </summary>
		protected override void FindActivityViews()
		{
			this.edtConstanteName = this.FindViewById<AppCompatEditText>(Resource.Id.edtConstanteName);
			this.tvwRecap = this.FindViewById<AppCompatTextView>(Resource.Id.tvwRecap);

			this.flSave = this.FindViewById<FrameLayout>(Resource.Id.flSave);
			this.flSaveDispense = this.FindViewById<FrameLayout>(Resource.Id.flSaveDispense);
		}

		/// <summary>
		/// The save action always passes SaveAndDispenseType.None. flSaveDispense is only looked up
		/// in this class.
		/// </summary>
		protected override void SaveAction()
			=> this.ViewModel.SaveNewType(SaveAndDispenseType.None);

		protected override int LayoutRessourceId => Resource.Layout.a_add_new_sequence;
	}
}
