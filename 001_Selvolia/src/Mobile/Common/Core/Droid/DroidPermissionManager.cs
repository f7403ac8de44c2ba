using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Asks Android for runtime permissions and reports the outcome. A request whose permissions
    /// are all held calls onGranted at once. Otherwise, when Android says a rationale should be
    /// shown, onRationale gets the permissions and an action that makes the request; the answer
    /// arrives in OnRequestPermissionsResult (forwarded by the activity): all granted calls
    /// onGranted; a refusal calls onDenied, or onRefused when the user asked not to be asked again
    /// (no rationale is offered any more).
    /// </summary>
    public class DroidPermissionManager
    {
        public static DroidPermissionManager Instance { get; set; } = new DroidPermissionManager();

        int nextRequestCode = 4200;
        readonly Dictionary<int, Request> pending = new Dictionary<int, Request>();

        class Request
        {
            public string[] Permissions;
            public Action<string[]> OnGranted, OnDenied, OnRefused;
        }

        public bool HasPermissions(Activity activity, params string[] permissions) =>
            permissions.All(p => ContextCompat.CheckSelfPermission(activity, p) == Permission.Granted);

        public void RequestPermissions(Activity activity, string[] permissions, Action<string[]> onGranted, Action<string[]> onDenied,
            Action<string[], Action> onRationale, Action<string[]> onRefused)
        {
            var missing = permissions.Where(p => ContextCompat.CheckSelfPermission(activity, p) != Permission.Granted).ToArray();
            if (missing.Length == 0)
            {
                onGranted?.Invoke(permissions);
                return;
            }

            Action ask = () =>
            {
                var code = nextRequestCode++;
                pending[code] = new Request { Permissions = permissions, OnGranted = onGranted, OnDenied = onDenied, OnRefused = onRefused };
                ActivityCompat.RequestPermissions(activity, missing, code);
            };

            var rationale = missing.Where(p => ActivityCompat.ShouldShowRequestPermissionRationale(activity, p)).ToArray();
            if (rationale.Length > 0 && onRationale != null)
                onRationale(rationale, ask);
            else
                ask();
        }

        public void OnRequestPermissionsResult(Activity activity, int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (!pending.TryGetValue(requestCode, out var request))
                return;
            pending.Remove(requestCode);

            var denied = permissions.Where((p, i) => i >= grantResults.Length || grantResults[i] != Permission.Granted).ToArray();
            if (denied.Length == 0)
            {
                request.OnGranted?.Invoke(request.Permissions);
                return;
            }

            var refusedForGood = denied.Where(p => !ActivityCompat.ShouldShowRequestPermissionRationale(activity, p)).ToArray();
            if (refusedForGood.Length > 0 && request.OnRefused != null)
                request.OnRefused(refusedForGood);
            else
                request.OnDenied?.Invoke(denied);
        }

        /// <summary>Opens the app's page of the system settings, where permissions are granted by hand.</summary>
        public void ShowSettings(Activity activity)
        {
            if (activity == null) return;
            var intent = new Intent(Settings.ActionApplicationDetailsSettings, Android.Net.Uri.FromParts("package", activity.PackageName, null));
            intent.AddFlags(ActivityFlags.NewTask);
            activity.StartActivity(intent);
        }
    }
}
