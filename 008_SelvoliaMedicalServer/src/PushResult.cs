/*
 * Outcome of a push. It holds one PushSpecificResult for each entity kind, named like the PushData
 * lists, and each holds errors and saved identifiers. Results exposes these 27 objects as an array
 * so the base class can report HasError and list PushErrors. PushError adds a cabinet Guid and,
 * for concurrency errors, the server-side date.
 */
using System;

namespace Selvolia.Medical.Server
{
	public class PushResult: PushResultBase<PushSpecificResult, PushError, ePushErrorType>
	{		
		/// <summary>
		/// Every kind gets its own empty result, so HasError is false until an error is added.
		/// </summary>
		public PushResult()
		{
			Patient = new PushSpecificResult();
			Locality = new PushSpecificResult();
			Ged = new PushSpecificResult();
			Error = new PushSpecificResult();
			AmcSupport = new PushSpecificResult();
			Amc = new PushSpecificResult();
			AmcConvention = new PushSpecificResult();
			AmcGrouping = new PushSpecificResult();
			AmcCorrespondence = new PushSpecificResult();
			AmoSupport = new PushSpecificResult();
			Amo = new PushSpecificResult();
			Prescriber = new PushSpecificResult();
			Prescription = new PushSpecificResult();
			Treatment = new PushSpecificResult();
			TreatmentCare = new PushSpecificResult();
			Ngap = new PushSpecificResult();
			Hp = new PushSpecificResult();
			HpExecute = new PushSpecificResult();
			TreatmentInterval = new PushSpecificResult();
			Media = new PushSpecificResult();
			Rdv = new PushSpecificResult();
			RdvTreatmentCare = new PushSpecificResult();
			Planning = new PushSpecificResult();
			Parameter = new PushSpecificResult();
			Zone = new PushSpecificResult();
			Absence = new PushSpecificResult();
			RdvAssociation = new PushSpecificResult();
		}
		
		public PushSpecificResult Patient { get; set; }
		public PushSpecificResult Locality { get; set; }
        public PushSpecificResult Ged { get; set; }
        public PushSpecificResult Error { get; set; }
        public PushSpecificResult AmcSupport { get; set; }
        public PushSpecificResult Amc { get; set; }
        public PushSpecificResult AmcConvention { get; set; }
        public PushSpecificResult AmcGrouping { get; set; }
        public PushSpecificResult AmcCorrespondence { get; set; }
        public PushSpecificResult AmoSupport { get; set; }
        public PushSpecificResult Amo { get; set; }
        public PushSpecificResult Prescriber { get; set; }
        public PushSpecificResult Prescription { get; set; }
        public PushSpecificResult Treatment { get; set; }
        public PushSpecificResult TreatmentCare { get; set; }
        public PushSpecificResult Ngap { get; set; }
        public PushSpecificResult Hp { get; set; }
        public PushSpecificResult HpExecute { get; set; }
        public PushSpecificResult TreatmentInterval { get; set; }
        public PushSpecificResult Media { get; set; }		
		public PushSpecificResult Rdv { get; set; }
		public PushSpecificResult RdvTreatmentCare { get; set; }
		public PushSpecificResult Planning { get; set; }
		public PushSpecificResult Parameter { get; set; }
		public PushSpecificResult Zone { get; set; }
		public PushSpecificResult Absence { get; set; }
		public PushSpecificResult RdvAssociation { get; set; }

		/// <summary>
		/// The array is built once, on first read, from the objects held at that moment. A property
		/// replaced afterwards is missed by HasError and PushErrors, so assign replacements before
		/// first use. Errors come out in this order, Patient first.
		/// </summary>
		protected override PushSpecificResult[] Results
		{
			get
			{
				if (results is null)
				{
					results = new[] { Patient, Locality, Ged, Error, AmcSupport, Amc, AmcConvention, AmcGrouping, AmcCorrespondence, AmoSupport, Amo, Prescriber,
						Prescription, Treatment, TreatmentCare, Ngap, Hp, HpExecute, TreatmentInterval, Media, Rdv, RdvTreatmentCare, Planning, Parameter, Zone,
						Absence, RdvAssociation };
				}
				return results;
			}
		}
	}
	
	public class PushSpecificResult : PushSpecificResultBase<PushError, ePushErrorType>
	{
		/// <summary>
		/// The base constructor's SavedIds assignment goes to this override, so both lists start
		/// empty.
		/// </summary>
		public PushSpecificResult()
		{
			SavedFullIds = new System.Collections.Generic.List<Objects.AppFullIdentifier>();
		}
		
		[System.Obsolete]
		public override System.Collections.Generic.List<Guid> SavedIds { get; set; }

		public System.Collections.Generic.List<Objects.AppFullIdentifier> SavedFullIds { get; set; }
	}

	public class PushError: PushErrorBase<ePushErrorType>
	{		
        /// <summary>
        /// Leaves every field at its default, with ConcurrencyInfo null.
        /// </summary>
        public PushError() { }

        /// <summary>
        /// Type stays at the enum's default value until one of the setters below is called.
        /// </summary>
        public PushError(Guid _entityId, Guid _cabinetId, string _message)
        {
			EntityId = _entityId;
            Message = _message;
			CabinetId = _cabinetId;
        }

        public Guid CabinetId { get; set; }

		public DateTime? ConcurrencyInfo { get; set; }
		
        /// <summary>
        /// Marks a concurrency conflict and records the date taken from the server's copy.
        /// </summary>
        public void SetAsConcurrencyError(DateTime _dateFromServerConcurrencyObject)
        {
            Type = ePushErrorType.Concurrency;
            ConcurrencyInfo = _dateFromServerConcurrencyObject;
        }

        /// <summary>
        /// Changes only Type; any earlier ConcurrencyInfo is kept.
        /// </summary>
        public void SetAsPrescriptionDocumentTooLarge()
        {
            Type = ePushErrorType.DocumentTooLarge;
        }
	}
}
