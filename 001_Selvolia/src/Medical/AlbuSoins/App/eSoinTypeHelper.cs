/*
 * Extension methods on Guid and eSoinType. A soin id is checked against six GlobalConsts ids to
 * find its eSoinType, and each type maps to an icon resource name.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
	public static class eSoinTypeHelper
	{
		/// <summary>
		/// Called as someGuid.GetEnumValue(), this extension returns an eSoinType.
		/// ConstanteHelper.GetEnumValue is a plain static method, so the two do not clash.
		/// </summary>
		public static eSoinType GetEnumValue(this Guid _guid)
		{
			if (_guid.Equals(Guid.Empty))
			{
				// Guid.Empty throws, while any other unknown id becomes Custom.
				throw new ArgumentNullException("_guid");
			}

			if (_guid.Equals(GlobalConsts.BainPiedId))
				return eSoinType.BainPied;
			if (_guid.Equals(GlobalConsts.ChangeId))
				return eSoinType.Change;
			if (_guid.Equals(GlobalConsts.PreventionEscarreId))
				return eSoinType.PreventionEscarre;
			if (_guid.Equals(GlobalConsts.ShampoingId))
				return eSoinType.Shampoing;
			if (_guid.Equals(GlobalConsts.SuiviPlaiesId))
				return eSoinType.SuiviPlaies;
			if (_guid.Equals(GlobalConsts.ToiletteId))
				return eSoinType.Toilette;

			return eSoinType.Custom;
		}

		public static string GetIconPath(this eSoinType type)
		{
			switch (type)
			{
				case eSoinType.BainPied:
					return "ic_care_foot";
				case eSoinType.Change:
					return "ic_care_change";
				case eSoinType.PreventionEscarre:
					return "ic_care_escarre";
				case eSoinType.Shampoing:
					return "ic_care_shampoing";
				case eSoinType.SuiviPlaies:
					return "ic_care_plaie";
				case eSoinType.Toilette:
					return "ic_care_wash";
				default:
					// Custom and any value without a case use the generic "ic_soin" icon.
					return "ic_soin";
			}
		}
	}
}
