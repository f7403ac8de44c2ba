using Selvolia.Medical.Objects;
using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Care location info.
	/// </summary>
	public class RdvCareLocationInfo<TRdv>
		where TRdv : IPlanningMatchableRdv
	{
		#region Properties

		/// <summary>
		/// The rdv object.
		/// </summary>
		public TRdv Rdv { get; set; }

		/// <summary>
		/// The rdv id.
		/// </summary>
		public Guid RdvId { get; set; }

		/// <summary>
		/// The care location type.
		/// </summary>
		public eRdvCareLocationType CareLocation { get; set; }
		#endregion
	}
}
