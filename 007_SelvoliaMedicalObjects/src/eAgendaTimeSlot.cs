using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Duree du  creneau horaire
	/// </summary>
	public enum eAgendaTimeSlot
	{
		/// <summary>
		/// 30 minutes
		/// </summary>
		[Description("30 minutes")]
		ThirtyMinutes = 2,

		/// <summary>
		/// 20 minutes
		/// </summary>
		[Description("20 minutes")]
		TwentyMinutes = 3,

		/// <summary>
		/// 15 minutes
		/// </summary>
		[Description("15 minutes")]
		FifteenMinutes = 4,
	}
}
