/*
 * Launcher activity for the login screen, bound to LoginViewModel and marked as the root screen.
 * Its constructor builds the factory singleton before any lifecycle callback runs. OnCreate swaps
 * the launcher theme for the app theme, then shows the disclaimer and asks for permissions only
 * from the disclaimer's callback. The data URI of an incoming intent is stored on the view model.
 * This covers both the intent that started the activity, once the view model exists, and any later
 * intent delivered to the existing instance.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.FloatingActionButton;
using Selvolia.Mobile.Common.Core.Droid;
using static Android.App.ActionBar;
using static Android.Content.Res.Resources;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// MainLauncher makes this the entry point from the device launcher. LauncherTheme applies only
    /// until OnCreate sets AppTheme.
    /// </summary>
    [Activity(MainLauncher = true, Theme = "@style/LauncherTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class LoginActivityBase : ActivityBase<LoginActivityBase, LoginViewModel>
    {

        public Selvolia.Mobile.Common.Droid.AppButton btSubscription;

        public Selvolia.Mobile.Common.Droid.AppButton btConnection;

        public Selvolia.Mobile.Common.Droid.AppButton btFogottenPassword;

        public Selvolia.Mobile.Common.Droid.AppEditText edtLogin;

        public Selvolia.Mobile.Common.Droid.AppEditText edtPassword;

        public LinearLayout llRememberUser;

        public AppCompatCheckBox cbRememberUser;

        public LoginActivityBase() : base()
        {
            // The factory is created with the application's software marks in the constructor,
            // which runs before OnCreate and every other override here.
            DroidFactory.CreateSingleton(ASApplication.SoftwareMark, ASApplication.SubSoftwareMark);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // SetTheme must come before base.OnCreate, so that the views created afterwards use
            // AppTheme rather than the LauncherTheme declared on the activity.
            this.SetTheme(Resource.Style.AppTheme);
            base.OnCreate(bundle);

            // The permission request waits inside the callback given to ShowDisclaimer, so it is
            // not issued alongside the disclaimer.
            ViewModel.ShowDisclaimer(() =>
            {
                DroidPermissionManager.AskAppMandatoryPermission(Factory.Singleton);
            });
        }

        /// <summary>
        /// This is reached when an intent arrives for the already running instance, for example a
        /// second deep link. The new URI replaces the stored one.
        /// </summary>
        protected override void OnNewIntent(Intent _intent)
        {
            base.OnNewIntent(_intent);

            SetDeepLinkUri(_intent);
        }

        /// <summary>
        /// An intent with no data leaves any previously stored DeepLinkUri untouched rather than
        /// clearing it.
        /// </summary>
        private void SetDeepLinkUri(Intent _intent)
        {
            if (_intent != null && _intent.Data != null)
            {
                ViewModel.DeepLinkUri = _intent.Data.ToString();
            }
        }

        protected override void OnViewModelInstanciated(Bundle _bundle)
        {
            base.OnViewModelInstanciated(_bundle);

            // The launching intent is read here rather than in OnCreate because the URI is stored
            // on ViewModel, which must exist first.
            SetDeepLinkUri(this.Intent);
        }

        protected override void FindActivityViews()
        {
            this.btSubscription = (Selvolia.Mobile.Common.Droid.AppButton)FindViewById(Resource.Id.btSubscription);
            this.btConnection = (Selvolia.Mobile.Common.Droid.AppButton)FindViewById(Resource.Id.btConnection);
            this.btFogottenPassword = (Selvolia.Mobile.Common.Droid.AppButton)FindViewById(Resource.Id.btFogottenPassword);
            this.edtLogin = (Selvolia.Mobile.Common.Droid.AppEditText)FindViewById(Resource.Id.edtLogin);
            this.edtPassword = (Selvolia.Mobile.Common.Droid.AppEditText)FindViewById(Resource.Id.edtPassword);
            this.llRememberUser = (LinearLayout)FindViewById(Resource.Id.llRememberUser);
            this.cbRememberUser = (AppCompatCheckBox)FindViewById(Resource.Id.cbRememberUser);

        }

        protected override int LayoutRessourceId => Resource.Layout.a_login;

        public override bool IsRoot => true;
    }
}
