/*
 * Android log manager that, when inserting an error fails, sends the message and stack trace to
 * Crashlytics as a log line.
 */
using Com.Crashlytics.Android;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidLogManager : LogManager
    {
        public DroidLogManager(Factory _factory) : base(_factory)
        {
        }

        internal override void OnInsertErrorFailed(string _message, string _stackTrace)
        {
            Crashlytics.Log("Erreur générée par code : " + _message + "\n" + _stackTrace);
        }
    }

}
