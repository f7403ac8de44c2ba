	/*
	 * Sync request parameters: a LastPull value, per-patient PatientParameters, cabinet ids and an
	 * author id.
	 */
	using System;
	using System.Collections.Generic;
	using Selvolia.Medical.Server;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public class SyncParameters : SyncParametersBase<eSynchronizerType>
		{

			public byte[] LastPull { get; set; }
			public List<PatientParameters> PatientParameters { get; set; }
			public Guid[] CabinetIds { get; set; }

			public Guid AuteurId { get; set; }
		}
	}
