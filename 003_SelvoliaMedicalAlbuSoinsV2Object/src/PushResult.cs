/*
 * Push outcome split into one PushSpecificResult per entity kind, each created empty by the
 * constructor.
 */
using Selvolia.Medical.Server;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
	public class PushResult : PushResultBase<PushSpecificResult, PushError, ePushErrorType>
	{
		public PushSpecificResult Sequence { get; set; }
		public PushSpecificResult SequenceAssociation { get; set; }
		public PushSpecificResult CabinetPatient { get; set; }
		public PushSpecificResult Patient { get; set; }

		public PushResult()
		{
			Sequence = new PushSpecificResult();
			SequenceAssociation = new PushSpecificResult();
			CabinetPatient = new PushSpecificResult();
			Patient = new PushSpecificResult();
		}

		protected override PushSpecificResult[] Results
		{
			get
			{
				// Built once on first access and cached in the base's results field, in the order
				// Sequence, SequenceAssociation, CabinetPatient, Patient. The array keeps the
				// instances present at that moment, so replacing a property later is not
				// reflected.
				if(results == null)
				{
					results = new PushSpecificResult[]
					{
						Sequence, SequenceAssociation, CabinetPatient, Patient
					};
				}
				return results;
			}
		}


	}
}
