/*
 * Settings screen with author name, email and phone fields, version and sync labels, and frame
 * layouts for the version, disconnect, sync, help, idea and assistance entries. All three ways out
 * call SaveAndClose: the back button, the toolbar home arrow and the OK action. This routes every
 * exit through the view model, so there is no exit path that skips it.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using I18NPortable;
using Plugin.InAppBilling;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	[Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
	public class SettingsActivity : NotMainActivity<SettingsActivity, SettingsViewModel>
	{
		public AppCompatEditText etAuthorFirstname;
		public AppCompatEditText etAuthorLastname;
		public AppCompatEditText etAuthorEmail;
		public AppCompatEditText etAuthorPhone;
		public AppCompatTextView tvVersionNumber;
		public AppCompatTextView tvVersion;
		public AppCompatTextView tvSync;
		public FrameLayout flVersion;
		public FrameLayout flNetworkVersion;

		public FrameLayout flDisconnect;
		public FrameLayout flSync;
		public FrameLayout flDisplayHelp;
		public FrameLayout flDisplayIdea;
		public FrameLayout flContactAssistance;

		public const int MENU_OK = 1;

		protected override int LayoutRessourceId => Resource.Layout.a_settings;

		/// <summary>
		/// The base OnBackPressed is not called, so pressing back does not finish the activity by
		/// itself; closing is left to SaveAndClose.
		/// </summary>
		public override void OnBackPressed()
		{
			this.ViewModel.SaveAndClose();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Always shown in the toolbar; the "OK" title is a literal and is not translated.
			menu.Add(0, MENU_OK, 0, "OK").SetShowAsActionFlags(ShowAsAction.Always);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Android.Resource.Id.Home is the toolbar up arrow. Handling it here gives it the same
			// save path as OK and the back button instead of the base's default navigation.
			if (item.ItemId == Android.Resource.Id.Home || item.ItemId == MENU_OK)
			{
				this.ViewModel.SaveAndClose();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		protected override void FindActivityViews()
		{
			etAuthorFirstname = FindViewById<AppCompatEditText>(Resource.Id.etAuthorFirstname);
			etAuthorLastname = FindViewById<AppCompatEditText>(Resource.Id.etAuthorLastname);
			etAuthorEmail = FindViewById<AppCompatEditText>(Resource.Id.etAuthorEmail);
			etAuthorPhone = FindViewById<AppCompatEditText>(Resource.Id.etAuthorPhone);
			tvVersionNumber = FindViewById<AppCompatTextView>(Resource.Id.tvVersionNumber);
			tvVersion = FindViewById<AppCompatTextView>(Resource.Id.tvVersion);
			tvSync = FindViewById<AppCompatTextView>(Resource.Id.tvSync);
			flVersion = FindViewById<FrameLayout>(Resource.Id.flVersion);
			flNetworkVersion = FindViewById<FrameLayout>(Resource.Id.flNetworkVersion);

			flDisconnect = FindViewById<FrameLayout>(Resource.Id.flDisconnect);
			flSync = FindViewById<FrameLayout>(Resource.Id.flSync);
			flDisplayHelp = FindViewById<FrameLayout>(Resource.Id.flDisplayHelp);
			flDisplayIdea = FindViewById<FrameLayout>(Resource.Id.flDisplayIdea);
			flContactAssistance = FindViewById<FrameLayout>(Resource.Id.flContactAssistance);
		}
	}
}
