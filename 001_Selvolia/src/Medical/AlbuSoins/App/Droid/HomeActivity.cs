/*
 * Home screen, bound to HomeViewModel. On creation it tags crash reports with the user id and asks
 * for the mandatory app permissions. It then either passes a pending deep link to the device
 * manager or lets the view model show at most one promotional screen. FindActivityViews fills the
 * public view fields, and two of them alias other fields.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.Crashlytics.Android;
using Selvolia.Mobile.Common.Core.Droid;
using Xamarin.Essentials;
using static Android.App.ActionBar;
using static Android.Content.Res.Resources;
using static Selvolia.Medical.AlbuSoins.App.Droid.DroidPermissionManager;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Rotation, screen-size and keyboard changes are handled by the running activity instead of
    /// destroying and recreating it, so the view model and a consumed deep link are not reset on
    /// rotation.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class HomeActivity : NotMainActivity<HomeActivity, HomeViewModel>
    {
        private const int MENU_DISCONNECT = 1;

        protected override int LayoutRessourceId => Resource.Layout.a_home;

        protected override void OnCreate(Bundle bundle)
        {
            // This runs before any of the steps below touch ViewModel or Factory.Singleton.
            base.OnCreate(bundle);

            // Crash reports sent from now on carry the current user id as their identifier.
            Crashlytics.SetUserIdentifier(SettingsHelper.UserId.ToString());

            AskAppMandatoryPermission(Factory.Singleton);

            // A deep link takes priority, and no promotion is shown on that launch.
            if (ViewModel.DeepLinkUri != null)
            {
                Factory.Singleton.DeviceManager.HandleDeepLinking(ViewModel.DeepLinkUri, true);
                // The link is cleared after handling, so a later OnCreate on the same view model
                // does not process it a second time.
                ViewModel.DeepLinkUri = null;
            }
            else
            {
                // The sequences promotion is tried only when this call returns false. If the
                // network promotion is shown, the sequences one is skipped for this creation.
                if (!ViewModel.ShowAlbuSoinsReseauPromIfNeeded())
                    ViewModel.ShowSequencesPromIfNeeded();
            }

        }

        /// <summary>
        /// The empty body stops the base back-arrow setup from running on this screen.
        /// </summary>
        protected override void SetBackArrow()
        {
        }

        /// <summary>
        /// The empty body stops the base title-margin adjustment from running.
        /// </summary>
        protected override void SetTitleMargin()
        {
        }

        #region Views

        public ImageView ivAvatar;

        public Selvolia.Mobile.Common.Droid.AppButton btPatients;

        public Selvolia.Mobile.Common.Droid.AppButton btSettings;

        public Selvolia.Mobile.Common.Droid.AppButton btShare;

        public FrameLayout flHomeInfos;

        public FrameLayout btFlHomeInfos;

        public FrameLayout flHomePatient;

        public FrameLayout btFlHomePatient;

        public AppCompatTextView tvHomeInfos;

        public AppCompatTextView tvPatientName;

        #endregion

        protected override void FindActivityViews()
        {
            this.ivAvatar = this.FindViewById<ImageView>(Resource.Id.ivPatientAvatar);
            this.btPatients = this.FindViewById<Selvolia.Mobile.Common.Droid.AppButton>(Resource.Id.btPatients);
            this.btSettings = this.FindViewById<Selvolia.Mobile.Common.Droid.AppButton>(Resource.Id.btSettings);
            this.btShare = this.FindViewById<Selvolia.Mobile.Common.Droid.AppButton>(Resource.Id.btShare);
            this.flHomeInfos = this.FindViewById<FrameLayout>(Resource.Id.flHomeInfos);
            // This is the same FrameLayout object as flHomeInfos, not a second view, so anything
            // bound to either field acts on one view.
            this.btFlHomeInfos = flHomeInfos;
            this.flHomePatient = this.FindViewById<FrameLayout>(Resource.Id.flHomePatient);
            // This aliases flHomePatient in the same way.
            this.btFlHomePatient = flHomePatient;
            this.tvHomeInfos = this.FindViewById<AppCompatTextView>(Resource.Id.tvHomeInfos);
            this.tvPatientName = this.FindViewById<AppCompatTextView>(Resource.Id.tvPatientName);
        }

    }
}
