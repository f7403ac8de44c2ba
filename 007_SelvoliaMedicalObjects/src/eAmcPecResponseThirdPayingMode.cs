namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAmcPecResponseThirdPayingMode
	/// </summary>
	public enum eAmcPecResponseThirdPayingMode : short
	{
		/// <summary>
		/// Aucun
		/// </summary>
		None = 0,

		/// <summary>
		/// Non
		/// </summary>
		NoThirdPaying,

		/// <summary>
		/// Oui
		/// </summary>
		ThirdPaying,

		/// <summary>
		/// Ambigu
		/// </summary>
		NotSpecified,
	}
}
