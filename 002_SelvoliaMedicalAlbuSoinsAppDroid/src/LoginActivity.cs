/*
 * Login screen that Android can open from view links with the albusoins scheme; it adds nothing to
 * its base class.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	/// <summary>
	/// Android keeps this activity alive on rotation, screen-size or keyboard changes instead of
	/// recreating it.
	/// </summary>
	[Activity(Theme = "@style/LauncherTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
	[IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault }, DataScheme = "albusoins", DataHost = "", DataPathPrefix = "/")]
	public class LoginActivity : LoginActivityBase
	{
		public LoginActivity() : base()
		{
		}
	}
}
