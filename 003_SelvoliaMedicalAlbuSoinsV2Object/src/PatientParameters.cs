	/*
	 * Pairs a patient id with its LastPull value, held as raw bytes.
	 */
	using System;

	namespace Selvolia.Medical.AlbuSoinsV2.Objects
	{
		public class PatientParameters
		{
			public Guid PatientId { get; set; }
			public byte[] LastPull { get; set; }
		}
	}
