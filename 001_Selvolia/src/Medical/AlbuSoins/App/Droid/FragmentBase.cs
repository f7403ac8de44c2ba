/*
 * Binds the shared fragment base to this app's factory, view kinds, database, log manager and Guid
 * keys, so app fragments only name their view and view model.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public abstract class FragmentBase<TView, TViewModel> : Selvolia.Mobile.Common.Core.Droid.FragmentBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, Guid>
        where TView : Selvolia.Mobile.Common.Core.Droid.FragmentBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
        where TViewModel : ViewModel, new()
    {
        /// <summary>
        /// The app's factory singleton, so every fragment resolves through the same instance.
        /// </summary>
        public override Factory Factory { get => Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton; }
    }
}
