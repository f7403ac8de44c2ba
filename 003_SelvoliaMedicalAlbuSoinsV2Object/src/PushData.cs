/*
 * Push payload that extends PushDataBase with four entity lists. The constructor creates each list
 * empty, so callers can add to it without null checks.
 */
using Selvolia.Medical.Server;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class PushData : PushDataBase
	{
		public List<Sequence> Sequences { get; set; }
		public List<SequenceAssociation> SequenceAssociations { get; set; }
		public List<CabinetPatient> CabinetPatients { get; set; }
		public List<Patient> Patients { get; set; }

		public PushData()
			: base()
		{
			Sequences = new List<Sequence>();
			SequenceAssociations = new List<SequenceAssociation>();
			CabinetPatients = new List<CabinetPatient>();
			Patients = new List<Patient>();
		}
	}
}
