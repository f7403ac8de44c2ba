using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Examples
{
    /// <summary>
    /// The host's part of an Android device: it creates the app's [Application] class, starts its
    /// MainLauncher activity, then reads one command a line and prints the screen after each.
    /// </summary>
    public static class Program
    {
        const string Usage = "commands: screen | type <id> <text> | tap <id> | check <id> | item <listId> <n> | menu <item> | menu up | dialog <button> | scan <text> | sign x,y x,y ... [| x,y ...] | back | quit";

        public static void Main(string[] _args)
        {
            Start(_args.Length > 0 ? _args[0] : Path.Combine(AppContext.BaseDirectory, "Resources"));
            Console.WriteLine(Usage);
            Console.Write(Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.Write(Command(line));
                Console.Write(Screen());
            }
        }

        /// <summary>
        /// Boots the device: the app's [Application] class, then its launcher activity.
        /// </summary>
        public static void Start(string _resources)
        {
            // The device speaks French, as the app's texts do.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            LoadReferences(typeof(Resource).Assembly, new HashSet<string>());
            AndroidHost.UseResources(_resources, typeof(Resource));
            if (AndroidHost.Application == null)
                AndroidHost.StartApplication(AppTypes().Single(t => t.GetCustomAttributes(typeof(ApplicationAttribute), false).Length > 0));
            AndroidHost.Start(FindMainLauncher());
            AndroidHost.WaitIdle(1000, 30000);
        }

        /// <summary>
        /// Runs one typed command and waits for the app to settle; gives what went wrong, if anything.
        /// </summary>
        public static string Command(string _line)
        {
            string[] words = _line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string answer = "";
            try
            {
                if (!Run(words))
                    answer = "?? " + _line + Environment.NewLine;
            }
            catch (Exception ex)
            {
                answer = "error: " + ex.Message + Environment.NewLine;
            }
            AndroidHost.WaitIdle(1000, 30000);
            return answer;
        }

        /// <summary>
        /// The activity the launcher opens: the one marked MainLauncher.
        /// </summary>
        static Type FindMainLauncher()
        {
            return AppTypes().Single(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
        }

        /// <summary>
        /// Loads every library the app uses, so that layouts can name their views' classes.
        /// </summary>
        static void LoadReferences(Assembly _assembly, HashSet<string> _loaded)
        {
            foreach (AssemblyName name in _assembly.GetReferencedAssemblies())
                if (_loaded.Add(name.FullName))
                    LoadReferences(Assembly.Load(name), _loaded);
        }

        /// <summary>
        /// The app's concrete classes.
        /// </summary>
        static IEnumerable<Type> AppTypes() => typeof(Resource).Assembly.GetTypes().Where(t => !t.IsAbstract);

        static bool Run(string[] _words)
        {
            string arg = _words.Length > 1 ? _words[1] : null;
            switch (_words[0])
            {
                case "screen": return true;
                case "type":
                    string text = _words.Length > 2 ? _words[2] : "";
                    // A date dialog's picker takes the typed date (dd/MM/yyyy).
                    if (AndroidHost.CurrentDialog is DatePickerDialog picker && DateTime.TryParse(text, out DateTime date))
                    {
                        picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                        return true;
                    }
                    return AndroidHost.Type(Field(View(arg)), text);
                case "tap": return AndroidHost.Tap(View(arg));
                case "check": return AndroidHost.Tap(View(arg));
                case "item": return AndroidHost.PickItem(View(arg), int.Parse(_words[2]));
                case "menu": return AndroidHost.PickMenuItem(string.Join(" ", _words.Skip(1)));
                case "dialog": return AndroidHost.PressDialogButton(string.Join(" ", _words.Skip(1)));
                // A QR code holding the text, held before the scanner's camera.
                case "scan": return (AndroidHost.Current as AndroidX.Fragment.App.FragmentActivity)?.SupportFragmentManager.Fragments
                    .OfType<ZXing.Mobile.ZXingScannerFragment>().Any(f => f.Scan(string.Join(" ", _words.Skip(1)))) == true;
                // Strokes drawn with a finger on the signature pad on screen, one per "|"-separated group of points.
                case "sign":
                    if (!(Find<Xamarin.Controls.SignaturePadView>(AndroidHost.Current?.ContentView) is Xamarin.Controls.SignaturePadView pad))
                        return false;
                    pad.LoadStrokes(pad.Strokes.Concat(Strokes(string.Join(" ", _words.Skip(1)))).ToArray());
                    return true;
                case "back": AndroidHost.Back(); return true;
                default: return false;
            }
        }

        static View View(string _id) => AndroidHost.FindView(_id) ?? throw new ArgumentException("no view " + _id);

        /// <summary>
        /// "x,y x,y | x,y ...": one stroke per "|"-separated group of points.
        /// </summary>
        static IEnumerable<System.Drawing.PointF[]> Strokes(string _text)
        {
            foreach (string stroke in _text.Split('|'))
                yield return stroke.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(point => point.Split(','))
                    .Select(xy => new System.Drawing.PointF(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)))
                    .ToArray();
        }

        /// <summary>
        /// The first view of this type in a view tree.
        /// </summary>
        static T Find<T>(View _view) where T : View
        {
            if (_view is T found)
                return found;
            if (_view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    if (Find<T>(group.GetChildAt(i)) is T child)
                        return child;
            return null;
        }

        /// <summary>
        /// The text field of a view: itself, or the first one it holds (a date row, a selection row).
        /// </summary>
        static View Field(View _view) => Find<EditText>(_view) ?? _view;

        /// <summary>
        /// The activity, its title, each view with an id (type, text, state), list rows, the open
        /// dialog, the last toast or snackbar and the last intent handed to another app.
        /// </summary>
        public static string Screen()
        {
            var screen = new System.Text.StringBuilder();
            Activity activity = AndroidHost.Current;
            screen.AppendLine($"== {activity?.GetType().Name ?? "(no activity)"} : {activity?.Title}");
            if (activity != null)
                PrintTree(screen, activity.ContentView, "  ");
            if (activity?.OptionsMenu != null)
                for (int i = 0; i < activity.OptionsMenu.Size(); i++)
                    if (activity.OptionsMenu.GetItem(i).IsVisible)
                        screen.AppendLine($"  menu: {activity.OptionsMenu.GetItem(i).TitleFormatted}");
            Dialog dialog = AndroidHost.CurrentDialog;
            if (dialog != null)
            {
                screen.AppendLine($"  dialog: {dialog.Title} {(dialog as AlertDialog)?.Message}");
                foreach (string item in (dialog as AlertDialog)?.Items ?? new string[0])
                    screen.AppendLine($"    item: {item}");
                screen.AppendLine($"    buttons: {string.Join(" | ", dialog.ButtonTexts)}");
                if (dialog.ContentView != null)
                    PrintTree(screen, dialog.ContentView, "    ");
            }
            if (AndroidHost.Toasts.Count > 0)
                screen.AppendLine($"  toast: {AndroidHost.Toasts.Last().Text}");
            if (AndroidHost.Snackbars.Count > 0 && AndroidHost.Snackbars.Last().IsShown)
                screen.AppendLine($"  snackbar: {AndroidHost.Snackbars.Last().Text} {AndroidHost.Snackbars.Last().ActionText}");
            if (AndroidHost.ExternalIntents.Count > 0)
            {
                // A chooser hands its target on to the app the user picks.
                Intent intent = AndroidHost.ExternalIntents.Last();
                intent = intent.Extras?.Get(Intent.ExtraIntent) as Intent ?? intent;
                screen.Append($"  intent: {intent.Action} {intent.Data} {intent.Type}");
                foreach (var (name, extra) in new[] { ("subject", Intent.ExtraSubject), ("text", Intent.ExtraText) })
                    if (intent.GetStringExtra(extra) is string value)
                        screen.Append($" {name} \"{value}\"");
                screen.AppendLine();
            }
            return screen.ToString();
        }

        static void PrintTree(System.Text.StringBuilder _screen, View _view, string _indent)
        {
            if (_view == null || _view.Visibility == ViewStates.Gone)
                return;
            string id = AndroidHost.IdName(_view);
            string state = Describe(_view);
            if (id != null || _view is EditText && state.Length > 0)
                _screen.AppendLine($"{_indent}{id ?? "-"} ({_view.GetType().Name}){state}");
            if (_view is RecyclerView list)
            {
                for (int i = 0; i < list.Rows.Count; i++)
                    _screen.AppendLine($"{_indent}  [{i}] {string.Join(" | ", Texts(list.Rows[i].ItemView))}");
                return;
            }
            if (_view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    PrintTree(_screen, group.GetChildAt(i), id != null ? _indent + "  " : _indent);
        }

        static string Describe(View _view)
        {
            var parts = new List<string>();
            if (_view is TextView text)
            {
                if (!string.IsNullOrEmpty(text.Text)) parts.Add($"\"{text.Text}\"");
                if (!string.IsNullOrEmpty(text.Hint)) parts.Add($"hint \"{text.Hint}\"");
                if (!string.IsNullOrEmpty(text.Error)) parts.Add($"error \"{text.Error}\"");
            }
            if (_view is CompoundButton button) parts.Add(button.Checked ? "checked" : "unchecked");
            if (!_view.Enabled) parts.Add("disabled");
            if (_view.Visibility == ViewStates.Invisible) parts.Add("invisible");
            return parts.Count == 0 ? "" : " " + string.Join(", ", parts);
        }

        static IEnumerable<string> Texts(View _view)
        {
            if (_view == null || _view.Visibility == ViewStates.Gone)
                yield break;
            if (_view is TextView text && !string.IsNullOrEmpty(text.Text))
                yield return text.Text;
            if (_view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (string t in Texts(group.GetChildAt(i)))
                        yield return t;
        }
    }
}
