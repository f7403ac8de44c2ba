/*
 * Translates the shared keyboard-type enum into Android input-type flags, so a text field can
 * request the matching soft keyboard.
 */
using System;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Mobile.Common.Droid
{
    public class KeyboardHelper
    {
        public static Android.Text.InputTypes GetInputType(eKeyboardType _keyboardType)
        {
            switch (_keyboardType)
            {
                case eKeyboardType.EmailAddress:
                    // Each non-default case pairs a class with a variation or flag; the class
                    // decides the keyboard, and the variation or flag refines it.
                    return Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress;
                case eKeyboardType.Url:
                    return Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationUri;
                case eKeyboardType.Decimal:
                    return Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
                case eKeyboardType.Default:
                // Default and any enum value not listed fall back to plain text input.
                default:
                    return Android.Text.InputTypes.ClassText;
            }
        }
    }
}
