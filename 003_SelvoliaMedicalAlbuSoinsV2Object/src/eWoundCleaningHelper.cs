	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public class eWoundCleaningHelper
		{
			/// <summary>
			/// Null and Unknown both give null, and an undefined value throws.
			/// </summary>
			public static string ToText(eWoundCleaning? cleaning)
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
		}
	}
