/*
 * Shows one picture full screen and gives the shared display-picture base activity this app's
 * layout, views, factory and resource lookup. The base class does the loading. This class only
 * supplies the image view, progress bar, comments view and thumbnail URL through its overrides. An
 * edit action appears only when the view model provides a handler for it.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using I18NPortable;

using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class DisplayPictureActivity : DisplayPictureBaseActivity<DisplayPictureActivity, DisplayPictureViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        /// <summary>
        /// Returning false marks the activity as a pushed screen and not a root screen of the app.
        /// </summary>
        public override bool IsRoot { get => false; }

        protected override int LayoutRessourceId => Resource.Layout.a_display_picture;
        protected override int ToolbarId => Resource.Id.toolbar;
        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;
        /// <summary>
        /// The factory is the singleton for this app's generic arguments, the same one the fragment
        /// base returns.
        /// </summary>
        protected override Factory Factory => Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton;

        public const int MENU_EDIT = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The edit item is added only when the view model has an action for it. Without one,
            // the menu has no edit entry, and MENU_EDIT can never be selected.
            if (ViewModel.RightBarButtonItemAction != null)
            {
                var item2 = menu.Add(0, MENU_EDIT, 0, "edit".Translate());
                item2.SetShowAsActionFlags(ShowAsAction.Always);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_EDIT))
            {
                // This path is only reachable when the item was added, which happens only when the
                // action is non-null.
                ViewModel.RightBarButtonItemAction();
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override ImageView GetIvPhotoView()
        {
            return FindViewById<ImageView>(Resource.Id.ivwDisplayPicture);
        }

        protected override ProgressBar GetProgressBar()
        {
            return FindViewById<ProgressBar>(Resource.Id.pbLoading);
        }

        protected override string GetThumbnailUrl(string _originalPath)
        {
            // The requested size depends on where the picture was opened from: the timeline photo
            // size if it came from the timeline, and the large patient avatar size otherwise.
            return DisplayImageOptionsHelper.AppendSizeParameters(_originalPath, ViewModel.FromTimeline ? UILSize.TimelinePhotoSize() : UILSize.PatientAvatarBig());
        }

        protected override AppCompatTextView GetTvPictureComments()
        {
            return FindViewById<AppCompatTextView>(Resource.Id.tvPictureComments);
        }

        protected override int ResolveDrawableResource(string _path)
        {
            return Resource.Drawable.Resolve(_path);
        }
    }
}
