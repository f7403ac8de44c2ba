// Stand-in for the Android API: Android.Content (+ .PM, .Res), Android.OS, Android.Util,
// Android.Net's Uri and the framework's Manifest and Resource constants. Contexts hand out the
// stand-in system services; Intents and Bundles keep their extras in dictionaries; StartActivity
// goes to the activity driver (AndroidHost).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string Internet = "android.permission.INTERNET";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }

    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
        }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000,
        ClearTop = 0x4000000, NoAnimation = 0x10000, ClearTask = 0x8000
    }

    public abstract class Context : Java.Lang.Object
    {
        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public const string AudioService = "audio";
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string DownloadService = "download";
        public const string ClipboardService = "clipboard";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";

        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract Resources Resources { get; }
        public abstract Resources.Theme Theme { get; }
        public abstract string PackageName { get; }
        public abstract PackageManager PackageManager { get; }
        public abstract ContentResolver ContentResolver { get; }
        public abstract Context ApplicationContext { get; }
        public abstract void StartActivity(Intent intent);
        public abstract void SetTheme(int resid);
        public abstract Java.IO.File GetExternalFilesDir(string type);
        public abstract Java.IO.File FilesDir { get; }
        public abstract Java.IO.File CacheDir { get; }
        public abstract Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);
        public abstract void UnregisterReceiver(BroadcastReceiver receiver);
        public abstract void SendBroadcast(Intent intent);

        public string GetString(int resId) => Resources.GetString(resId);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
    }

    public class ContextWrapper : Context
    {
        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        Resources resources;
        Resources.Theme theme;

        public ContextWrapper() { }
        public ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public override Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                {
                    // Only these six names make a service. Any other name, LocationService
                    // included, gives null and that null is cached, whereas Android returns a
                    // LocationManager for it. The cache is static, so every context shares one
                    // instance per name.
                    service = name switch
                    {
                        AudioService => new Android.Media.AudioManager(),
                        ConnectivityService => new Android.Net.ConnectivityManager(),
                        TelephonyService => new Android.Telephony.TelephonyManager(),
                        DownloadService => new DownloadManager(),
                        ClipboardService => new ClipboardManager(),
                        InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        _ => null,
                    };
                    services[name] = service;
                }
                return service;
            }
        }

        public override Resources Resources => resources ??= new Resources();
        public override Resources.Theme Theme => theme ??= new Resources.Theme();
        /// <summary>
        /// A fixed package name, not read from any manifest.
        /// </summary>
        public override string PackageName => "fr.selvolia.albusoins";
        public override PackageManager PackageManager => PackageManager.Instance;
        public override ContentResolver ContentResolver => ContentResolver.Instance;
        public override Context ApplicationContext => (Context)AndroidHost.Application ?? this;
        public override void StartActivity(Intent intent) => AndroidHost.Launch(null, intent, -1);
        public override void SetTheme(int resid) { ThemeResId = resid; }
        public int ThemeResId { get; private set; }

        /// <summary>
        /// The files, cache and external-files directories all lie under the system temp folder
        /// rather than in app-private storage. Dir creates the folder on each access.
        /// </summary>
        static string DataRoot => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-standin", "data");
        public override Java.IO.File GetExternalFilesDir(string type) => Dir("external", type);
        public override Java.IO.File FilesDir => Dir("files", null);
        public override Java.IO.File CacheDir => Dir("cache", null);
        static Java.IO.File Dir(string kind, string sub)
        {
            var path = System.IO.Path.Combine(DataRoot, kind, sub ?? "");
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers) receivers.Add((receiver, filter, this));
            return null;
        }

        public override void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers) receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>Delivers the intent on the UI queue to each receiver registered for its action.</summary>
        public override void SendBroadcast(Intent intent)
        {
            List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> targets;
            lock (receivers) targets = receivers.Where(r => r.Filter.Actions.Contains(intent.Action)).ToList();
            foreach (var t in targets)
                AndroidHost.Post(() => t.Receiver.OnReceive(t.Context, intent));
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        public List<string> Actions { get; } = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Type = other.Type; Flags = other.Flags; ComponentType = other.ComponentType;
            if (other.extras != null) Extras.PutAll(other.extras);
            Categories.AddRange(other.Categories);
        }

        /// <summary>The activity class this intent starts (null for an intent meant for another app).</summary>
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public List<string> Categories { get; } = new List<string>();
        /// <summary>The extras; null while none is put, as on Android.</summary>
        public Bundle Extras => extras;
        Bundle Ensure() => extras ??= new Bundle();

        public Intent PutExtra(string name, string value) { Ensure().PutString(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Ensure().Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { Ensure().PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { Ensure().PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Ensure().PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { Ensure().Put(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Ensure().Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Ensure().Put(name, value); return this; }
        public Intent PutExtras(Bundle extras) { Ensure().PutAll(extras); return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) { Ensure().Put(name, value?.ToList()); return this; }

        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras?.GetInt(name, defaultValue) ?? defaultValue;
        public long GetLongExtra(string name, long defaultValue) => extras?.GetLong(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras?.GetBoolean(name, defaultValue) ?? defaultValue;
        public bool HasExtra(string name) => extras?.ContainsKey(name) ?? false;

        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Ensure().Put(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public ComponentName ResolveActivity(PackageManager pm) => pm.ResolveActivity(this, 0) == null ? null : new ComponentName();

        public override string ToString() => $"Intent {{ act={Action} dat={Data} typ={Type} cmp={ComponentType?.Name} extras={extras} }}";
    }

    public class ComponentName : Java.Lang.Object { }

    public class ClipData : Java.Lang.Object
    {
        public string Label { get; private set; }
        public string Text { get; private set; }
        public static ClipData NewPlainText(string label, string text) => new ClipData { Label = label, Text = text };
        public override string ToString() => Text;
    }

    /// <summary>The clipboard: keeps the last clip.</summary>
    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
    }

    /// <summary>
    /// Content queries: a cursor with the asked columns. The media store's images are the JPEG and
    /// PNG files on the device's external storage (Pictures, DCIM), newest first when asked DESC;
    /// no other app shares data here, so every other query has no row.
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        /// <summary>
        /// selection and selectionArgs are ignored, unlike Android, which filters the rows by them.
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var cursor = new Android.Database.MatrixCursor(projection ?? new string[0]);
            if (uri?.ToString() != Android.Provider.MediaStore.Images.Media.ExternalContentUri.ToString())
                return cursor;
            var root = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            var pictures = new[] { Android.OS.Environment.DirectoryPictures, "DCIM" }
                .Select(d => System.IO.Path.Combine(root, d)).Where(System.IO.Directory.Exists)
                .SelectMany(d => System.IO.Directory.EnumerateFiles(d, "*", System.IO.SearchOption.AllDirectories))
                .Select(f => new System.IO.FileInfo(f))
                .Select(f => (file: f, mime: Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(f.Extension.TrimStart('.'))))
                .Where(f => f.mime == "image/jpeg" || f.mime == "image/png")
                .OrderBy(f => f.file.LastWriteTimeUtc).ToList();
            if (sortOrder != null && sortOrder.TrimEnd().EndsWith("DESC", StringComparison.OrdinalIgnoreCase))
                pictures.Reverse();
            foreach (var (file, mime) in pictures)
                cursor.AddRow((projection ?? new string[0]).Select(c => c switch
                {
                    Android.Provider.MediaStore.Images.ImageColumns.Data => file.FullName,
                    Android.Provider.MediaStore.Images.ImageColumns.MimeType => mime,
                    Android.Provider.MediaStore.Images.ImageColumns.DateAdded => ((DateTimeOffset)file.LastWriteTimeUtc).ToUnixTimeSeconds().ToString(),
                    _ => (object)null,
                }).ToArray());
            return cursor;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, KeyboardHidden = 0x20, Keyboard = 0x10, ScreenSize = 0x400, Locale = 0x4 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public enum Permission { Granted = 0, Denied = -1 }

    public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; set; } = 1;
        public string VersionName { get; set; } = "1.0";
        public string PackageName { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object { }

    /// <summary>The package manager: knows this app only; intents for other apps resolve to none.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        /// <summary>Apps that can handle an action; empty, so "open with" finds no app unless a host adds some.</summary>
        public static HashSet<string> InstalledActions { get; } = new HashSet<string>();
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) =>
            intent.ComponentType != null || (intent.Action != null && InstalledActions.Contains(intent.Action)) ? new ResolveInfo() : null;
        public ResolveInfo ResolveActivity(Intent intent, int flags) => ResolveActivity(intent, (PackageInfoFlags)flags);
        /// <summary>
        /// Any package name succeeds, with version code 1 and version name 1.0. Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = packageName };
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public static Resources System { get; } = new Resources();

        /// <summary>A string resource by id: values/strings.xml of the app's Resources folder, else the resource name.</summary>
        public string GetString(int id)
        {
            var name = ResourceTable.NameOf("string", id) ?? throw new NotFoundException($"String resource 0x{id:x8}");
            return ResourceTable.GetString(name) ?? name;
        }

        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.IdOf(defType, name, create: false);
        public string GetResourceEntryName(int id) => ResourceTable.NameOf("id", id);
        /// <summary>
        /// Always black, whatever the id. Android returns the resource's color or throws
        /// NotFoundException.
        /// </summary>
        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.Black;

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            /// <summary>Theme attributes: actionBarSize is 56dp; others are unknown.</summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                if (ResourceTable.NameOf("attr", resid) == "actionBarSize")
                {
                    outValue.Data = 56;
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>The values of a styleable's attributes in an XML element (ObtainStyledAttributes).</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly Dictionary<int, string> names;

        internal TypedArray(IAttributeSet set, int[] styleable)
        {
            this.set = set;
            names = ResourceTable.StyleableAttributes(styleable);
        }

        string Raw(int index)
        {
            if (set == null || !names.TryGetValue(index, out var name)) return null;
            var android = name.StartsWith("android_");
            return set.GetValue(android ? "android" : null, android ? name.Substring(8) : name);
        }

        public string GetString(int index) => ResourceTable.ResolveText(Raw(index));
        public bool HasValue(int index) => Raw(index) != null;
        public bool GetBoolean(int index, bool defValue) => bool.TryParse(Raw(index), out var b) ? b : defValue;
        public int GetInt(int index, int defValue) => int.TryParse(Raw(index), out var i) ? i : defValue;
        public float GetFloat(int index, float defValue) => float.TryParse(Raw(index), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defValue;
        /// <summary>
        /// Only the leading digits are read and the unit is dropped, so "16dp" gives 16. Android
        /// converts the dimension to pixels, giving 32 at density 2.
        /// </summary>
        public int GetDimensionPixelSize(int index, int defValue) => int.TryParse(new string((Raw(index) ?? "").TakeWhile(char.IsDigit).ToArray()), out var i) ? i : defValue;
        public int GetResourceId(int index, int defValue)
        {
            var raw = Raw(index);
            if (raw == null || !raw.StartsWith("@")) return defValue;
            var parts = raw.TrimStart('@', '+').Split('/');
            return parts.Length == 2 ? ResourceTable.IdOf(parts[0], parts[1], create: false) : defValue;
        }
        public void Recycle() { }
    }
}

namespace Android.Util
{
    /// <summary>The attributes of one layout XML element.</summary>
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        /// <summary>The value of an attribute: prefix "android" for android:NAME, null for any other prefix (app:, custom:...).</summary>
        string GetValue(string prefix, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float ScaledDensity { get; set; } = 2f;
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        /// <summary>
        /// Unlike Android, where Data holds a packed complex dimension whose unit this decodes,
        /// here Data is taken as plain dp and scaled by Density. The 56 from ResolveAttribute gives
        /// 112 pixels at the default density of 2.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => (int)(data * metrics.Density);
        /// <summary>
        /// Sp is scaled by Density here, not by ScaledDensity as on Android.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public static class Log
    {
        public static int Debug(string tag, string msg) { global::System.Diagnostics.Debug.WriteLine($"D/{tag}: {msg}"); return 0; }
        public static int Error(string tag, string msg) { global::System.Diagnostics.Debug.WriteLine($"E/{tag}: {msg}"); return 0; }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, Tiramisu = 33 }

    public static class Build
    {
        public static string Model => "Stand-in";
        public static string Manufacturer => "Selvolia";
        public static class VERSION
        {
            /// <summary>
            /// Always reports API level 33 and release 13, whatever machine runs the code.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
        }
    }

    public interface IParcelable : Android.Runtime.IJavaObject { }

    /// <summary>Keys to values, as Android's Bundle.</summary>
    public class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { PutAll(other); }

        internal void Put(string key, object value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutAll(Bundle other) { if (other != null) foreach (var p in other.values) values[p.Key] = p.Value; }

        /// <summary>
        /// A value that is not a string gives its ToString text here. Android gives null for it.
        /// </summary>
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string ?? v?.ToString() : null;
        public string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v != null ? v as string ?? v.ToString() : defaultValue;
        public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        /// <summary>
        /// An int value is widened to long here. Android gives the default for a value stored as an
        /// int.
        /// </summary>
        public long GetLong(string key, long defaultValue = 0) => values.TryGetValue(key, out var v) && (v is long || v is int) ? Convert.ToInt64(v) : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public Java.Lang.Object Get(string key) => values.TryGetValue(key, out var v) ? Java.Lang.Object.FromNetValue(v) : null;
        public ICollection<string> KeySet() => values.Keys.ToList();
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public void Remove(string key) => values.Remove(key);
        public void Clear() => values.Clear();
        public int Size() => values.Count;
        public bool IsEmpty => values.Count == 0;
        public override string ToString() => "Bundle[{" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)) + "}]";
    }

    public class Environment : Java.Lang.Object
    {
        public static string DirectoryDownloads = "Download";
        public static string DirectoryPictures = "Pictures";
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                // External storage is a folder under the system temp folder, created on each
                // access.
                var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-standin", "sdcard");
                System.IO.Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }

    public class StrictMode : Java.Lang.Object
    {
        public static VmPolicy CurrentVmPolicy { get; private set; }
        /// <summary>
        /// The policy is only stored. The stub's VmPolicy holds no rules, so nothing is checked.
        /// </summary>
        public static void SetVmPolicy(VmPolicy policy) => CurrentVmPolicy = policy;

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => AndroidHost.IsUiThread ? MainLooper : null;
    }

    /// <summary>Posts to the UI queue the activity driver runs.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored: every Handler posts to AndroidHost's UI queue, while Android
        /// posts to the given looper's thread.
        /// </summary>
        public Handler(Looper looper) { }
        public bool Post(Action action) { AndroidHost.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable runnable) { AndroidHost.Post(runnable.Run); return true; }
        public bool PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(_ => AndroidHost.Post(action));
            return true;
        }
    }
}

namespace Android.Net
{
    /// <summary>A URI, parsed with System.Uri where it can be.</summary>
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        public abstract string LastPathSegment { get; }
        public abstract string GetQueryParameter(string key);

        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri parsed;
            public StringUri(string text)
            {
                this.text = text ?? "";
                System.Uri.TryCreate(this.text, UriKind.Absolute, out parsed);
            }
            public override string Scheme => parsed?.Scheme ?? (text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null);
            public override string Host => parsed?.Host;
            public override string Path => parsed != null ? System.Uri.UnescapeDataString(parsed.AbsolutePath) : text;
            public override string LastPathSegment => Path?.TrimEnd('/').Split('/').LastOrDefault();
            public override string GetQueryParameter(string key)
            {
                var query = parsed?.Query.TrimStart('?') ?? "";
                foreach (var part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = part.Split('=', 2);
                    if (System.Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1]) : "";
                }
                return null;
            }
            public override string ToString() => text;
            public override bool Equals(object obj) => obj is StringUri u && u.text == text;
            public override int GetHashCode() => text.GetHashCode();
        }
    }
}
