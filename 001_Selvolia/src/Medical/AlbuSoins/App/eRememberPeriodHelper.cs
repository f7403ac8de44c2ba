/*
 * Helpers for the remember-password period: a short label for each period, and a test of whether a
 * password saved at a given time has outlived its period.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
	public static class eRememberPeriodHelper
	{
		/// <summary>
		/// Periods without a case here return null.
		/// </summary>
		public static string ToText(eRememberPeriod period)
		{
			switch (period)
			{
				case eRememberPeriod.Never:
					return "Non"; //never remember so we needs to sign in again
				case eRememberPeriod.OneHour:
					return "1h";
				case eRememberPeriod.FourHours:
					return "4h";
				case eRememberPeriod.TwelveHours:
					return "12h";
				case eRememberPeriod.Always:
					return "Toujours";
			}
			return null;
		}

		/// <summary>
		/// Never is always expired, and Always never expires. The hour periods add 1, 4 or 12 hours
		/// to savedDt. Saved at 08:00 with FourHours, the password is still valid at exactly 12:00
		/// because the test is strict, and expired one tick later.
		/// </summary>
		public static bool IsPasswordExpired(eRememberPeriod period, DateTime savedDt)
		{
			DateTime expireDt = savedDt;
			switch (period)
			{
				case eRememberPeriod.Never:
					return true;

				case eRememberPeriod.OneHour:
					expireDt = expireDt.AddHours(1);
					break;

				case eRememberPeriod.FourHours:
					expireDt = expireDt.AddHours(4);
					break;

				case eRememberPeriod.TwelveHours:
					expireDt = expireDt.AddHours(12);
					break;

				case eRememberPeriod.Always:
					return false;
			}

			// The comparison uses local DateTime.Now, so savedDt must be local time. An unlisted
			// period leaves expireDt at savedDt, so it counts as expired as soon as that moment
			// passes.
			return expireDt < DateTime.Now;
		}
	}
}
