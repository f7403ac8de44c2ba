// Stand-in for Plugin.Permissions, which no registry serves: every permission is granted (the
// Android stand-in answers permission requests itself); the activity's result callback is
// recorded.
using Android.Content.PM;

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>The last request code forwarded by an activity.</summary>
        public int LastRequestCode { get; private set; } = -1;

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) => LastRequestCode = requestCode;
    }
}
