	/*
	 * Gives French display text for a wound bandage type, as a nullable or plain value.
	 */
	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public static class eWoundBandageHelper
		{
			public static string ToText(this eWoundBandage? bandage)
			{
				// Null and Unknown both give null, so callers see no text either way.
				if (!bandage.HasValue)
					return null;
				switch (bandage.Value)
				{
					case eWoundBandage.Unknown:
						return null;
					case eWoundBandage.Hydrogel:
						return "Hydrogel";
					case eWoundBandage.IrrigoAbsorbant:
						return "Irrigo-absorbant";
					case eWoundBandage.Alginate:
						return "Alginate";
					case eWoundBandage.Hydrofibre:
						return "Hydrofibre";
					case eWoundBandage.Hydrocolloide:
						return "Hydrocolloïde";
					case eWoundBandage.Hydrocellulaire:
						return "Hydrocellulaire";
					case eWoundBandage.Charbon:
						return "Pansement au charbon";
					case eWoundBandage.Argent:
						return "Pansement à l'argent";
					case eWoundBandage.InterfacesTuilesNeutres:
						return "Interface aux tulles neutre";
					default:
						// A value with no case here, such as a cast integer, throws instead of
						// returning null.
						throw new InvalidEnumException<eWoundBandage>(bandage.Value);
				}
			}

			/// <summary>
			/// Same text for a plain value (a nullable <c>this</c> parameter does not bind to one).
			/// </summary>
			public static string ToText(this eWoundBandage bandage)
			{
				return ToText((eWoundBandage?)bandage);
			}
		}
	}
