	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eWoundCleaningHelper
		{
			/// <summary>
			/// Null and Unknown both give null, and an undefined value throws.
			/// </summary>
			public static string ToText(this eWoundCleaning? cleaning)
			{
				if (!cleaning.HasValue)
					return null;
				switch (cleaning.Value)
				{
					case eWoundCleaning.Unknown:
						return null;
					case eWoundCleaning.Aucun:
						return "Aucun";
					case eWoundCleaning.Eau:
						return "Eau";
					case eWoundCleaning.SerumPhysio:
						return "Sérum physiologique";
					case eWoundCleaning.Antiseptique:
						return "Antiseptique";
					default:
						throw new InvalidEnumException<eWoundCleaning>(cleaning.Value);
				}
			}

			/// <summary>
			/// Same text for a plain value (a nullable <c>this</c> parameter does not bind to one).
			/// </summary>
			public static string ToText(this eWoundCleaning cleaning)
			{
				return ToText((eWoundCleaning?)cleaning);
			}
		}
	}
