	/*
	 * Maps a wound location to French body-part text. Some locations name the front or back view
	 * of the same area, chosen by front.
	 */
	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eWoundLocationHelper
		{
			/// <summary>
			/// front matters only for the five paired cases. For example, PoitrineDos gives
			/// "Poitrine" when true and "Dos" when false.
			/// </summary>
			public static string ToText(this eWoundLocation location, bool front)
			{
				switch (location)
				{
					// Unknown gives "Inconnu" here, unlike the bandage and stage helpers, which
					// return null. WoundHelper checks for Unknown before calling.
					case eWoundLocation.Unknown:
						return "Inconnu";
					case eWoundLocation.Tete:
						return "Tête";
					case eWoundLocation.EpauleG:
						return "Épaule gauche";
					case eWoundLocation.EpauleD:
						return "Épaule droite";
					case eWoundLocation.PoitrineDos:
						return front ? "Poitrine" : "Dos";
					case eWoundLocation.AbdomenLombaires:
						return front ? "Abdomen" : "Lombaires";
					case eWoundLocation.BrasG:
						return "Bras gauche";
					case eWoundLocation.BrasD:
						return "Bras droit";
					case eWoundLocation.AvantBrasG:
						return "Avant-bras gauche";
					case eWoundLocation.AvantBrasD:
						return "Avant-bras droit";
					case eWoundLocation.MainG:
						return "Main gauche";
					case eWoundLocation.MainD:
						return "Main droite";
					case eWoundLocation.HancheFessier:
						return front ? "Hanche" : "Fessier";
					case eWoundLocation.CuisseG:
						return "Cuisse gauche";
					case eWoundLocation.CuisseD:
						return "Cuisse droite";
					case eWoundLocation.JambeG:
						return "Jambe gauche";
					case eWoundLocation.JambeD:
						return "Jambe droite";
					case eWoundLocation.PiedTalonG:
						return front ? "Pied gauche" : "Talon gauche";
					case eWoundLocation.PiedTalonD:
						return front ? "Pied droit" : "Talon droit";
					default:
						// Values without a case fall through to return null rather than throwing.
						break;
				}
				return null;
			}
		}
	}
