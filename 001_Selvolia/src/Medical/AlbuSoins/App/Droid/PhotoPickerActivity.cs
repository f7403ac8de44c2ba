/*
 * Photo picker screen that leaves all work to PhotoPickerBaseActivity: the generic arguments fix
 * the view model, factory, view-kind enum, database and log managers and Guid as id type, and the
 * overrides give the base its layout, progress bar, toolbar and RecyclerView.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

using eViewKind = Selvolia.Medical.AlbuSoins.App.eViewKind;
using Factory = Selvolia.Medical.AlbuSoins.App.Factory;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class PhotoPickerActivity : PhotoPickerBaseActivity<PhotoPickerActivity, PhotoPickerViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        /// <summary>
        /// Reported to the base class as a non-root screen.
        /// </summary>
        override public bool IsRoot => false;

        protected override Factory Factory => Factory.Singleton;

        protected override int LayoutRessourceId => Resource.Layout.a_photo_picker;

        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;

        protected override int ToolbarId => Resource.Id.toolbar;

        /// <summary>
        /// Looks the view up again on every call instead of caching it.
        /// </summary>
        override protected RecyclerView GetRecyclerView() => FindViewById<RecyclerView>(Resource.Id.rvPhotoPicker);
    }
}
