// Stand-in for the Android API: dialogs (Android.App.Dialog, AlertDialog and its Builder,
// DatePickerDialog, TimePickerDialog, ProgressDialog). A shown dialog is recorded in
// AndroidHost.Dialogs until dismissed; a caller reads its title, message, buttons and items and
// presses a button (AndroidHost.PressDialogButton), picks an item, or types in its custom view.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// The theme argument is ignored in this stub, whereas Android styles the dialog with the
        /// given theme resource.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }
        public Context Context { get; }
        public string Title { get; protected set; }
        public bool Cancelable { get; private set; } = true;
        public bool IsShowing { get; private set; }
        public Android.Views.View ContentView { get; protected set; }
        /// <summary>The activity whose window shows the dialog: its context, else the one on screen when shown.</summary>
        public Activity Owner { get; private set; }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// This does nothing in this stub; in Android it sets whether a touch outside the dialog's
        /// window cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetContentView(Android.Views.View view) => ContentView = view;
        public void SetContentView(int layoutResId) => ContentView = LayoutInflater.From(Context).Inflate(layoutResId, null, false);
        public Android.Views.View FindViewById(int id) => ContentView?.FindViewById(id);
        public T FindViewById<T>(int id) where T : Android.Views.View => ContentView?.FindViewById<T>(id);

        public virtual void Show()
        {
            IsShowing = true;
            Owner ??= Context as Activity ?? AndroidHost.Current;
            AndroidHost.DialogShown(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            AndroidHost.DialogClosed(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            if (!IsShowing) return;
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>The texts of the buttons this dialog offers.</summary>
        public virtual IReadOnlyList<string> ButtonTexts => Array.Empty<string>();

        /// <summary>Presses a button by text or by "positive"/"negative"/"neutral"; a dialog without buttons is dismissed by any press.</summary>
        public virtual bool Press(string button)
        {
            Dismiss();
            return true;
        }

        public override string ToString() => $"{GetType().Name} \"{Title}\"";
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Dismiss();
        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class DialogMultiChoiceClickEventArgs : DialogClickEventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) : base(which) { IsChecked = isChecked; }
        public bool IsChecked { get; }
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class AlertDialog : Dialog
    {
        internal readonly Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();
        internal string[] items;
        internal bool[] checkedItems;
        internal EventHandler<DialogClickEventArgs> itemHandler;
        internal EventHandler<DialogMultiChoiceClickEventArgs> multiHandler;

        protected AlertDialog(Context context) : base(context) { }

        public string Message { get; internal set; }
        public IReadOnlyList<string> Items => items ?? Array.Empty<string>();
        public IReadOnlyList<bool> CheckedItems => checkedItems;
        public override IReadOnlyList<string> ButtonTexts => Buttons.OrderBy(b => (int)b.Key).Select(b => b.Value.Text).ToList();

        internal void SetTitleCore(string title) => Title = title;
        internal void SetViewCore(Android.Views.View view) => ContentView = view;

        /// <summary>
        /// This stub always returns null, whereas Android returns the dialog's Button for the given
        /// type once the dialog has been shown.
        /// </summary>
        public Button GetButton(int whichButton) => null;

        public override bool Press(string button)
        {
            if (Buttons.Count == 0 && items == null) return base.Press(button);
            var match = Buttons.FirstOrDefault(b => string.Equals(b.Value.Text, button, StringComparison.OrdinalIgnoreCase)
                || string.Equals(b.Key.ToString(), button, StringComparison.OrdinalIgnoreCase));
            if (match.Value.Text == null) return false;
            Dismiss();
            match.Value.Handler?.Invoke(this, new DialogClickEventArgs((int)match.Key));
            return true;
        }

        /// <summary>Picks a list item: a plain list closes; a multi-choice list toggles the item.</summary>
        public bool PickItem(int index)
        {
            if (items == null || index < 0 || index >= items.Length) return false;
            if (checkedItems != null)
            {
                checkedItems[index] = !checkedItems[index];
                multiHandler?.Invoke(this, new DialogMultiChoiceClickEventArgs(index, checkedItems[index]));
                return true;
            }
            Dismiss();
            itemHandler?.Invoke(this, new DialogClickEventArgs(index));
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            /// <summary>
            /// The theme argument is ignored in this stub, unlike Android's Builder, which applies
            /// it to the dialog it creates.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }
            public Context Context => dialog.Context;
            public Builder SetTitle(string title) { dialog.SetTitleCore(title); return this; }
            public Builder SetTitle(int titleId) => SetTitle(dialog.Context.GetString(titleId));
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { dialog.Message = message?.ToString(); return this; }
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetView(Android.Views.View view) { dialog.SetViewCore(view); return this; }
            public Builder SetView(int layoutResId) { dialog.SetViewCore(LayoutInflater.From(dialog.Context).Inflate(layoutResId, null, false)); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons[DialogButtonType.Positive] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons[DialogButtonType.Negative] = (text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons[DialogButtonType.Neutral] = (text, handler); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.items = items; dialog.itemHandler = handler; return this; }
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler)
            {
                dialog.items = items;
                dialog.checkedItems = checkedItems ?? new bool[items.Length];
                dialog.multiHandler = handler;
                return this;
            }
            public Builder SetOnDismissListener(EventHandler handler) { dialog.DismissEvent += handler; return this; }
            /// <summary>
            /// This stub returns the same AlertDialog instance from every call, whereas Android's
            /// Builder builds a new dialog on each Create.
            /// </summary>
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    /// <summary>A date dialog: its DatePicker holds the date; the positive button ("OK") reports it to the callback.</summary>
    public class DatePickerDialog : AlertDialog
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
            public int Year => Date.Year;
            public int MonthOfYear => Date.Month - 1;
            public int DayOfMonth => Date.Day;
        }

        readonly EventHandler<DateSetEventArgs> callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, 0, callBack, year, monthOfYear, dayOfMonth) { }

        /// <summary>
        /// The theme argument is ignored in this stub, unlike Android, which applies it to the date
        /// dialog.
        /// </summary>
        public DatePickerDialog(Context context, int theme, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.callBack = callBack;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            ContentView = DatePicker;
            // The cancel label is fixed to "Annuler" in this stub, whereas Android takes the text
            // from the system's localized cancel string.
            Buttons[DialogButtonType.Negative] = ("Annuler", null);
            Buttons[DialogButtonType.Positive] = ("OK", (s, e) => DateSet?.Invoke(this, new DateSetEventArgs(DatePicker.DateTime)));
            DateSet += (s, e) => this.callBack?.Invoke(s, e);
        }

        public DatePicker DatePicker { get; }
        public event EventHandler<DateSetEventArgs> DateSet;
        public void UpdateDate(int year, int monthOfYear, int dayOfMonth) => DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
    }

    /// <summary>A time dialog: the positive button ("OK") reports the picker's hour and minute.</summary>
    public class TimePickerDialog : AlertDialog
    {
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
            : this(context, 0, callBack, hourOfDay, minute, is24HourView) { }

        /// <summary>
        /// The theme argument is ignored in this stub, unlike Android, which applies it to the time
        /// dialog.
        /// </summary>
        public TimePickerDialog(Context context, int theme, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            TimePicker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            TimePicker.SetIs24HourView(new Java.Lang.Boolean(is24HourView));
            ContentView = TimePicker;
            // The cancel label is fixed to "Annuler" in this stub, whereas Android takes the text
            // from the system's localized cancel string.
            Buttons[DialogButtonType.Negative] = ("Annuler", null);
            Buttons[DialogButtonType.Positive] = ("OK", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(TimePicker.Hour, TimePicker.Minute)));
        }

        public TimePicker TimePicker { get; }
        public void UpdateTime(int hourOfDay, int minute) { TimePicker.Hour = hourOfDay; TimePicker.Minute = minute; }
    }

    /// <summary>A waiting dialog with a message (and a progress when determinate).</summary>
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; } = true;
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
        public void SetMessage(string message) => Message = message;
    }
}
