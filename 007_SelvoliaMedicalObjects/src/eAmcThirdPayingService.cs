namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAmcThirdPayingService
	/// </summary>
	public enum eAmcThirdPayingService : short
	{
		/// <summary>
		/// Aucun
		/// </summary>
		None = 0,

		/// <summary>
		/// Hors réseau tp
		/// </summary>
		OffThirdPaying,

		/// <summary>
		/// Dans le réseau tp
		/// </summary>
		ThirdPaying,

		/// <summary>
		/// Les deux
		/// </summary>
		BothThirdPaying,
	}
}
