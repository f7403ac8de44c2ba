/*
 * Screen for DisplayQRCodeViewModel that holds an image view, two FrameLayout buttons and a
 * LinearLayout from the a_display_qrcode layout. One toolbar item, built in OnCreateOptionsMenu,
 * leads OnOptionsItemSelected to ViewModel.ShareQRCode; FindActivityViews sets the view fields.
 */
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using I18NPortable;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using AndroidX.AppCompat.Widget;
    using Fragment = AndroidX.Fragment.App.Fragment;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class DisplayQRCodeActivity : NotMainActivity<DisplayQRCodeActivity, DisplayQRCodeViewModel>
    {
        public AppCompatImageView ivwQRCodeImage;

        public FrameLayout btSendToDoc;

        public FrameLayout btSendToNurse;

        public LinearLayout llSendToDoc;

        protected override int LayoutRessourceId => Resource.Layout.a_display_qrcode;

        private const int MENU_SHARE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is the translated "save" key and the icon is the share drawable; IfRoom
            // moves the item to the overflow menu when the toolbar is full.
            var menuItem = menu.Add(0, MENU_SHARE, 0, "save".Translate());
            menuItem.SetIcon(Resource.Drawable.ic_action_social_share);
            menuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == MENU_SHARE)
            {
                // Returning true stops the event here, so the base class never handles MENU_SHARE.
                ViewModel.ShareQRCode();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            ivwQRCodeImage = FindViewById<AppCompatImageView>(Resource.Id.ivwQRCodeImage);
            btSendToDoc = FindViewById<FrameLayout>(Resource.Id.btSendToDoc);
            btSendToNurse = FindViewById<FrameLayout>(Resource.Id.btSendToNurse);
            llSendToDoc = FindViewById<LinearLayout>(Resource.Id.llSendToDoc);
        }
    }
}
