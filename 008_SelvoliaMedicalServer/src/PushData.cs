/*
 * One cabinet's batch of pushed changes, with one list per entity kind. PushResult has a
 * PushSpecificResult of the same name for each list. Most lists hold domain objects directly;
 * documents, media, errors and prescriptions use dedicated input types. CabinetId identifies the
 * batch's cabinet.
 */
using Selvolia.Medical.Objects;
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
    public class PushData : PushDataBase
    {
        /// <summary>
        /// Every list starts empty, so a batch that sends only some kinds can still be iterated
        /// without null checks. A caller or deserializer that assigns null to a list undoes this.
        /// </summary>
        public PushData()
        {
            Locality = new List<Locality>();
            Patient = new List<Patient>();
            Ged = new List<GedMobileInput>();
            AmcSupport = new List<AmcSupport>();
            Error = new List<ErrorMobileInput>();
            Amc = new List<Amc>();
            AmcConvention = new List<AmcConvention>();
            AmcGrouping = new List<AmcGrouping>();
            AmcCorrespondence = new List<AmcCorrespondence>();
            AmoSupport = new List<AmoSupport>();
            Amo = new List<Amo>();
            Prescriber = new List<Prescriber>();
            Prescription = new List<PrescriptionSavingInfoMobile>();
            Treatment = new List<Treatment>();
            TreatmentCare = new List<TreatmentCare>();
            Ngap = new List<Ngap>();
            Hp = new List<Hp>();
            HpExecute = new List<HpExecute>();
            TreatmentInterval = new List<TreatmentInterval>();
            Media = new List<MediaInput>();
			Rdv = new List<Rdv>();
			RdvTreatmentCare = new List<RdvTreatmentCare>();
			Planning = new List<Planning>();
			Parameter = new List<Parameter>();
			Zone = new List<Zone>();
			Absence = new List<Absence>();
			RdvAssociation = new List<RdvAssociation>();
        }

        /// <summary>
        /// GedMobileInput and MediaInput each carry their own CabinetId as well.
        /// </summary>
        public Guid CabinetId { get; set; }
        public List<Locality> Locality { get; set; }
        public List<Patient> Patient { get; set; }
        /// <summary>
        /// GedMobileInput does not require an existing document, so pushed documents may be new.
        /// </summary>
        public List<GedMobileInput> Ged { get; set; }        
        public List<AmcSupport> AmcSupport { get; set; }
        public List<ErrorMobileInput> Error { get; set; }
        public List<Amc> Amc { get; set; }
        public List<AmcConvention> AmcConvention { get; set; }
        public List<AmcGrouping> AmcGrouping { get; set; }
        public List<AmcCorrespondence> AmcCorrespondence { get; set; }
        public List<AmoSupport> AmoSupport { get; set; }
        public List<Amo> Amo { get; set; }
        public List<Prescriber> Prescriber { get; set; }
        /// <summary>
        /// Uses PrescriptionSavingInfoMobile, not a plain domain type, unlike most lists.
        /// </summary>
        public List<PrescriptionSavingInfoMobile> Prescription { get; set; }
        public List<Treatment> Treatment { get; set; }
        public List<TreatmentCare> TreatmentCare { get; set; }
        public List<Ngap> Ngap { get; set; }
        public List<Hp> Hp { get; set; }
        public List<HpExecute> HpExecute { get; set; }
        public List<TreatmentInterval> TreatmentInterval { get; set; }
        public List<MediaInput> Media { get; set; }        
        public List<Rdv> Rdv { get; set; }
        public List<RdvTreatmentCare> RdvTreatmentCare { get; set; }
        public List<Planning> Planning { get; set; }
        public List<Parameter> Parameter { get; set; }
        public List<Zone> Zone { get; set; }
        public List<Absence> Absence { get; set; }
        public List<RdvAssociation> RdvAssociation { get; set; }
    }

}
