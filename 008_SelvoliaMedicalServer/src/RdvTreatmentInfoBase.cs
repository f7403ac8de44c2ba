using System;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Rdv (or generated) treatment zone info.
	/// </summary>
	public abstract class RdvTreatmentInfoItem<TProperty>
	{
		#region Properties

		/// <summary>
		/// The source id.
		/// </summary>
		public Guid SourceId { get; set; }

		/// <summary>
		/// The rdv id.
		/// </summary>
		public Guid RdvId { get; set; }

		/// <summary>
		/// The property value to get or set.
		/// </summary>
		public abstract TProperty PropertyGetSet { get; set; }
		#endregion
	}

	/// <summary>
	/// Treatment zone value reached through the shared property accessor.
	/// </summary>
	public class RdvTreatmentZoneInfo : RdvTreatmentInfoItem<Guid?>
	{
		#region Properties

		/// <summary>
		/// The treatment zone id.
		/// </summary>
		public Guid? TreatmentZoneId { get; set; }

		/// <summary>
		/// <see cref="RdvTreatmentInfoItem{TProperty}.PropertyGetSet" />.
		/// </summary>
		public override Guid? PropertyGetSet
		{
			// Reading and writing the accessor always goes to TreatmentZoneId, so both names stay
			// in sync.
			get
			{
				return TreatmentZoneId;
			}
			set
			{
				TreatmentZoneId = value;
			}
		}
		#endregion
	}

	/// <summary>
	/// Care location value reached through the shared property accessor.
	/// </summary>
	public class RdvTreatmentCareLocationInfo : RdvTreatmentInfoItem<Objects.eCareLocationType>
	{
		#region Properties

		/// <summary>
		/// The care location type.
		/// </summary>
		public Objects.eCareLocationType CareLocation { get; set; }

		/// <summary>
		/// <see cref="RdvTreatmentInfoItem{TProperty}.PropertyGetSet" />.
		/// </summary>
		public override Objects.eCareLocationType PropertyGetSet
		{
			// Reading and writing the accessor always goes to CareLocation.
			get
			{
				return CareLocation;
			}
			set
			{
				CareLocation = value;
			}
		}
		#endregion
	}
}
