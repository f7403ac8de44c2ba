namespace Selvolia.Medical.Objects
{
    public static class eAllowanceCode
    {
        public const string BSA = "BSA";
        public const string BSB = "BSB";
        public const string BSC = "BSC";
        public const string AMX = "AMX";
        public const string IFA = "IFA";
        public const string IFI = "IFI";
        public const string MIE = "MIE";
        public const string TLS = "TLS";
        public const string TLL = "TLL";
        public const string TLD = "TLD";

        /// <summary>
        /// Permet de savoir si un code est un code AMX
        /// </summary>
        /// <param name="_allowanceCode">Le code</param>
		public static bool IsAmxCode(string _allowanceCode)
		{
			// Exact, case-sensitive comparison: "amx" and null return false.
			return _allowanceCode == AMX;
		}

        /// <summary>
        /// Permet de savoir si un code son des codes BSX
        /// </summary>
        /// <param name="_allowanceCode">Le code</param>
        public static bool IsBSXCode(string _allowanceCode)
        {
            return _allowanceCode == BSA || _allowanceCode == BSB || _allowanceCode == BSC;
        }

		/// <summary>
		/// Permet de savoir si un code est IFI
		/// </summary>
		/// <param name="_allowanceCode">Le code</param>
		public static bool IsIfiCode(string _allowanceCode)
		{
			return _allowanceCode == IFI;
		}

        /// <summary>
        /// Permet de savoir si le code hérite des régles de base d'autorisation des codes BSX et AMX
        /// </summary>
        /// <param name="_allowanceCode"></param>
        /// <returns></returns>
        private static bool IsFixedIncreaseForbidden(string _allowanceCode)
        {
			// Shared by the night and public holiday rules, so BSA, BSB, BSC and AMX are denied
			// both increases together.
			return IsBSXCode(_allowanceCode) || _allowanceCode == AMX;
        }

        #region Implementation of eAllowanceCodeIncreaseRule

        public static bool IsNightIncreaseForbidden(string _allowanceCode)
        {
            return IsFixedIncreaseForbidden(_allowanceCode);
        }

        public static bool IsPublicHolidayIncreaseForbidden(string _allowanceCode)
        {
            return IsFixedIncreaseForbidden(_allowanceCode);
        }
        #endregion


		/// <summary>
		/// Same set of codes as IsFixedIncreaseForbidden, but kept separate, so changing one rule
		/// does not change the other.
		/// </summary>
		public static bool IsTravelAllowanceForbidden(string _allowanceCode)
		{
			return IsBSXCode(_allowanceCode) || _allowanceCode == AMX;
		}
    }
}
