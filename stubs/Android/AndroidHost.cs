// Stand-in for the Android API: the part Android itself plays around an app. AndroidHost is the
// activity driver a host or a test calls: it creates the [Application], starts activities by
// type and runs their lifecycle (OnCreate/OnStart/OnResume, OnPause/OnStop/OnDestroy), honours
// StartActivity/StartActivityForResult, Finish and SetResult (OnActivityResult reaches the caller
// before it resumes), runs the UI message queue (RunOnUiThread, Post), and records what the app
// shows: dialogs, toasts, snackbars, options menus, intents for other apps.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class AndroidHost
    {
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static readonly List<Activity> stack = new List<Activity>();
        static readonly object sync = new object();
        static int uiThreadId = -1;

        /// <summary>The running application (StartApplication), or a bare one made on first need.</summary>
        public static Application Application { get; private set; }

        /// <summary>The activities, bottom first; the last one is on screen.</summary>
        public static IReadOnlyList<Activity> Activities { get { lock (sync) return stack.ToList(); } }

        /// <summary>The activity on screen, or null when the app has no activity left.</summary>
        public static Activity Current { get { lock (sync) return stack.Count == 0 ? null : stack[stack.Count - 1]; } }

        /// <summary>Dialogs that are showing, oldest first (alert, date, time and progress dialogs, prompts).</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (sync) return openDialogs.ToList(); } }
        /// <summary>The top dialog of the activity on screen: a dialog shows in its own activity's window.</summary>
        public static Dialog CurrentDialog { get { lock (sync) return openDialogs.LastOrDefault(d => d.Owner == Current); } }
        internal static readonly List<Dialog> openDialogs = new List<Dialog>();

        /// <summary>Every toast shown, oldest first.</summary>
        public static List<Toast> Toasts { get; } = new List<Toast>();

        /// <summary>Every snackbar shown, oldest first.</summary>
        public static List<Google.Android.Material.Snackbar.Snackbar> Snackbars { get; } = new List<Google.Android.Material.Snackbar.Snackbar>();

        /// <summary>Intents meant for other apps (dialer, browser, share sheet, settings...), oldest first.</summary>
        public static List<Intent> ExternalIntents { get; } = new List<Intent>();

        /// <summary>Permissions the user refuses when asked; any other permission is granted.</summary>
        public static HashSet<string> DeniedPermissions { get; } = new HashSet<string>();

        /// <summary>Raised after every host step, with the activity on screen.</summary>
        public static event EventHandler<Activity> ScreenChanged;

        /// <summary>
        /// Where the app's resources are: <paramref name="resourcesFolder"/> holds layout/NAME.xml
        /// (and values/strings.xml if any); <paramref name="resourceClasses"/> are the app's
        /// generated Resource classes (nested Id, Layout, String...), read by reflection to turn
        /// names into ids and back. Library designers (other loaded classes named Resource) get the
        /// app's values by name, as Xamarin's UpdateIdValues does.
        /// </summary>
        public static void UseResources(string resourcesFolder, params Type[] resourceClasses)
        {
            ResourceTable.Use(resourcesFolder, resourceClasses);
        }

        /// <summary>Creates the application class with its (IntPtr, JniHandleOwnership) or empty constructor and calls OnCreate.</summary>
        public static T StartApplication<T>() where T : Application => (T)StartApplication(typeof(T));

        public static Application StartApplication(Type applicationType)
        {
            MarkUiThread();
            // An app's personal folder (Environment.SpecialFolder.Personal, its files folder on
            // Android) always exists; .NET gives "" for a missing one, and files would land in the
            // working folder.
            System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.DoNotVerify));
            var ctor = applicationType.GetConstructor(new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) });
            var app = ctor != null
                ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(applicationType, true);
            Application = app;
            app.OnCreate();
            RunPending();
            return app;
        }

        internal static Application EnsureApplication()
        {
            if (Application == null)
                Application = new Application();
            return Application;
        }

        /// <summary>The type carrying [Activity(MainLauncher = true)] among the loaded assemblies, or null.</summary>
        public static Type FindMainLauncher(params System.Reflection.Assembly[] assemblies)
        {
            var candidates = assemblies.Length > 0 ? assemblies : AppDomain.CurrentDomain.GetAssemblies();
            return candidates.SelectMany(SafeTypes)
                .FirstOrDefault(t => !t.IsAbstract && typeof(Activity).IsAssignableFrom(t)
                    && t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
        }

        internal static IEnumerable<Type> SafeTypes(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>Starts an activity of this type as the launcher does, and runs the UI queue.</summary>
        public static Activity Start(Type activityType, Intent intent = null)
        {
            MarkUiThread();
            intent ??= new Intent();
            intent.ComponentType = activityType;
            Launch(null, intent, -1);
            RunPending();
            return Current;
        }

        public static T Start<T>(Intent intent = null) where T : Activity => (T)Start(typeof(T), intent);

        /// <summary>Runs every queued UI action (and what they queue) on the calling thread.</summary>
        public static void RunPending()
        {
            MarkUiThread();
            for (int guard = 0; guard < 100000 && queue.TryDequeue(out var action); guard++)
                action();
            ScreenChanged?.Invoke(null, Current);
        }

        /// <summary>Runs the UI queue until it stays empty for <paramref name="quietMilliseconds"/> (background work may post to it), at most <paramref name="timeoutMilliseconds"/>.</summary>
        public static void WaitIdle(int quietMilliseconds = 150, int timeoutMilliseconds = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            var quietSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                if (!queue.IsEmpty) { RunPending(); quietSince = DateTime.UtcNow; }
                else if ((DateTime.UtcNow - quietSince).TotalMilliseconds >= quietMilliseconds) break;
                else Thread.Sleep(10);
            }
            RunPending();
        }

        /// <summary>Queues an action for the UI thread.</summary>
        public static void Post(Action action) { if (action != null) queue.Enqueue(action); }

        public static bool IsUiThread => uiThreadId == -1 || uiThreadId == System.Environment.CurrentManagedThreadId;

        static void MarkUiThread() { if (uiThreadId == -1) uiThreadId = System.Environment.CurrentManagedThreadId; }

        /// <summary>The system Back key: the top dialog is cancelled if it can be, else the activity gets OnBackPressed.</summary>
        public static void Back()
        {
            var dialog = CurrentDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable) dialog.Cancel();
            }
            else
                Current?.OnBackPressed();
            RunPending();
        }

        /// <summary>
        /// Taps a view, then runs the UI queue. As on a touch screen, a first tap on a field that
        /// takes focus in touch mode (an edit text) only focuses it; other taps click
        /// (View.PerformClick). False when the view is disabled or hidden.
        /// </summary>
        public static bool Tap(View view)
        {
            bool done;
            if (view == null || !view.IsShownOnScreen || !view.Enabled) done = false;
            else if (view.Focusable && view.FocusableInTouchMode && !view.IsFocused) done = view.RequestFocus();
            else done = view.PerformClick();
            RunPending();
            return done;
        }

        /// <summary>Types as a user: each character is inserted at the cursor of the field (focused first). <paramref name="replace"/> clears the field first.</summary>
        public static bool Type(View view, string text, bool replace = true)
        {
            if (!(view is TextView field) || !field.Enabled || !field.Focusable || !field.IsShownOnScreen)
                return false;
            field.RequestFocus();
            if (replace && field.Text.Length > 0)
                field.UserEdit(0, field.Text.Length, "");
            foreach (var c in text ?? "")
                field.UserEdit(field.SelectionStart, field.SelectionEnd, c.ToString());
            RunPending();
            return true;
        }

        /// <summary>Deletes the character before the cursor, as the keyboard's backspace does.</summary>
        public static void Backspace(TextView field)
        {
            int start = field.SelectionStart, end = field.SelectionEnd;
            if (start == end && start > 0) field.UserEdit(start - 1, start, "");
            else if (start != end) field.UserEdit(start, end, "");
            RunPending();
        }

        /// <summary>The options menu of the activity on screen (built on demand).</summary>
        public static IMenu Menu => Current?.OptionsMenu;

        /// <summary>Picks a visible options-menu item by title (case-insensitive) or by its item id written as a number, or "home" for the Up arrow.</summary>
        public static bool PickMenuItem(string titleOrId)
        {
            var activity = Current;
            if (activity == null) return false;
            IMenuItem item;
            if (string.Equals(titleOrId, "home", StringComparison.OrdinalIgnoreCase) || string.Equals(titleOrId, "up", StringComparison.OrdinalIgnoreCase))
                item = new MenuItem(null, 0, Android.Resource.Id.Home, 0, "home");
            else
                item = ((Menu)activity.OptionsMenu).Items.Where(i => i.IsVisible).FirstOrDefault(i =>
                    string.Equals(i.TitleFormatted?.ToString(), titleOrId, StringComparison.OrdinalIgnoreCase)
                    || i.ItemId.ToString() == titleOrId);
            if (item == null) return false;
            activity.PerformOptionsItemSelected(item);
            RunPending();
            return true;
        }

        /// <summary>Presses a button of the top dialog: by text (case-insensitive) or by "positive", "negative", "neutral".</summary>
        public static bool PressDialogButton(string button)
        {
            var dialog = CurrentDialog;
            var done = dialog != null && dialog.Press(button);
            RunPending();
            return done;
        }

        /// <summary>Picks item <paramref name="index"/> of the top dialog's list.</summary>
        public static bool PickDialogItem(int index)
        {
            var dialog = CurrentDialog as AlertDialog;
            var done = dialog != null && dialog.PickItem(index);
            RunPending();
            return done;
        }

        /// <summary>Finds a view by id in the top dialog, else in the activity on screen.</summary>
        public static View FindView(int id)
        {
            var dialog = CurrentDialog;
            return dialog?.FindViewById(id) ?? FindShown(Current?.ContentView, id) ?? Current?.FindViewById(id);
        }

        /// <summary>The first view with this id that is on screen (a pager's other pages are not).</summary>
        static View FindShown(View view, int id)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return null;
            if (id != 0 && view.Id == id) return view;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    if (FindShown(group.GetChildAt(i), id) is View found) return found;
            return null;
        }

        /// <summary>Finds a view by its id name ("etLogin"), as the app's Resource.Id names it.</summary>
        public static View FindView(string idName)
        {
            var id = ResourceTable.IdOf("id", idName, create: false);
            return id == 0 ? null : FindView(id);
        }

        /// <summary>The id the app's Resource.Id gives this name (a new id for a name it lacks).</summary>
        public static int IdOf(string idName) => ResourceTable.IdOf("id", idName);

        /// <summary>Picks item <paramref name="index"/> of a list: taps row n of a RecyclerView, selects item n of a spinner.</summary>
        public static bool PickItem(View list, int index)
        {
            bool done = false;
            if (list is AndroidX.RecyclerView.Widget.RecyclerView rv)
            {
                var row = rv.FindViewHolderForAdapterPosition(index);
                done = row != null && TouchRow(row.ItemView);
            }
            else if (list is AbsSpinner spinner && spinner.Adapter != null && index >= 0 && index < spinner.Adapter.Count)
            {
                spinner.SetSelection(index);
                done = true;
            }
            else if (list is Google.Android.Material.Tabs.TabLayout tabs && list.IsShownOnScreen && tabs.GetTabAt(index) is Google.Android.Material.Tabs.TabLayout.Tab tab)
            {
                // A tab bar is a row of tabs: a tap on tab n selects it.
                tab.Select();
                done = true;
            }
            RunPending();
            return done;
        }

        /// <summary>
        /// A touch on a row reaches the topmost visible view that handles clicks, as Android's touch
        /// dispatch does: the row itself, else its children from the last drawn.
        /// </summary>
        static bool TouchRow(View view)
        {
            if (view.Visibility != ViewStates.Visible)
                return false;
            if (view.PerformClick())
                return true;
            if (view is ViewGroup group)
                for (int i = group.ChildCount - 1; i >= 0; i--)
                    if (TouchRow(group.GetChildAt(i)))
                        return true;
            return false;
        }

        /// <summary>The id name of a view ("etLogin"), or null.</summary>
        public static string IdName(View view) => view == null || view.Id == 0 ? null : ResourceTable.NameOf("id", view.Id);

        /// <summary>Forgets everything the host recorded and every activity (for tests).</summary>
        public static void Reset()
        {
            lock (sync) { stack.Clear(); openDialogs.Clear(); }
            while (queue.TryDequeue(out _)) { }
            Toasts.Clear(); Snackbars.Clear(); ExternalIntents.Clear(); DeniedPermissions.Clear();
            Application = null;
        }

        // ---- the activity manager ----

        internal static void Launch(Activity caller, Intent intent, int requestCode)
        {
            if (intent.ComponentType == null)
            {
                ExternalIntents.Add(intent);
                return;
            }
            Post(() => LaunchNow(caller, intent, requestCode));
        }

        static void LaunchNow(Activity caller, Intent intent, int requestCode)
        {
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (var old in Activities.AsEnumerable().Reverse())
                    Destroy(old, paused: old.State >= Activity.LifeState.Resumed);
            }
            var previous = Current;
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType, true);
            activity.Attach(EnsureApplication(), intent, caller, requestCode);
            if (previous != null && previous.State == Activity.LifeState.Resumed)
                previous.DispatchPause();
            lock (sync) stack.Add(activity);
            activity.DispatchCreate(null);
            if (activity.IsFinishing) { RemoveFinished(activity, previous); return; }
            activity.DispatchStartAndResume();
            if (previous != null && !previous.IsFinishing && previous.State == Activity.LifeState.Paused)
                previous.DispatchStop();
        }

        internal static void RequestFinish(Activity activity) => Post(() => FinishNow(activity));

        static void FinishNow(Activity activity)
        {
            bool onTop;
            lock (sync)
            {
                if (!stack.Contains(activity)) return;
                onTop = stack[stack.Count - 1] == activity;
            }
            if (!onTop)
            {
                Destroy(activity, paused: false);
                return;
            }
            if (activity.State == Activity.LifeState.Resumed) activity.DispatchPause();
            lock (sync) stack.Remove(activity);
            var below = Current;
            if (below != null)
            {
                if (activity.Caller == below && activity.RequestCode >= 0)
                    below.DispatchActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                if (below.State < Activity.LifeState.Started) below.DispatchRestart();
                below.DispatchStartAndResume();
            }
            if (activity.State > Activity.LifeState.Destroyed)
            {
                if (activity.State >= Activity.LifeState.Started) activity.DispatchStop();
                activity.DispatchDestroy();
            }
        }

        static void RemoveFinished(Activity activity, Activity previous)
        {
            lock (sync) stack.Remove(activity);
            if (previous != null && activity.Caller == previous && activity.RequestCode >= 0)
                previous.DispatchActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            activity.DispatchDestroy();
            if (previous != null && previous.State == Activity.LifeState.Paused) previous.DispatchResume();
        }

        static void Destroy(Activity activity, bool paused)
        {
            if (paused) activity.DispatchPause();
            if (activity.State >= Activity.LifeState.Started) activity.DispatchStop();
            lock (sync) stack.Remove(activity);
            if (activity.State > Activity.LifeState.Destroyed) activity.DispatchDestroy();
        }

        internal static void DialogShown(Dialog dialog) { lock (sync) if (!openDialogs.Contains(dialog)) openDialogs.Add(dialog); }
        internal static void DialogClosed(Dialog dialog) { lock (sync) openDialogs.Remove(dialog); }
    }
}
