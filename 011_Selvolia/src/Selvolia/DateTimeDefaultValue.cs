/*
 * Supplies fixed date strings and matching DateTime values for maximum, minimum and per-system
 * empty dates. Most properties parse a string constant with one exact format on every read, so
 * nothing is cached.
 */
using System;
using System.Globalization;

namespace Selvolia
{
    public class DateTimeDefaultValue
    {
        public const string MaxValue = "9999/12/31 23:59:59";
        public const string MinValue = "0001/01/01 00:00:00";
        public const string FoxProEmptyValue = "1899/12/30 00:00:00";
        public const string SqlServerEmptyValue = "1899/12/30 00:00:00";
        public const string AlbusEmptyValue = "/  /";
        public const string JavaScriptEmptyValue = "1899/12/31 00:00:00";

        /// <summary>
        /// Every string parsed here must match this layout exactly (four-digit year, two-digit
        /// month and day, 24-hour clock), or ParseExact throws.
        /// </summary>
        private const string ParseFormat = "yyyy/MM/dd HH:mm:ss";

        public static DateTime Max
        {
            // ParseExact uses the invariant culture, so the "/" in the format is always "/"
            // whatever the current culture's date separator is.
            get { return DateTime.ParseExact(MaxValue, ParseFormat, CultureInfo.InvariantCulture); }
        }

        public static DateTime Min
        {
            get { return DateTime.ParseExact(MinValue, ParseFormat, CultureInfo.InvariantCulture); }
        }

        public static DateTime FoxProEmptyDate
        {
            get { return new DateTime(1899, 12, 30); }
        }

        public static DateTime SqlServerEmptyDatetime
        {
            // Parses its own literal rather than SqlServerEmptyValue, so editing that constant
            // does not change this value.
            get { return DateTime.ParseExact("1899/12/30 00:00:00", ParseFormat, CultureInfo.InvariantCulture); }
        }

        public static DateTime SqlServerMin
        {
            // Resolves through SqlServerEmptyDate to SqlServerEmptyDatetime, giving 1899-12-30 at
            // midnight.
            get { return SqlServerEmptyDate; }
        }

        public static DateTime SqlServerMax
        {
            get { return Max; }
        }

        public static DateTime SqlServerEmptyDate
        {
            get { return SqlServerEmptyDatetime; }
        }

        public static DateTime JavaScriptEmptyDate
        {
            get { return DateTime.ParseExact(JavaScriptEmptyValue, ParseFormat, CultureInfo.InvariantCulture); }
        }
    }
}
