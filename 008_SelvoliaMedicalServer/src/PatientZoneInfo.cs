using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Patient zone info with its matching locality zone.
	/// </summary>
	public class PatientZoneInfo
	{
		#region Properties

		/// <summary>
		/// The patient id.
		/// </summary>
		public Guid PatientId { get; set; }

		/// <summary>
		/// The personnal zone id.
		/// </summary>
		public Guid? PatientZoneId { get; set; }

		/// <summary>
		/// The locality id.
		/// </summary>
		/// <remarks>Must be retrieved from related country by backend.</remarks>
		public Guid? LocalityId { get; set; }

		/// <summary>
		/// The locality zone id.
		/// </summary>
		public Guid? LocalityZoneId { get; set; }
		#endregion
	}
}
