namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAgendaDayMode : mode du planning
	/// </summary>
	public enum eAgendaDayMode
	{
		/// <summary>
		/// ayant un début et une fin de journée
		/// </summary>
		WorkDay = 0,

		/// <summary>
		/// Tous les jours
		/// </summary>
		AllDay,
	}
}
