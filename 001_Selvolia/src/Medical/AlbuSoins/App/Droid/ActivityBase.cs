/*
 * Specialises the shared generic activity base for this app. It fixes the Factory singleton, the
 * view-kind enum, the database and log managers and Guid keys as type arguments, and supplies the
 * toolbar and sync progress bar resource ids.
 */
using Android.OS;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
	public abstract class ActivityBase<TView, TViewModel> : Selvolia.Mobile.Common.Core.Droid.ActivityBase<TView, TViewModel, Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
		where TView : ActivityBase<TView, TViewModel>
		where TViewModel : ViewModel<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>, new()
	{
		protected override int ToolbarId => Resource.Id.toolbar;
		protected override Factory Factory => Selvolia.Mobile.Common.Core.Factory<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>.Singleton;
		protected override int SyncProgressBarId => Resource.Id.pbSyncLoader;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Xamarin.Essentials is initialised with this activity only after the base OnCreate
			// has run.
			Xamarin.Essentials.Platform.Init(this, bundle);
		}
	}
}
