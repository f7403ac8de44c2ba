/*
 * Base for the app's view models: fixes the core generic arguments and passes in the shared core
 * factory singleton.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    public abstract class ViewModel : Selvolia.Mobile.Common.Core.ViewModel<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>
    {
        public ViewModel() : base(Selvolia.Mobile.Common.Core.Factory<Factory, eViewKind, DatabaseManager, LogManager, System.Guid>.Singleton)
        {
        }
    }
}
