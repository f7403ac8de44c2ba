/*
 * A SQLite-mapped treatment for one patient, keyed by TraitementId with Id as an unmapped mirror.
 * EventType always reports Traitement. DaySlot and WeekDay hold its schedule, and
 * GetDosageQuantityFormeText builds display text from Dose, Quantite and Forme.
 */
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(Traitement))]
    public class Traitement : AuteurEntity<Traitement>, IWithNom, IWithEventType, IWithPatientId
    {
        [PrimaryKey]
        public Guid TraitementId { get; set; }

        [Ignore]
        public override Guid Id { get => this.TraitementId; set => this.TraitementId = value; }

        public eEvenementType EventType => eEvenementType.Traitement;
        public string Nom { get; set; }
        public string Dose { get; set; }
        public string Quantite { get; set; }
        public string Forme { get; set; }
        public string NoteLibre { get; set; }

        public eTreatmentPeriod DaySlot { get; set; }
        /// <summary>
        /// eTreatmentDay is a flags enum, so several days combine, e.g. Monday | Wednesday stores
        /// 5.
        /// </summary>
        public eTreatmentDay WeekDay { get; set; }

        public bool IsArchived { get; set; }

        public Guid PatientId { get; set; }

        /// <summary>
        /// Appends each non-empty part with a separator only when text precedes it: Dose "500 mg",
        /// Quantite "2", Forme "gélule" gives "500 mg x 2 - gélule"; Quantite "2" alone gives "x
        /// 2"; all empty gives "".
        /// </summary>
        public string GetDosageQuantityFormeText()
        {
            var result = "";
            if (!String.IsNullOrEmpty(Dose))
                result += Dose;
            if (!String.IsNullOrEmpty(Quantite))
                result += (result.Length > 0 ? " " : "") + "x " + Quantite;
            if (!String.IsNullOrEmpty(Forme))
                result += (result.Length > 0 ? " - " : "") + Forme;
            return result;
        }
    }
}
