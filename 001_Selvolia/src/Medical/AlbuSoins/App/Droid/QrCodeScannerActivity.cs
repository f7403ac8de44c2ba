/*
 * QR code scanning screen built on the generic scanner activity, which is typed with this app's
 * factory, view kind, database, log and id types. It supplies the layout, toolbar, progress bar
 * and fragment container ids, the factory singleton, and an overlay view. A toolbar flash item
 * toggles the scanner fragment's torch. A local flag, starting off, chooses which flash icon to
 * show.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using static Android.Provider.UserDictionary;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Unlike the other screens, which handle rotation themselves, this one is locked to portrait.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class QrCodeScannerActivity : QRCodeScannerBaseActivity<QrCodeScannerActivity, QRCodeScannerViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        private const int MENU_FLASHLIGHT = 1;

        private IMenuItem FlashMenuItem { get; set; }

        /// <summary>
        /// This mirrors the torch state for the icon. It starts false to match the flash-off icon
        /// set in OnCreateOptionsMenu.
        /// </summary>
        private bool FlashEnabled { get; set; }

        public AppCompatTextView tvScanQrCodeExplanation;

        protected override int LayoutRessourceId => Resource.Layout.a_qrcode_scanner;

        public override bool IsRoot => false;

        protected override int ToolbarId => Resource.Id.toolbar;

        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;

        protected override Factory Factory => Factory.Singleton;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            FlashMenuItem = menu.Add(0, MENU_FLASHLIGHT, 0, "Flash");
            FlashMenuItem.SetIcon(Resource.Drawable.ic_action_image_flash_off);
            FlashMenuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == MENU_FLASHLIGHT)
            {
                // The torch is toggled first, and then the flag is flipped. For example, on the
                // first tap false becomes true, and the icon switches to flash_on.
                ScannerFragment.ToggleTorch();
                FlashEnabled = !FlashEnabled;
                FlashMenuItem.SetIcon(FlashEnabled ? Resource.Drawable.ic_action_image_flash_on :
                                                     Resource.Drawable.ic_action_image_flash_off);
                // Returning true consumes the tap, so the base handler never sees the flash item.
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            tvScanQrCodeExplanation = FindViewById<AppCompatTextView>(Resource.Id.tvScanQrCodeExplanation);
        }

        protected override int GetFragmentContainerId()
        {
            return Resource.Id.qrCodeScannerFragment;
        }

        protected override View GetOverlay()
        {
            // The container supplies layout parameters only. Because attachToRoot is false, the
            // overlay is returned unattached, and the container is left unchanged.
            var container = FindViewById<FrameLayout>(this.GetFragmentContainerId());
            return LayoutInflater.Inflate(Resource.Layout.f_qrcode_overlay, container, false);
        }
    }
}
