using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Locality zone info.
	/// </summary>
	public class LocalityZoneInfo
	{
		#region Properties

		/// <summary>
		/// The locality id.
		/// </summary>
		public Guid LocalityId { get; set; }

		/// <summary>
		/// The zone id.
		/// </summary>
		public Guid ZoneId { get; set; }
		#endregion
	}
}
