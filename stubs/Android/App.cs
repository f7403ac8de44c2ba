// Stand-in for the Android API: Android.App (Activity, Application, the Xamarin [Activity],
// [Application] and [IntentFilter] attributes, DownloadManager, TaskStackBuilder), the AndroidX
// activity chain (ComponentActivity, FragmentActivity, fragments) and AppCompat's delegate and
// action bar. Activities are driven by AndroidHost: it calls the lifecycle methods, and
// StartActivity/Finish/SetResult are requests to it. SetContentView builds the view tree from
// the app's layout XML (LayoutInflater).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public Type ParentActivity { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool LargeHeap { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
    }

    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The running application's context.</summary>
        public static Context Context => AndroidHost.EnsureApplication();

        public virtual void OnCreate() { }
    }

    public abstract class ActionBar : Java.Lang.Object
    {
        public const int DisplayHomeAsUp = 4;
        public abstract string Title { get; set; }
    }

    /// <summary>An activity: its lifecycle is driven by AndroidHost.</summary>
    public class Activity : ContextThemeWrapper
    {
        public enum LifeState { Destroyed = 0, Initialized = 1, Created = 2, Started = 3, Paused = 4, Resumed = 5 }

        readonly FrameLayout content;
        Menu optionsMenu;
        string title;
        Window window;

        public Activity()
        {
            content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            content.AttachedActivity = this;
        }

        public Activity(IntPtr handle, JniHandleOwnership transfer) : this() { }

        public LifeState State { get; private set; } = LifeState.Initialized;
        internal Activity Caller { get; private set; }
        internal int RequestCode { get; private set; } = -1;
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        internal void Attach(Application application, Intent intent, Activity caller, int requestCode)
        {
            Intent = intent;
            Caller = caller;
            RequestCode = requestCode;
        }

        public Intent Intent { get; set; } = new Intent();
        public Application Application => AndroidHost.EnsureApplication();
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => State == LifeState.Destroyed;
        public bool IsTaskRoot => AndroidHost.Activities.FirstOrDefault() == this;
        public Window Window => window ??= new Window(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public Android.Views.View CurrentFocus => Window.DecorView.FindFocus();
        /// <summary>The root of the view tree that SetContentView fills.</summary>
        public FrameLayout ContentView => content;

        public string Title
        {
            get => title;
            set { title = value; OnTitleChanged(value); }
        }

        protected virtual void OnTitleChanged(string newTitle) { }

        public virtual void SetTitle(int titleId) => Title = GetString(titleId);

        // ---- lifecycle, overridden by the app ----
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back) { OnBackPressed(); return true; }
            return false;
        }
        public virtual void OnBackPressed() => Finish();

        // ---- driven by AndroidHost ----
        internal void DispatchCreate(Bundle state)
        {
            State = LifeState.Created;
            OnCreate(state);
            if (IsFinishing) return;
            OnPostCreate(state);
        }

        internal void DispatchStartAndResume()
        {
            if (State < LifeState.Started) { OnStart(); State = LifeState.Started; }
            DispatchResume();
        }

        internal void DispatchResume()
        {
            OnResume();
            State = LifeState.Resumed;
            OnPostResume();
            if (!attached) { attached = true; OnAttachedToWindow(); }
            InvalidateOptionsMenu();
        }
        bool attached;

        internal void DispatchRestart() => OnRestart();
        internal void DispatchPause() { OnPause(); State = LifeState.Paused; }
        internal void DispatchStop() { OnStop(); State = LifeState.Created; }
        internal void DispatchDestroy() { OnDestroy(); State = LifeState.Destroyed; }
        internal void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>Delivers a new intent to this running activity (as a deep link does).</summary>
        public void DeliverNewIntent(Intent intent) => OnNewIntent(intent);

        /// <summary>Saves the instance state as Android does before the activity may be killed.</summary>
        public Bundle SaveInstanceState()
        {
            var bundle = new Bundle();
            OnSaveInstanceState(bundle);
            return bundle;
        }

        // ---- content ----
        public virtual void SetContentView(int layoutResId)
        {
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResId, content, true);
        }

        public virtual void SetContentView(Android.Views.View view)
        {
            content.RemoveAllViews();
            content.AddView(view);
        }

        public virtual Android.Views.View FindViewById(int id) => content.FindViewById(id);
        public T FindViewById<T>(int id) where T : Android.Views.View => Android.Views.View.Cast<T>(FindViewById(id), id);

        // ---- menu ----
        /// <summary>The options menu as the app last built it (OnCreateOptionsMenu then OnPrepareOptionsMenu).</summary>
        public IMenu OptionsMenu
        {
            get
            {
                if (optionsMenu == null) InvalidateOptionsMenu();
                return optionsMenu;
            }
        }

        public virtual void InvalidateOptionsMenu()
        {
            var menu = new Menu(this);
            if (OnCreateOptionsMenu(menu)) OnPrepareOptionsMenu(menu);
            optionsMenu = menu;
        }

        internal void PerformOptionsItemSelected(IMenuItem item)
        {
            if (item is MenuItem mi && mi.RaiseClick()) return;
            OnOptionsItemSelected(item);
        }

        // ---- navigation ----
        public virtual void StartActivity(Intent intent, Bundle options) => StartActivity(intent);
        public override void StartActivity(Intent intent) => AndroidHost.Launch(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidHost.Launch(this, intent, requestCode);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidHost.RequestFinish(this);
        }
        public void FinishAffinity() { foreach (var a in AndroidHost.Activities) a.Finish(); }

        public void RunOnUiThread(Action action)
        {
            if (AndroidHost.IsUiThread) action();
            else AndroidHost.Post(action);
        }

        /// <summary>
        /// Unlike Android, no dialog is shown. Each permission not listed in
        /// AndroidHost.DeniedPermissions counts as granted at once, and the result is posted to the
        /// UI queue instead of waiting for the user.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => AndroidHost.DeniedPermissions.Contains(p) ? Permission.Denied : Permission.Granted).ToArray();
            AndroidHost.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public override string ToString() => GetType().Name;
    }

    /// <summary>Builds the parent stack for Up navigation; the parents are started in order.</summary>
    public class TaskStackBuilder : Java.Lang.Object
    {
        readonly Context context;
        readonly List<Intent> intents = new List<Intent>();
        TaskStackBuilder(Context context) { this.context = context; }
        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);
        /// <summary>
        /// Unlike Android, which also puts the parent activities declared for the intent's activity
        /// ahead of it, only the given intent is kept. StartActivities then starts each kept intent
        /// in turn through the context, not as one new task.
        /// </summary>
        public TaskStackBuilder AddNextIntentWithParentStack(Intent next) { intents.Add(next); return this; }
        public void StartActivities() { foreach (var i in intents) context.StartActivity(i); }
    }

    public enum DownloadVisibility { Visible = 0, VisibleNotifyCompleted = 1, Hidden = 2 }

    /// <summary>Downloads: no network download is made here; a request is kept, and queries find no file.</summary>
    public class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        public const string ExtraDownloadId = "extra_download_id";
        public const string ColumnLocalUri = "local_uri";
        public const string ColumnMediaType = "media_type";
        long nextId = 1;
        readonly Dictionary<long, (string LocalUri, string MediaType)> downloaded = new Dictionary<long, (string, string)>();
        public List<Request> Requests { get; } = new List<Request>();

        /// <summary>
        /// As Android's download service does: fetches the file in the background into the
        /// request's destination, then broadcasts ActionDownloadComplete with the download's id
        /// (also when it failed: the query then gives no local file).
        /// </summary>
        public long Enqueue(Request request)
        {
            long id;
            lock (Requests) { Requests.Add(request); id = nextId++; }
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    using var client = new System.Net.Http.HttpClient();
                    using var response = await client.GetAsync(request.Uri.ToString());
                    if (response.IsSuccessStatusCode)
                    {
                        string path = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, request.DirType ?? "Download", request.SubPath ?? id.ToString());
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                        System.IO.File.WriteAllBytes(path, await response.Content.ReadAsByteArrayAsync());
                        lock (downloaded) downloaded[id] = (new Uri(path).AbsoluteUri, response.Content.Headers.ContentType?.MediaType);
                    }
                }
                catch (Exception e) when (e is System.Net.Http.HttpRequestException || e is System.IO.IOException || e is UriFormatException) { }
                Application.Context.SendBroadcast(new Intent(ActionDownloadComplete).PutExtra(ExtraDownloadId, id));
            });
            return id;
        }

        /// <summary>The row of each downloaded file the query names (local_uri, media_type).</summary>
        public Android.Database.ICursor InvokeQuery(Query query)
        {
            // Only downloads that finished with a saved file give a row, and local_uri and
            // media_type are the only columns. On Android a pending or failed download also has a
            // row, with a status column.
            lock (downloaded)
                return new Rows(query.Ids.Where(downloaded.ContainsKey).Select(i => downloaded[i]).ToList());
        }

        /// <summary>The query's cursor: one row a download, columns local_uri and media_type.</summary>
        sealed class Rows : Java.Lang.Object, Android.Database.ICursor
        {
            static readonly string[] columns = { ColumnLocalUri, ColumnMediaType };
            readonly List<(string LocalUri, string MediaType)> rows;
            int position = -1;
            public Rows(List<(string, string)> _rows) { rows = _rows; }
            public int Count => rows.Count;
            public bool MoveToFirst() { position = 0; return rows.Count > 0; }
            public bool MoveToNext() => ++position < rows.Count;
            public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
            public int GetColumnIndexOrThrow(string columnName) => GetColumnIndex(columnName) is int i && i >= 0 ? i : throw new ArgumentException("column '" + columnName + "' does not exist");
            public string GetString(int columnIndex) => columnIndex == 0 ? rows[position].LocalUri : columnIndex == 1 ? rows[position].MediaType : null;
            public void Close() { }
        }

        public class Query : Java.Lang.Object
        {
            public long[] Ids { get; private set; } = new long[0];
            public Query SetFilterById(params long[] ids) { Ids = ids ?? new long[0]; return this; }
        }

        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri) { Uri = uri; }
            public Android.Net.Uri Uri { get; }
            public string Title { get; private set; }
            public Request SetTitle(string title) { Title = title; return this; }
            public string DirType { get; private set; }
            public string SubPath { get; private set; }
            public Request SetDestinationInExternalPublicDir(string dirType, string subPath) { DirType = dirType; SubPath = subPath; return this; }
            /// <summary>
            /// This setter and the four after it ignore their arguments and return the request
            /// unchanged. No notification setting, network condition or extra header reaches
            /// Enqueue, and its HTTP request carries none of them.
            /// </summary>
            public Request SetNotificationVisibility(DownloadVisibility visibility) => this;
            public Request SetAllowedOverRoaming(bool allowed) => this;
            public Request SetAllowedOverMetered(bool allowed) => this;
            public Request SetRequiresCharging(bool requires) => this;
            public Request AddRequestHeader(string header, string value) => this;
        }
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public ContextThemeWrapper(Context context, int theme) { SetTheme(theme); }
    }
}

namespace AndroidX.Core.App
{
    public class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity() { }
        public ComponentActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class NavUtils : Java.Lang.Object
    {
        /// <summary>An intent for the ParentActivity named in the activity's [Activity] attribute, or null.</summary>
        public static Intent GetParentActivityIntent(Android.App.Activity activity)
        {
            var attr = (Android.App.ActivityAttribute)Attribute.GetCustomAttribute(activity.GetType(), typeof(Android.App.ActivityAttribute), false);
            return attr?.ParentActivity == null ? null : new Intent(activity, attr.ParentActivity);
        }

        /// <summary>True when the parent is not below this activity, so the parent stack must be rebuilt.</summary>
        public static bool ShouldUpRecreateTask(Android.App.Activity activity, Intent upIntent) =>
            !Android.App.AndroidHost.Activities.Any(a => a != activity && a.GetType() == upIntent.ComponentType);
    }

    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        /// <summary>
        /// Always false in this stub. On Android it is true after the user has denied the
        /// permission without asking not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }
}

namespace AndroidX.Activity
{
    public class ComponentActivity : AndroidX.Core.App.ComponentActivity
    {
        public ComponentActivity() { }
        public ComponentActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        FragmentManager fragmentManager;
        public FragmentActivity() { }
        public FragmentActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public FragmentManager SupportFragmentManager => fragmentManager ??= new FragmentManager(this);
    }

    /// <summary>A fragment: when added to a container its view is created and attached (OnCreate, OnCreateView, OnViewCreated).</summary>
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        public Fragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Android.Views.View View { get; private set; }
        public FragmentActivity Activity { get; private set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public bool IsAdded => Activity != null;
        public string Tag { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroyView() { }

        /// <summary>Creates the fragment's view for <paramref name="container"/> (called by transactions and pager adapters).</summary>
        public Android.Views.View AttachTo(FragmentActivity activity, ViewGroup container)
        {
            if (View != null) return View;
            Activity = activity;
            OnCreate(null);
            var view = OnCreateView(LayoutInflater.From(activity), container, null);
            View = view;
            if (view != null)
            {
                container?.AddView(view);
                OnViewCreated(view, null);
            }
            return view;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }
        public List<Fragment> Fragments { get; } = new List<Fragment>();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => Fragments.FirstOrDefault(f => f.Tag == tag);

        /// <summary>
        /// Unlike Android's replace, the fragments already in the container stay in Fragments and
        /// get no OnPause or OnDestroyView call. Only their views are removed before the new
        /// fragment is attached.
        /// </summary>
        internal void Replace(int containerId, Fragment fragment, string tag)
        {
            var container = activity.FindViewById(containerId) as ViewGroup;
            container?.RemoveAllViews();
            fragment.Tag = tag;
            Fragments.Add(fragment);
            fragment.AttachTo(activity, container);
        }
    }

    /// <summary>Replacements are applied on the UI queue after Commit, as Android does.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> actions = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            actions.Add(() => manager.Replace(containerViewId, fragment, tag));
            return this;
        }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public int Commit()
        {
            foreach (var a in actions) Android.App.AndroidHost.Post(a);
            // Always 0 here. Android returns the back stack entry's id, or a negative number when
            // the transaction was not added to the back stack.
            return 0;
        }
        public void CommitNow() { foreach (var a in actions) a(); }
    }

    /// <summary>A pager adapter whose pages are fragments; the ViewPager creates each page's view.</summary>
    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) { Manager = fm; }
        internal FragmentManager Manager { get; }
        public abstract Fragment GetItem(int position);
        /// <summary>
        /// Returns an empty bundle, so no page fragment's state is saved, unlike Android's adapter.
        /// </summary>
        public virtual IParcelable SaveState() => new Bundle();
    }
}

namespace AndroidX.AppCompat.App
{
    public interface IAppCompatCallback : IJavaObject
    {
        void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode);
        void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode);
        AndroidX.AppCompat.View.ActionMode OnWindowStartingSupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback);
    }

    /// <summary>The action bar over a toolbar: its title is the activity's title.</summary>
    public class ActionBar : Java.Lang.Object
    {
        readonly Android.App.Activity activity;
        internal ActionBar(Android.App.Activity activity, AndroidX.AppCompat.Widget.Toolbar toolbar) { this.activity = activity; Toolbar = toolbar; }
        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; }
        public string Title { get => activity.Title; set => activity.Title = value; }
        public bool HomeButtonEnabled { get; private set; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public float Elevation { get; set; }
        public bool IsShowing { get; private set; } = true;
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        public void SetDisplayHomeAsUpEnabled(bool enabled) => DisplayHomeAsUpEnabled = enabled;
        /// <summary>
        /// Both overloads ignore their argument, so the Up indicator never changes in this stub.
        /// </summary>
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable indicator) { }
        public void Show() => IsShowing = true;
        public void Hide() => IsShowing = false;
    }

    /// <summary>AppCompat's delegate: content and title go to its activity; SetSupportActionBar gives it an action bar.</summary>
    public class AppCompatDelegate : Java.Lang.Object
    {
        readonly Android.App.Activity activity;
        AppCompatDelegate(Android.App.Activity activity) { this.activity = activity; }
        public static AppCompatDelegate Create(Android.App.Activity activity, IAppCompatCallback callback) => new AppCompatDelegate(activity);
        public ActionBar SupportActionBar { get; private set; }
        /// <summary>
        /// InstallViewFactory and the delegate's lifecycle methods below it do nothing here. In
        /// AppCompat, InstallViewFactory sets AppCompat's factory on the activity's layout
        /// inflater.
        /// </summary>
        public void InstallViewFactory() { }
        public void OnCreate(Bundle savedInstanceState) { }
        public void SetContentView(int layoutResId) => activity.SetContentView(layoutResId);
        public void SetContentView(Android.Views.View view) => activity.SetContentView(view);
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(activity, toolbar);
            if (toolbar != null) toolbar.Title = activity.Title;
        }
        public void SetTitle(Java.Lang.ICharSequence title) => activity.Title = title?.ToString();
        public void OnPostCreate(Bundle savedInstanceState) { }
        public void OnPostResume() { }
        public void OnStop() { }
        public void OnDestroy() { }
        public void OnSaveInstanceState(Bundle outState) { }
        public void OnConfigurationChanged(Configuration newConfig) { }
    }

    public static class AppCompatDelegateExtensions
    {
        public static void SetTitle(this AppCompatDelegate d, string title) => d.SetTitle(title == null ? null : new Java.Lang.String(title));
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity, IAppCompatCallback
    {
        AppCompatDelegate appCompatDelegate;
        public AppCompatDelegate Delegate => appCompatDelegate ??= AppCompatDelegate.Create(this, this);
        public ActionBar SupportActionBar => Delegate.SupportActionBar;
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => Delegate.SetSupportActionBar(toolbar);
        public void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode) { }
        public void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode) { }
        public AndroidX.AppCompat.View.ActionMode OnWindowStartingSupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback) => null;
    }
}

namespace AndroidX.AppCompat.View
{
    public abstract class ActionMode : Java.Lang.Object
    {
        public interface ICallback : IJavaObject { }
    }
}
