/*
 * Photo screen for AddPhotoViewModel with an image view and description and tag edit fields taken
 * from the a_add_photo layout. OnCreateOptionsMenu adds one save item with a check-mark icon, and
 * choosing it makes OnOptionsItemSelected call ViewModel.SavePhoto before handing the event to the
 * base class. BackMessageDetails gives the ManageReturnActivity base its phrase.
 */
using System;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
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
    public class AddPhotoActivity : ManageReturnActivity<AddPhotoActivity, AddPhotoViewModel>
    {
        public AppCompatImageView ivwPhoto;

        public AppCompatEditText edtDescription;

        public AppCompatEditText edtTag;

        /// <summary>
        /// Phrase read by the ManageReturnActivity base through this override.
        /// </summary>
        override protected string BackMessageDetails => "cette photo";

        private const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is a literal string, not a translated key like the "save" key used
            // elsewhere.
            var menuItem = menu.Add(0, MENU_SAVE, 0, "Sauvegarder photo");
            menuItem.SetIcon(Resource.Drawable.ic_action_done);
            menuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_SAVE))
            {
                ViewModel.SavePhoto();
            }

            // The base result is returned even when the save item matched.
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            ivwPhoto = FindViewById<AppCompatImageView>(Resource.Id.ivwPhoto);
            edtDescription = FindViewById<AppCompatEditText>(Resource.Id.edtDescription);
            edtTag = FindViewById<AppCompatEditText>(Resource.Id.edtTag);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_add_photo;
    }
}
