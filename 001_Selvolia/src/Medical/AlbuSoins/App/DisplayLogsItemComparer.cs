/*
 * Orders log rows by their error's ErrorDt, earliest first, so both rows must hold an error.
 */
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class DisplayLogsItemComparer : IComparer<DisplayLogsItem>
    {
        public int Compare(DisplayLogsItem x, DisplayLogsItem y)
        {
            return x.ErrorLog.ErrorDt.CompareTo(y.ErrorLog.ErrorDt);
        }
    }
}
