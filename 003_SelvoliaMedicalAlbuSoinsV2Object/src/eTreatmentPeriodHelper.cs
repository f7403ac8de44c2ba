	/*
	 * Renders eTreatmentPeriod flags as French text. ToText names a single period, and ToFullText
	 * joins every set period.
	 */
	using System;
	using System.Collections.Generic;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eTreatmentPeriodHelper
		{

			public static String ToFullText(this eTreatmentPeriod periods)
			{
				List<String> resultTexts = new List<string>();

				// Enum.GetValues yields values in ascending order, so the texts follow enum order.
				// Unknown is skipped explicitly.
				foreach (var enumVal in Enum.GetValues(typeof(eTreatmentPeriod)))
				{
					if (periods.HasFlag((eTreatmentPeriod)enumVal) && (int)enumVal != (int)eTreatmentPeriod.Unknown)
					{
						resultTexts.Add(ToText((eTreatmentPeriod)enumVal));
					}
				}
				if (resultTexts.Count == 0)
					return "";
				if (resultTexts.Count == 1)
					return resultTexts[0];
				// Two periods give, for example, "Matin et soir", with the second one lower-cased.
				if (resultTexts.Count == 2)
					return resultTexts[0] + " et " + resultTexts[1].ToLower();
				// Three or more periods use only the first three, without lower-casing, for
				// example "Matin, Midi et Soir".
				return resultTexts[0] + ", " + resultTexts[1] + " et " + resultTexts[2];

			}

			public static string ToText(eTreatmentPeriod stage)
			{
				switch (stage)
				{
					case eTreatmentPeriod.Unknown:
						return "Inconnu";
					case eTreatmentPeriod.Morning:
						return "Matin";
					case eTreatmentPeriod.Noon:
						return "Midi";
					case eTreatmentPeriod.Evening:
						return "Soir";
					default:
						break;
				}
				return null;
			}
		}
	}
