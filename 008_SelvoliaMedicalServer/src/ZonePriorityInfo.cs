using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Zone priority level.
	/// </summary>
	public class ZonePriorityInfo
	{
		#region Properties

		/// <summary>
		/// The zone id.
		/// </summary>
		public Guid ZoneId { get; set; }

		/// <summary>
		/// The priority level.
		/// </summary>
		public short? PriorityLevel { get; set; }
		#endregion
	}
}
