/*
 * An AppEditText that reformats typed text to a space-separated mask taken from the mask XML
 * attribute. Value exposes the text without spaces. When attributes are present, Init reads the
 * mask and throws if it is missing or empty. It sets MaxLength to the mask's non-space character
 * count and attaches a text watcher whenever a mask exists. HandleTextChanged strips spaces,
 * truncates, and re-inserts spaces where the mask has them. It then writes the result back,
 * updates val, raises OnValueChanged and restores the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Text;
using Android.Util;

namespace Selvolia.Mobile.Common.Droid
{
    public class SpacedEditText : AppEditText
    {
        /// <summary>
        /// Unspaced value, set both by the Value setter and by the watcher.
        /// </summary>
        private string val;
        /// <summary>
        /// Last formatted text the watcher wrote. Incoming text equal to it is ignored.
        /// </summary>
        private string DisplayedValue;
        private string Mask;
        private int MaxLength;

        public SpacedEditText(Context context) : base(context) { Init(context, null); }
        public SpacedEditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(context, attrs); }
        public SpacedEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Init(context, attrs); }

        private void Init(Context context, IAttributeSet attrs)
        {
            if (attrs != null && context != null)
            {
                var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.SpacedEditText);

                Mask = attributes.GetString(Resource.Styleable.SpacedEditText_mask);

                if (string.IsNullOrEmpty(Mask))
                {
                    throw new Exception("Le mask n'est pas défini sur le SpacedEditText");
                }

                // For example, the mask "xx xx" gives a MaxLength of 4.
                MaxLength = Mask.Replace(" ", "").Length;
            }

            this.DisplayedValue = "";
            // Without attributes, Mask stays null and no watcher is attached, so text stays
            // unformatted.
            if (Mask != null)
            {
                var action = new Action<Java.Lang.ICharSequence, int, int, int>(HandleTextChanged);
                this.AddTextChangedListener(new TextWatcher(action, null, null));
            }
        }

        public string Value
        {
            get => val;
            set
            {
                val = value;
                // When a watcher is attached, this assignment runs it, and it overwrites val with
                // the reformatted, unspaced text.
                this.Text = val;
            }
        }

        public event EventHandler<EventArgs> OnValueChanged;

        private void HandleTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // Skips the call caused by its own Text assignment below, because DisplayedValue is
            // updated before Text.
            if (s.ToString() != DisplayedValue)
            {
                var newVal = s.ToString().Replace(" ", "");
                var previousVal = DisplayedValue.Replace(" ", "");

                if (newVal.Length > MaxLength)
                {
                    newVal = newVal.Substring(0, MaxLength);
                }

                var fixWorkAroundForBackspaceIssue = false;

                // One character was deleted but the unspaced value is unchanged, so the deleted
                // character was a space. The character before that space is removed instead. With
                // "12 34", deleting the space leaves SelectionStart at 2, so "12 " holds one
                // space, giving index 1 and "134".
                if (before == 1 && count == 0 && newVal == previousVal && newVal.Length > 0)
                {
                    var stringToCheckForSpaces = DisplayedValue.Substring(0, this.SelectionStart + 1);
                    var numberOfSpacesBeforeCursor = stringToCheckForSpaces.Count((c) => c == ' ');

                    var index = this.SelectionStart - numberOfSpacesBeforeCursor;
                    newVal = newVal.Remove(index, 1);

                    fixWorkAroundForBackspaceIssue = true;
                }

                if (newVal.Length <= MaxLength)
                {
                    var TextToDisplay = "";
                    var mask = Mask.ToCharArray();
                    var newValAsCharArray = newVal.ToCharArray();

                    var cursor = 0; // newVal cursor
                    var current = 0; // mask cursor

                    // The loop walks the mask, copying value characters and inserting mask spaces.
                    // It stops when the value runs out, so no trailing space is added. For
                    // example, "123" with the mask "xx xx" becomes "12 3".
                    while (cursor < newValAsCharArray.Length && current < mask.Length)
                    {
                        if (mask[current] != ' ')
                        {
                            TextToDisplay += newValAsCharArray[cursor].ToString();
                            cursor++;
                            current++;
                        }
                        else
                        {
                            TextToDisplay += " ";
                            current++;
                        }
                    }

                    newVal = TextToDisplay;
                }

                var isValueAdded = newVal.Length > DisplayedValue.Length;
                var isValueRemoved = newVal.Length < DisplayedValue.Length;

                var cursorPosition = this.SelectionStart;
                var cursorMove = Math.Abs(newVal.Length - DisplayedValue.Length);

                // Whenever we're adding or removing text, selection is set to the end by system. However, we need to
                // retain the position, set it manually in such cases.
                if (cursorMove > 1)
                {
                    if (isValueAdded)
                    {
                        cursorPosition = cursorPosition + (cursorMove - 1);
                    }

                    if (isValueRemoved)
                    {
                        cursorPosition = cursorPosition - (cursorMove - 1);
                    }
                }

                if (fixWorkAroundForBackspaceIssue)
                {
                    // After a backspace over a space, this moves the cursor back one more step, to
                    // where the removed character was. In the "12 34" example the cursor goes from
                    // 2 to 1, giving "13 4".
                    cursorPosition = cursorPosition - 1;
                }

                DisplayedValue = newVal;
                this.Text = DisplayedValue;

                val = newVal.Replace(" ", "");

                // Raised on every reformatting pass, before the cursor is restored.
                OnValueChanged?.Invoke(this, new EventArgs());

                // The adjustments above can move the cursor past either end, so it is clamped to
                // the new text.
                if (cursorPosition < 0)
                {
                    cursorPosition = 0;
                }

                if (cursorPosition > this.Text.Length)
                {
                    cursorPosition = this.Text.Length;
                }

                this.SetSelection(cursorPosition, cursorPosition);
            }
        }



    }
}
