	/*
	 * Maps the CabinetPatient table: a row linking one PatientId to one CabinetId, with a date, a
	 * state, a sync state and a deletion flag. Unlike the Entity-based classes, IsDeleted here is
	 * a plain settable property.
	 */
	using System;
	using SQLite;
	using Selvolia.Medical.Server;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		[Table("CabinetPatient")]
		public class CabinetPatient : IEntitySyncV2
		{
			[PrimaryKey]
			public Guid CabinetPatientId { get; set; }

			[Ignore]
			public Guid Id { get { return CabinetPatientId; } set { CabinetPatientId = value; } }


			public eSyncState SyncState { get; set; }

			public bool IsDeleted { get; set; }

			public DateTime CabinetPatientDt { get; set; }

			public Guid PatientId { get; set; }


			public Guid CabinetId { get; set; }

			public eCabinetPatientState State { get; set; }
		}
	}
