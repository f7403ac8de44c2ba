	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eWoundExudateHelper
		{
			/// <summary>
			/// Null and Unknown both give null, and an undefined value throws.
			/// </summary>
			public static string ToText(this eWoundExudate? exudate)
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

			/// <summary>
			/// Same text for a plain value (a nullable <c>this</c> parameter does not bind to one).
			/// </summary>
			public static string ToText(this eWoundExudate exudate)
			{
				return ToText((eWoundExudate?)exudate);
			}
		}
	}
