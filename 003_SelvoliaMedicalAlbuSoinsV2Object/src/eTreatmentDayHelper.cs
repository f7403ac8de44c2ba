	using System;
	using System.Collections.Generic;
	using System.Linq;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eTreatmentDayHelper
		{
			/// <summary>
			/// Each value once, in ascending order (Unknown, Monday … Sunday). Enum.GetValues lists a value once
			/// per name, so the French aliases (Lundi = Monday …) and None would otherwise count twice.
			/// </summary>
			private static readonly eTreatmentDay[] DistinctValues =
				Enum.GetValues(typeof(eTreatmentDay)).Cast<eTreatmentDay>().Distinct().ToArray();

			extension(eTreatmentDay)
			{
				/// <summary>
				/// The flag of today's weekday (Monday gives Monday …), read as eTreatmentDay.Today.
				/// </summary>
				public static eTreatmentDay Today => (eTreatmentDay)(1 << (((int)DateTime.Today.DayOfWeek + 6) % 7));
			}

			/// <summary>
			/// True when at least one day flag is set, e.g. (days &amp; eTreatmentDay.Today).IsSet().
			/// </summary>
			public static Boolean IsSet(this eTreatmentDay days)
			{
				return days != eTreatmentDay.Unknown;
			}

			/// <summary>
			/// True when the flags include today's weekday. Requires the enum to declare Unknown
			/// followed by Monday through Sunday.
			/// </summary>
			public static Boolean IsToday(eTreatmentDay days)
			{

				List<Boolean> results = new List<bool>();

				//avec le [0] on ignore eTreatmentDay.Unknown
				foreach (var enumValue in DistinctValues)
				{
					// Builds one entry per distinct enum value in ascending order, and the index taken
					// below relies on that order. The Unknown entry is always false, even though
					// HasFlag of zero is always true.
					results.Add(days.HasFlag(enumValue) && (int)enumValue != (int)eTreatmentDay.Unknown);
				}

				// Maps DayOfWeek (Sunday = 0) to a Monday-first index offset by one, because index
				// 0 holds the Unknown entry. For example, Sunday gives (0 + 6) % 7 + 1 = 7 and
				// Monday gives (1 + 6) % 7 + 1 = 1.
				int chosenDayIndex = ((int)(DateTime.Today.DayOfWeek + 6) % 7) + 1;

				return results[chosenDayIndex];
			}


			/// <summary>
			/// Joins the selected days into French text. None gives "", one gives its name, two are
			/// joined with " et ", all seven give "Tous les jours", and otherwise a comma list of
			/// two-letter prefixes is returned when shortDays is set.
			/// </summary>
			public static String ToFullText(this eTreatmentDay days, Boolean shortDays = true)
			{
				List<String> resultTexts = new List<string>();

				foreach (var enumVal in DistinctValues)
				{
					if (days.HasFlag(enumVal) && (int)enumVal != (int)eTreatmentDay.Unknown)
					{
						resultTexts.Add(ToText(enumVal));
					}
				}
				if (resultTexts.Count == 0)
					return "";
				if (resultTexts.Count == 1)
					return resultTexts[0];
				if (resultTexts.Count == 2)
					return resultTexts[0] + " et " + resultTexts[1].ToLower();
				if (resultTexts.Count == 7)
					return "Tous les jours";
				return String.Join(", ", resultTexts.Select(s => shortDays ? s.Substring(0, 2) : s));


			}

			/// <summary>
			/// Expects a single flag. A combination of days falls through to the default and
			/// returns null.
			/// </summary>
			public static String ToText(eTreatmentDay days)
			{
				switch (days)
				{
					case eTreatmentDay.Unknown:
						return "Inconnu";
					case eTreatmentDay.Monday:
						return "Lundi";
					case eTreatmentDay.Tuesday:
						return "Mardi";
					case eTreatmentDay.Wednesday:
						return "Mercredi";
					case eTreatmentDay.Thursday:
						return "Jeudi";
					case eTreatmentDay.Friday:
						return "Vendredi";
					case eTreatmentDay.Saturday:
						return "Samedi";
					case eTreatmentDay.Sunday:
						return "Dimanche";
					default:
						break;
				}
				return null;
			}

			/// <summary>
			/// Counts the set day flags, leaving out Unknown, so Monday | Friday gives 2.
			/// </summary>
			public static int GetDayCount(eTreatmentDay days)
			{
				int result = 0;
				foreach (var enumValue in DistinctValues)
					if (days.HasFlag(enumValue) && (int)enumValue != (int)eTreatmentDay.Unknown)
					{
						result++;
					}
				return result;
			}

		}
	}
