/*
 * Implements the framework's UI services on Android by working on whatever activity the navigator
 * reports as current. The display methods wrap their work in RunOnUiThread, re-read the current
 * activity inside that callback and do nothing when there is none; tutorials are the exception and
 * report the prompt as hidden. Dialogs and pickers hand the user's choice back through the
 * caller's callbacks. Colours, themes and view ids come from the abstract properties the app
 * overrides. The waiting dialog is a nested manager, created once and reused, that shares
 * RunOnUiThread and CurrentActivity with the outer class.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Snackbar;
using I18NPortable;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// The framework's UI services on Android, over the activity on screen: dialogs (AlertDialog),
    /// date and time pickers, list and text-request dialogs, snackbars or toasts, the waiting
    /// dialog, tutorial prompts, the keyboard, the screen title and scrolling. The app gives its
    /// resource ids, colours and themes.
    /// </summary>
    public abstract class DroidUIHelperProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : UIHelperProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Created on the first read of WaitingManager and kept afterwards, so every caller shares
        /// one waiting-dialog state.
        /// </summary>
        WaitingManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> waitingManager;

        protected DroidUIHelperProvider(TFactory _factory) : base(_factory) { }

        /// <summary>
        /// Resource ids supplied by the app. The colour ones are resolved through
        /// ContextCompat.GetColor each time a message is shown.
        /// </summary>
        protected abstract int SnackbarBackgroundColor { get; }
        protected abstract int SnackbarTextColor { get; }
        protected abstract int SnackbarTextViewId { get; }
        protected abstract int SnackbarActionId { get; }
        protected abstract int CoordinatorLayoutId { get; }
        protected abstract int DateDialogTheme { get; }
        protected abstract int DialogTheme { get; }
        protected abstract int RequestTextLayoutId { get; }
        protected abstract int RequestTextEditTextId { get; }
        protected abstract int ToastBackgroundColor { get; }
        protected abstract int ToastTextColor { get; }

        /// <summary>
        /// Read again on every use, so a call made after navigation targets the new screen. Callers
        /// check the result for null.
        /// </summary>
        protected Activity CurrentActivity => Factory.Navigator.GetCurrentView<Activity>();

        public override WaitingManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> WaitingManager =>
            waitingManager ??= new DroidWaitingManager(Factory, this);

        /// <summary>
        /// With no activity on screen, the action is posted to the main looper so it still runs on
        /// the UI thread. A null action is dropped.
        /// </summary>
        public override void RunOnUiThread(Action _action)
        {
            if (_action == null) return;
            var activity = CurrentActivity;
            if (activity != null) activity.RunOnUiThread(_action);
            else new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(_action);
        }

        /// <summary>A dialog with up to three buttons; a button without action only closes it.</summary>
        public override void ShowDialog(string _title, string _text, DialogButton _negativeButton, DialogButton _neutralButton, DialogButton _positiveButton, bool cancellable = false)
        {
            // The activity is fetched inside the callback because the screen may change between
            // this call and its run on the UI thread.
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                if (activity == null) return;
                // With cancellable false, the back key and a touch outside the dialog do not close
                // it, so only a button does.
                var builder = new AlertDialog.Builder(activity, DialogTheme).SetCancelable(cancellable);
                if (_title != null) builder.SetTitle(_title);
                if (_text != null) builder.SetMessage(_text);
                // Android closes the dialog after any of these buttons, so a button whose
                // ButtonAction is null just dismisses it.
                if (_positiveButton != null) builder.SetPositiveButton(_positiveButton.ButtonName, (s, e) => _positiveButton.ButtonAction?.Invoke());
                if (_negativeButton != null) builder.SetNegativeButton(_negativeButton.ButtonName, (s, e) => _negativeButton.ButtonAction?.Invoke());
                if (_neutralButton != null) builder.SetNeutralButton(_neutralButton.ButtonName, (s, e) => _neutralButton.ButtonAction?.Invoke());
                builder.Show();
            });
        }

        /// <summary>The error in a dialog with an OK button.</summary>
        public override void ShowError(string error) => ShowDialog("Erreur", error, null, null, new DialogButton("OK"), true);

        /// <summary>A date picker starting on defaultDate, bounded by minDate and maxDate; the picked date keeps defaultDate's time of day.</summary>
        public override void ShowDatePicker(DateTime defaultDate, Action<DateTime> onDatePicked, DateTime? maxDate = null, DateTime? minDate = null, eDatePickerMode datePickerMode = eDatePickerMode.Date)
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                if (activity == null) return;
                // DatePickerDialog counts months from 0 to 11, hence Month - 1: March, month 3, is
                // passed as 2. The picked day's midnight plus defaultDate.TimeOfDay rebuilds the
                // full value.
                var dialog = new DatePickerDialog(activity, DateDialogTheme,
                    (s, e) => onDatePicked?.Invoke(e.Date.Date + defaultDate.TimeOfDay),
                    defaultDate.Year, defaultDate.Month - 1, defaultDate.Day);
                // The bounds are given to the picker in milliseconds since the Unix epoch.
                if (maxDate.HasValue) dialog.DatePicker.MaxDate = ToJavaMillis(maxDate.Value);
                if (minDate.HasValue) dialog.DatePicker.MinDate = ToJavaMillis(minDate.Value);
                dialog.Show();
            });
        }

        /// <summary>
        /// Reads the date's clock value as if it were UTC and counts milliseconds from the Unix
        /// epoch, the unit DatePicker bounds use. A value one day past the epoch gives 86,400,000.
        /// </summary>
        static long ToJavaMillis(DateTime date) => (long)(DateTime.SpecifyKind(date, DateTimeKind.Utc) - DateTime.UnixEpoch).TotalMilliseconds;

        /// <summary>A list of values: one tap picks one; with _checked, a tap ticks or unticks a value and the list stays open.</summary>
        public override void ShowSelectionDialog(string _title, string[] values, Action<int> onSelected, bool[] _checked = null)
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                if (activity == null) return;
                var builder = new AlertDialog.Builder(activity, DialogTheme).SetTitle(_title).SetCancelable(true);
                // A tap in a SetItems list closes the dialog. In the multi-choice list, each tick
                // reports the tapped index and the dialog stays open until OK, whose handler only
                // closes it.
                if (_checked == null)
                    builder.SetItems(values, (s, e) => onSelected?.Invoke(e.Which));
                else
                    builder.SetMultiChoiceItems(values, _checked, (s, e) => onSelected?.Invoke(e.Which))
                           .SetPositiveButton("OK", (s, e) => { });
                builder.Show();
            });
        }

        /// <summary>A dialog with a text field (the app's RequestTextLayoutId layout); OK gives the typed text.</summary>
        public override void ShowRequestTextDialog(string _title, string _text, Action<string> _onTextEntered, string _defaultText = null, string _placeholder = null, eKeyboardType _keyboardType = eKeyboardType.Default)
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                if (activity == null) return;
                // The layout is inflated without a parent because the dialog hosts it through
                // SetView.
                var view = activity.LayoutInflater.Inflate(RequestTextLayoutId, null, false);
                var editText = view.FindViewById<EditText>(RequestTextEditTextId);
                editText.Text = _defaultText ?? "";
                // Puts the cursor after the default text so typing continues it.
                editText.SetSelection(editText.Text.Length);
                editText.SetExamplePlaceholder(_placeholder);
                // KeyboardHelper turns the framework's keyboard kind into an Android input type.
                editText.InputType = KeyboardHelper.GetInputType(_keyboardType);
                // OK reads editText.Text at click time, so the callback gets what was typed.
                // Cancel only closes the dialog.
                var builder = new AlertDialog.Builder(activity, DialogTheme)
                    .SetTitle(_title)
                    .SetView(view)
                    .SetCancelable(true)
                    .SetPositiveButton("OK", (s, e) => _onTextEntered?.Invoke(editText.Text))
                    .SetNegativeButton("cancel".Translate(), (s, e) => { });
                if (_text != null) builder.SetMessage(_text);
                builder.Show();
            });
        }

        /// <summary>
        /// A message that does not block the screen: a snackbar (with its button, if any) on the
        /// screen's coordinator layout, or a toast when asked or when the screen has no such layout.
        /// </summary>
        public override void ShowInfoNotModal(string _text, string btnText, Action onBtnClicked, bool _showAsToast = false)
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                if (activity == null) return;
                // _showAsToast skips the lookup to force a toast. Otherwise a screen without a
                // view of CoordinatorLayoutId also falls back to a toast.
                var coordinator = _showAsToast ? null : activity.FindViewById(CoordinatorLayoutId);
                if (coordinator == null)
                {
                    var toast = Toast.MakeText(activity, _text, ToastLength.Long);
                    // The toast's view is replaced by a plain TextView so that the app's
                    // background and text colours can be applied to it.
                    toast.View = new TextView(activity) { Text = _text ?? "" };
                    toast.View.SetBackgroundColor(new Color(ContextCompat.GetColor(activity, ToastBackgroundColor)));
                    ((TextView)toast.View).SetTextColor(new Color(ContextCompat.GetColor(activity, ToastTextColor)));
                    toast.Show();
                    return;
                }
                // With a button, the snackbar stays until it is tapped or dismissed
                // (LengthIndefinite). Without one, it disappears after the long duration.
                var snackbar = Snackbar.Make(coordinator, _text, btnText == null ? Snackbar.LengthLong : Snackbar.LengthIndefinite);
                if (btnText != null) snackbar.SetAction(btnText, v => onBtnClicked?.Invoke());
                snackbar.View.SetBackgroundColor(new Color(ContextCompat.GetColor(activity, SnackbarBackgroundColor)));
                // If the snackbar layout lacks these ids, the null-conditional call skips only the
                // colouring.
                snackbar.View.FindViewById<TextView>(SnackbarTextViewId)?.SetTextColor(new Color(ContextCompat.GetColor(activity, SnackbarTextColor)));
                snackbar.View.FindViewById<TextView>(SnackbarActionId)?.SetTextColor(new Color(ContextCompat.GetColor(activity, SnackbarTextColor)));
                snackbar.Show();
            });
        }

        /// <summary>
        /// Sets the text of the activity's title bar. With no activity, nothing changes.
        /// </summary>
        public override void SetScreenTitle(string _title) => RunOnUiThread(() => { var a = CurrentActivity; if (a != null) a.Title = _title; });

        /// <summary>Brings the view named _viewName (its id name) into sight and gives it focus.</summary>
        public override void ScrollTo(string _viewName)
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                var view = FindByName(activity, _viewName);
                if (view == null) return;
                // Walks up the parents to the nearest enclosing ScrollView only and scrolls it
                // vertically to the view's Top. With no ScrollView above it, the view just gets
                // focus.
                for (var p = view.Parent as View; p != null; p = p.Parent as View)
                    if (p is ScrollView scroll) { scroll.SmoothScrollTo(0, view.Top); break; }
                view.RequestFocus();
            });
        }

        /// <summary>
        /// Does nothing unless the named view exists and is a RecyclerView.
        /// </summary>
        public override void ScrollTopOfList(string _viewName) =>
            RunOnUiThread(() => (FindByName(CurrentActivity, _viewName) as RecyclerView)?.ScrollToPosition(0));

        static View FindByName(Activity activity, string name)
        {
            // GetIdentifier returns 0 for an unknown id name. That case, an empty name and a
            // missing activity all yield null.
            if (activity == null || string.IsNullOrEmpty(name)) return null;
            var id = activity.Resources.GetIdentifier(name, "id", activity.PackageName);
            return id == 0 ? null : activity.FindViewById(id);
        }

        public override void HideKeyboard()
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                if (activity == null) return;
                var imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                // The focused view's window token is used when there is one. Otherwise the decor
                // view's token stands in, since it belongs to the same window.
                imm?.HideSoftInputFromWindow((activity.CurrentFocus ?? activity.Window.DecorView).WindowToken, HideSoftInputFlags.None);
            });
        }

        /// <summary>
        /// A tutorial prompt over the target: a view, or a list whose row _row is the target. The
        /// icon is a drawable named _iconName.
        /// </summary>
        public override void ShowTuto(object _target, string _title, string _message, Action _onPromptHidden, string _iconName = null, int _section = 0, int _row = 0, bool _focalTransparent = false, float? _focalRadius = null)
        {
            RunOnUiThread(() =>
            {
                var activity = CurrentActivity;
                var target = _target as View;
                // FindViewHolderForAdapterPosition is null for a row that is not laid out, so the
                // prompt then targets the whole list.
                if (target is RecyclerView list)
                    target = list.FindViewHolderForAdapterPosition(_row)?.ItemView ?? list;
                // Calling _onPromptHidden even when nothing is shown lets a chain of tutorial
                // steps move on.
                if (activity == null || target == null)
                {
                    _onPromptHidden?.Invoke();
                    return;
                }
                var builder = new MaterialTapTargetPrompt.Builder(activity)
                    .setTarget(target)
                    .setPrimaryText(_title)
                    .setSecondaryText(_message)
                    .setOnHidePromptListener(new MaterialTapTargetPrompt.HidePromptListener(null, () => _onPromptHidden?.Invoke()));
                if (!string.IsNullOrEmpty(_iconName))
                {
                    // The icon is looked up by drawable name. An unknown name yields 0, and the
                    // prompt then has no icon.
                    var icon = activity.Resources.GetIdentifier(_iconName, "drawable", activity.PackageName);
                    if (icon != 0) builder.setIcon(icon);
                }
                builder.show();
            });
        }

        /// <summary>The waiting dialog: shown while work runs, its message updated, closed at the end.</summary>
        class DroidWaitingManager : WaitingManager<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        {
            /// <summary>
            /// The outer provider, used for its RunOnUiThread and CurrentActivity.
            /// </summary>
            readonly DroidUIHelperProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> ui;
            /// <summary>
            /// Null while no dialog is up. Apply and CloseCore rely on this to do nothing in that
            /// case.
            /// </summary>
            ProgressDialog dialog;

            public DroidWaitingManager(TFactory factory, DroidUIHelperProvider<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> ui) : base(factory)
            {
                this.ui = ui;
            }

            /// <summary>
            /// The action runs on the UI thread after the dialog is shown. It runs even when no
            /// activity could host a dialog, so the work never waits for a screen.
            /// </summary>
            protected override void ShowCore(WaitingContext _context, Action _action)
            {
                ui.RunOnUiThread(() =>
                {
                    var activity = ui.CurrentActivity;
                    if (activity != null)
                    {
                        dialog = new ProgressDialog(activity);
                        // Not cancellable, so only CloseCore removes the dialog.
                        dialog.SetCancelable(false);
                        Apply(_context);
                        dialog.Show();
                    }
                    _action?.Invoke();
                });
            }

            protected override void UpdateCore(WaitingContext _context) => ui.RunOnUiThread(() => Apply(_context));

            void Apply(WaitingContext context)
            {
                if (dialog == null) return;
                dialog.SetMessage(context.Message);
                dialog.Indeterminate = context.IsIndeterminate;
                // Max and value are set only when the context carries a progress. For example, Max
                // 10 and Value 4 show 4 of 10.
                if (context.Progress != null)
                {
                    dialog.Max = context.Progress.Max;
                    dialog.Progress = context.Progress.Value;
                }
            }

            /// <summary>
            /// Clearing the field after Dismiss makes a later update do nothing and a repeated
            /// close harmless.
            /// </summary>
            protected override void CloseCore() => ui.RunOnUiThread(() => { dialog?.Dismiss(); dialog = null; });
        }
    }
}
