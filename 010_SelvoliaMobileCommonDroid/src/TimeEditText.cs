/*
 * Handles a four-digit hhmm time entry. Digits are clamped to a clock time, shown with a colon
 * between hours and minutes, and checked by parsing against an hh:mm pattern.
 */
using System;
using Android.Content;
using Android.Util;

namespace Selvolia.Mobile.Common.Droid
{

public class TimeEditText : FormattedNumberEditText
{
    #region Constructor

    public TimeEditText(Context context)
        : base(context)
    {
    }

    public TimeEditText(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public TimeEditText(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
    {
    }

    #endregion

    protected override string UnformattedHint => "hhmm";

    protected override string GetValidValue(string unformattedValue)
    {
        var hours = int.Parse(unformattedValue.Substring(0, 2));
        var minutes = int.Parse(unformattedValue.Substring(2, 2));
        // Out-of-range parts are clamped rather than rejected, so "2975" gives 23 and 59 and is
        // returned as "2359".
        hours = hours > 23 ? 23 : hours;
        minutes = minutes > 59 ? 59 : minutes;
        return $"{hours}".PadLeft(2, '0') + $"{minutes}".PadLeft(2, '0');
    }

    protected override string AddFormatting(string unformattedValue)
    {
        // Puts the colon after the first two characters, so "0930" becomes "09:30".
        return $"{unformattedValue.Substring(0, 2)}:{unformattedValue.Substring(2, 2)}";
    }

    protected override bool IsFormattingChar(char c) => c == ':';

    protected override bool IsValid(string formattedValue)
    {
        return TimeSpan.TryParseExact(formattedValue, @"hh\:mm", null, out _);
    }
}

}
