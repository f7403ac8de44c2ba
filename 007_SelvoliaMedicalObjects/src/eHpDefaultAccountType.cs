namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eHpDefaultAccountType
	/// </summary>
	public enum eHpDefaultAccountType : byte
	{
		/// <summary>
		/// Non défini
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Compte Honoraire perçus en espèces
		/// </summary>
		PerceivedFees,

		/// <summary>
		/// banque
		/// </summary>
		Bank,

		/// <summary>
		/// Espèces
		/// </summary>
		Cash,

		/// <summary>
		/// Chèque
		/// </summary>
		Check,
	}
}
