/*
 * Maps constante identifiers to eConstanteType values, lists the types offered by default, and
 * picks an icon resource name for each type. GetEnumValue checks the Guid against nine
 * GlobalConsts ids in turn and returns Autre when none match. GetIconPath then turns a type into a
 * base name and can add the Blue suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class ConstanteHelper
	{
		/// <summary>
		/// Suffix that GetIconPath adds when blueVersion is true; for example, Pouls gives
		/// "ic_const_pouls_blue".
		/// </summary>
		public const string Blue = "_blue";

		public static eConstanteType GetEnumValue(Guid _guid)
		{
			// Guid.Empty throws ArgumentNullException instead of becoming Autre, so callers must
			// pass a set identifier.
			if (_guid.Equals(Guid.Empty))
			{
				throw new ArgumentNullException("_guid");
			}
			if (_guid.Equals(GlobalConsts.AvkId))
				return eConstanteType.Avk;
			if (_guid.Equals(GlobalConsts.FrequenceRespiratoireId))
				return eConstanteType.Frequencerespiratoire;
			if (_guid.Equals(GlobalConsts.TensionArterielleId))
				return eConstanteType.Tensionarterielle;
			if (_guid.Equals(GlobalConsts.GlycemieId))
				return eConstanteType.Glycemie;
			if (_guid.Equals(GlobalConsts.Saturation02Id))
				return eConstanteType.Saturation02;
			if (_guid.Equals(GlobalConsts.DouleursId))
				return eConstanteType.Douleurs;
			if (_guid.Equals(GlobalConsts.TemperatureId))
				return eConstanteType.Temperature;
			if (_guid.Equals(GlobalConsts.DiureseId))
				return eConstanteType.Diurese;
			if (_guid.Equals(GlobalConsts.PoulsId))
				return eConstanteType.Pouls;
			// A non-empty Guid that matches none of the nine ids above falls back to Autre.
			return eConstanteType.Autre;
		}

		public static IEnumerable<eConstanteType> GetDefaultConstanteTypes()
		{
			// Enum.GetValues returns every declared member, and Empty and Autre are then taken
			// out, so only the named types remain. A new list is built on each call.
			var list = Enum.GetValues(typeof(eConstanteType)).Cast<eConstanteType>().ToList();
			list.Remove(eConstanteType.Empty);
			list.Remove(eConstanteType.Autre);
			return list;
		}

		public static string GetIconPath(eConstanteType type, bool blueVersion = false)
		{
			string result = null;
			switch (type)
			{
				case eConstanteType.Avk:
					result = "ic_const_avk";
					break;
				case eConstanteType.Diurese:
					result = "ic_const_diurese";
					break;
				case eConstanteType.Douleurs:
					result = "ic_const_pain";
					break;
				case eConstanteType.Frequencerespiratoire:
					result = "ic_const_freq";
					break;
				case eConstanteType.Glycemie:
					result = "ic_const_glycemie";
					break;
				case eConstanteType.Pouls:
					result = "ic_const_pouls";
					break;
				case eConstanteType.Saturation02:
					result = "ic_const_o2";
					break;
				case eConstanteType.Temperature:
					result = "ic_const_temp";
					break;
				case eConstanteType.Tensionarterielle:
					result = "ic_const_tension";
					break;
				// Autre, Empty and any value without a case share the generic "ic_const_other"
				// name, which also gets the Blue suffix when requested.
				default:
					result = "ic_const_other";
					break;
			}

			return result + (blueVersion ? Blue : "");
		}
	}
}
