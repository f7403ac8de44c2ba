/*
 * Android database manager that adds nothing to the shared DatabaseManager.
 */
using Services = Plugin.Settings;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidDatabaseManager : DatabaseManager 
    {
        public DroidDatabaseManager(Factory _factory) : base(_factory)
        {
        }
    }
}
