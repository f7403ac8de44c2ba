/*
 * Requests the internet and external-storage permissions from the current Activity through the
 * shared permission manager. Storage-themed dialogs cover the rationale and fallback cases.
 */
using I18NPortable;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidPermissionManager : Selvolia.Mobile.Common.Core.Droid.DroidPermissionManager
    {
        public DroidPermissionManager()
        {
        }

        public static void AskAppMandatoryPermission(Factory _factory)
        {
            Android.App.Activity _currentActivity = _factory.Navigator.GetCurrentView<Android.App.Activity>();

            Instance.RequestPermissions(_factory.Navigator.GetCurrentView<Android.App.Activity>(), new string[] { 
                Android.Manifest.Permission.Internet,
                Android.Manifest.Permission.WriteExternalStorage,
                Android.Manifest.Permission.ReadExternalStorage
            }, null, _permissions => 
            {
                // This callback calls the method again with the same factory, which restarts the
                // whole request from whatever Activity is current by then.
                AskAppMandatoryPermission(_factory);
            }, (_permissions, callback) => 
            {
                // The rationale dialog has a single button that runs the callback it receives,
                // which lets the pending request go on.
                _factory.UIHelper.ShowDialog(
                    "storage".Translate(),
                    "storageRationale".Translate(),
                    null,
                    null,
                    new DialogButton("gotIt".Translate(), callback),
                    false
                );
            }, _permissions => 
            {
                _factory.UIHelper.ShowDialog(
                    "storage".Translate(),
                    "storageFallback".Translate(),
                    null,
                    null,
                    new DialogButton("settings".Translate(), () => {
                        // Opens settings for the Activity captured when the method was entered. It
                        // then pops the current view through Factory.Singleton rather than
                        // _factory.
                        Instance.ShowSettings(_currentActivity);

                        Factory.Singleton.Navigator.PopCurrentView(false);
                    }),
                    false
                );
            });
        }
    }
}
