namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eCareIntervalType
	/// </summary>
	public enum eCareIntervalType : short
	{
		/// <summary>
		/// Pas de détail
		/// </summary>
		None = 0,

		/// <summary>
		/// Tous les jours
		/// </summary>
		AllDays = 1,

		/// <summary>
		/// Tous les xx jours
		/// </summary>
		IntervalInDays = 2,

		/// <summary>
		/// jours dans la semaine
		/// </summary>
		WeekDays = 3,

		/// <summary>
		/// dates du calendrier
		/// </summary>
		CalendarDates = 4,
	}
}
