/*
 * Holds app version settings as plain settable properties: a safe period, the latest and minimum
 * versions, a store URL and a minimum OS version.
 */
using Selvolia.Medical.Objects;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class ASAppVersion : IASAppVersion
    {
        public int SafePeriod { get; set; }

        public string LastVersion { get; set; }

        public string MinVersion { get; set; }

        public string StoreUrl { get; set; }

        public string OsMinVersion { get; set; }


    }
}
