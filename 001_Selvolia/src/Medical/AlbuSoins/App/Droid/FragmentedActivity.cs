/*
 * Ties the shared generic FragmentedActivity to this app's Factory, eViewKind, DatabaseManager,
 * LogManager and Guid key type, so app screens only supply TView and TViewModel. It gives the base
 * this app's toolbar and sync progress-bar resource ids and hands it the Factory singleton.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class FragmentedActivity<TView, TViewModel> : Selvolia.Mobile.Common.Core.Droid.FragmentedActivity<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
        where TView : ActivityBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
        where TViewModel : ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>, IFragmentedViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>, new()
    {
        protected override int ToolbarId => Resource.Id.toolbar;
        protected override Factory Factory => Factory.Singleton;

        protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;



    }
}
