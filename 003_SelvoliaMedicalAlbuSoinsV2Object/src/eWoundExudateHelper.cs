	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public class eWoundExudateHelper
		{
			/// <summary>
			/// Null and Unknown both give null, and an undefined value throws.
			/// </summary>
			public static string ToText(eWoundExudate? exudate)
			{
				if (!exudate.HasValue)
					return null;
				switch (exudate.Value)
				{
					case eWoundExudate.Unknown:
						return null;
					case eWoundExudate.Aucun:
						return "Aucun";
					case eWoundExudate.Faible:
						return "Faible";
					case eWoundExudate.Moyen:
						return "Moyen";
					case eWoundExudate.Important:
						return "Important";
					default:
						throw new InvalidEnumException<eWoundExudate>(exudate.Value);
				}
			}
		}
	}
