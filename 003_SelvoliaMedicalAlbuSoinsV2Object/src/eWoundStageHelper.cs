	/*
	 * Gives French text for wound stages. ToTexts lists the text of every stage whose bits are all
	 * set in a combined value.
	 */
	using System;
	using System.Linq;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eWoundStageHelper
		{
			public static string ToText(this eWoundStage stage)
			{
				switch (stage)
				{
					case eWoundStage.Unknown:
						return null;
					case eWoundStage.Rougeur:
						return "Rougeur";
					case eWoundStage.Desepidermisation:
						return "Désépidermisation";
					case eWoundStage.Necrose:
						return "Nécrose";
					case eWoundStage.Fibrine:
						return "Fibrine";
					case eWoundStage.Bourgeonnement:
						return "Bourgeonnement";
					case eWoundStage.Epidermisation:
						return "Epidermisation";
					default:
						throw new InvalidEnumException<eWoundStage>(stage);
				}
			}

			/// <summary>
			/// Null input gives null, not an empty array, and Unknown is always excluded. For
			/// example, Rougeur|Necrose passes the (s &amp; stage) == s test for both and returns
			/// them in enum order.
			/// </summary>
			public static string[] ToTexts(eWoundStage? stage)
			{
				if (!stage.HasValue)
					return null;

				return Enum.GetValues(typeof (eWoundStage))
					.Cast<eWoundStage>()
					.Where(s => s != eWoundStage.Unknown)
					.Where(s => (s&stage.Value) == s) //bitflag pour conserver uniquement les valeurs couvertes par stage 
					.Select(s => ToText(s))
					.ToArray();
			}

		}
	}
