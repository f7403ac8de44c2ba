using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Types available for agreement type in normed thirdpaying table
	/// </summary>
	public static class eAmcNormedTableAgreementType
	{
		public const string None        = "";
		public const string OffThirdPaying = "H";
		public const string ThirdPaying = "T";

		/// <summary>
		/// Return agreement type as string representation
		/// </summary>
		/// <param name="_value">A value of eAmcNormedTableAgreementType</param>
		/// <returns>Agreement type as string representation</returns>
		public static string ToText(string _value)
		{
			// Exact, case-sensitive match on the constants. Null or any other value, such as "t",
			// throws InvalidOperationException.
			switch (_value)
			{
				case eAmcNormedTableAgreementType.ThirdPaying :
					return "Tiers-payant";
				case eAmcNormedTableAgreementType.OffThirdPaying :
					return "Hors Tiers-Payant";
				case eAmcNormedTableAgreementType.None :
					return "ni Tiers-payant, ni Hors Tiers-Payant";
				default :
					throw new InvalidOperationException("La valeur " + _value + " ne fait pas partie de eAmcNormedTableAgreementType");
			}
		}
	}
}
