/*
 * A SQLite- and JSON-mapped wound assessment keyed by WoundId, with Id mirroring the key. It
 * records the wound's location, stage, exudate, smell, bleeding, cleaning and bandage, most with a
 * free-text detail field. EventType reports Soin, and IsEmpty tells whether anything was filled
 * in.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    [Table(nameof(Wound))]
    [JsonObject]
    public class Wound : AuteurEntity<Wound>, IWithNom
    {
        [PrimaryKey]
        public Guid WoundId { get; set; }

        [Ignore]
        public override Guid Id { get => this.WoundId; set => this.WoundId = value; }

        /// <summary>
        /// The SQLite mapping ignores this, so a name set here is not stored in the table, though
        /// JSON serialization still carries it.
        /// </summary>
        [Ignore]
        public string Nom { get; set; }

        public eEvenementType EventType => eEvenementType.Soin;

        public bool LocationFront { get; set; }

        public eWoundLocation Location { get; set; }

        public string LocationDetails { get; set; }

        /// <summary>
        /// eWoundStage is a flags enum, so stages combine, e.g. Fibrine | Bourgeonnement stores 24.
        /// </summary>
        public eWoundStage Stage { get; set; }

        public eWoundExudate Exudate { get; set; }

        public bool Smell { get; set; }

        public bool Bleeding { get; set; }

        public string StateDetails { get; set; }

        public eWoundCleaning Cleaning { get; set; }

        public string CleaningDetails { get; set; }

        public eWoundBandage Bandage { get; set; }

        public string BandageDetails { get; set; }

        /// <summary>
        /// True only when every enum field is Unknown (0), Smell and Bleeding are false, and every
        /// details string is null or empty. LocationFront is not checked, so a wound with only
        /// LocationFront set still counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (Location == eWoundLocation.Unknown &&
                String.IsNullOrEmpty(LocationDetails) &&
                Stage == eWoundStage.Unknown &&
                Exudate == eWoundExudate.Unknown &&
                !Smell &&
                !Bleeding &&
                String.IsNullOrEmpty(StateDetails) &&
                Cleaning == eWoundCleaning.Unknown &&
                String.IsNullOrEmpty(CleaningDetails) &&
                Bandage == eWoundBandage.Unknown &&
                String.IsNullOrEmpty(BandageDetails))
                return true;
            return false;
        }
    }
}
