/*
 * Pull result of a sync, holding one result per synchronised entity kind and a server timestamp as
 * bytes. The constructor fills each slot with an empty EntityResult, and GetFromTarget maps an
 * eSynchronizerType to its slot.
 */
using Selvolia.Medical.Server;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class SyncResultV2 : SyncResultBase<eSynchronizerType, Result>
	{
		public Result<Sequence> Sequence { get; set; }
		public Result<SequenceAssociation> SequenceAssociation { get; set; }
		public Result<CabinetPatient> CabinetPatient { get; set; }
		public Result<Patient> Patient { get; set; }

		public byte[] ServerTimestampData { get; set; }

		public SyncResultV2()
		{
			Sequence = new EntityResult<Sequence>();
			SequenceAssociation = new EntityResult<SequenceAssociation>();
			CabinetPatient = new EntityResult<CabinetPatient>();
			Patient = new EntityResult<Patient>();
		}

		public override Result GetFromTarget(eSynchronizerType _target)
		{
			switch (_target)
			{
				case eSynchronizerType.Sequence:
					return Sequence;
				case eSynchronizerType.SequenceAssociation:
					return SequenceAssociation;
				case eSynchronizerType.CabinetPatient:
					return CabinetPatient;
				case eSynchronizerType.Patient:
					return Patient;
				// Any target without a case here throws InvalidEnumException, so a new
				// synchronizer type needs both a property and a case.
				default: throw new InvalidEnumException<eSynchronizerType>(_target);
			}
		}
	}
}
