/*
 * List entry for a treatment that pairs the stored Traitement with display text and flags for
 * planned-today and selected.
 */
using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class TreatmentItem
    {
        /// <summary>
        /// The treatment must be non-null, since its id and name are read here.
        /// </summary>
        public TreatmentItem(Selvolia.Medical.AlbuSoinsV2.Objects.Traitement treatment, string title, string subtitle, bool plannedForToday, bool selected)
        {
            this.Treatment = treatment;
            this.Title = title;
            this.Subtitle = subtitle;
            this.PlannedForToday = plannedForToday;
            // These values are copied once, so assigning Treatment later does not update
            // TraitementId or TreatmentName.
            this.TraitementId = treatment.TraitementId;
            this.TreatmentName = treatment.Nom;
            this.Selected = selected;
        }

        public Selvolia.Medical.AlbuSoinsV2.Objects.Traitement Treatment { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool Selected { get; set; }
        public bool PlannedForToday { get; set; }
        public Guid TraitementId { get; set; }
        public string TreatmentName { get; set; }
    }
}
