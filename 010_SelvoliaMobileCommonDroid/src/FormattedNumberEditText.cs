using System;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Util;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A field for a fixed number of digits shown with formatting characters (a time as hh:mm).
    /// Only digits are kept, at most as many as UnformattedHint has characters; once that many are
    /// typed they are corrected by GetValidValue and shown through AddFormatting. The hint is the
    /// formatted UnformattedHint. Value is the formatted text when IsValid accepts it, else null.
    /// </summary>
    public abstract class FormattedNumberEditText : AppEditText
    {
        bool formatting;
        string value;

        protected FormattedNumberEditText(Context context) : base(context) { Init(); }
        protected FormattedNumberEditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        protected FormattedNumberEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Init(); }

        protected abstract string UnformattedHint { get; }
        protected abstract string GetValidValue(string unformattedValue);
        protected abstract string AddFormatting(string unformattedValue);
        protected abstract bool IsFormattingChar(char c);
        protected abstract bool IsValid(string formattedValue);

        public event EventHandler<EventArgs> OnValueChanged;

        void Init()
        {
            InputType = InputTypes.ClassNumber;
            if (string.IsNullOrEmpty(Hint)) Hint = AddFormatting(UnformattedHint);
            AddTextChangedListener(new TextWatcher(null, null, e => Reformat(e.ToString())));
        }

        /// <summary>The formatted value (null while incomplete or invalid); setting it formats the given text.</summary>
        public string Value
        {
            get => value;
            set => Text = value ?? "";
        }

        void Reformat(string text)
        {
            if (formatting) return;
            var digits = new string(text.Where(c => char.IsDigit(c) && !IsFormattingChar(c)).ToArray());
            var max = UnformattedHint.Length;
            if (digits.Length > max) digits = digits.Substring(0, max);
            var display = digits.Length == max ? AddFormatting(GetValidValue(digits)) : digits;
            if (display != text)
            {
                formatting = true;
                Text = display;
                SetSelection(display.Length);
                formatting = false;
            }
            var newValue = display.Length > 0 && IsValid(display) ? display : null;
            if (newValue != value)
            {
                value = newValue;
                RaisePropertyChanged(nameof(Value));
                OnValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
