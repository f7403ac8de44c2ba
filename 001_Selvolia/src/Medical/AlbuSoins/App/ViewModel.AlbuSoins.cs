/*
 * Shows one treatment, read from the database, as text and flags for bound UI components. A
 * treatment id comes from either a timeline event or a treatment picker. Init then loads the
 * record, sets the screen title and fills each display property, whose setter also toggles the
 * matching visibility flag. Init runs again on reload. Only the treatment id, name and note are
 * opted into JSON serialization, and editing is refused for the sample patient and for deleted or
 * archived treatments.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    #region Using directives

    using System;
    using Newtonsoft.Json;
    using ReactiveUI;
    using System.Windows.Input;

    using I18NPortable;
    using Newtonsoft.Json.Linq;

    using Selvolia.Medical.AlbuSoinsV2.Objects;
    using Selvolia.Mobile.Common.Core;

    #endregion

    [JsonObject(MemberSerialization.OptIn)]
    public class SeeTreatmentViewModel : ViewModel
    {
        private string name;
        private bool nameVisible;
        private string dosage;
        private bool dosageVisible;
        private string days;
        private bool daysVisible;
        private string note;
        private bool noteVisible;
        private bool morning;
        private bool noon;
        private bool evening;
        private bool periodVisible;

        public override string ScreenTitle
        {
            // Stays empty because Init sets the real title from the treatment name through the UI
            // helper.
            get { return string.Empty; }
        }
 
        public SeeTreatmentViewModel()
        {
            // Coming from the timeline, the selected event points to the treatment through its
            // detail id; SelectedEventId and EvenementDetailId are both read with .Value, so each
            // must hold a value.
            AddInitiator((TimelineViewModel vm) =>
            {
                var evt = Factory.Singleton.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value); 
                TreatmentId =  evt.EvenementDetailId.Value;
                Init();
            });

            // Coming from the picker, the selected treatment id is used as it is.
            AddInitiator((SelectTreatmentViewModel vm) =>
            {
                TreatmentId = vm.SelectedTreatmentId.Value;
                Init();
            });
        }

        [JsonProperty]
        public Guid TreatmentId { get; set; }

        /// <summary>
        /// Loads the treatment matching TreatmentId and copies it into the bound properties; when
        /// none is found the view is popped and no property changes. A treatment counts as deleted
        /// when IsDeleted is true or it is archived, so a null IsDeleted alone does not count.
        /// </summary>
        void Init()
        {
            var db = Factory.Singleton.DatabaseManager;
            var treat = db.Find<Traitement>(t => t.TraitementId == this.TreatmentId);
            if (treat == null)
            {
                Factory.Singleton.Navigator.PopCurrentView(false);
                return;
            }

            Factory.Singleton.UIHelper.SetScreenTitle(treat.Nom);

            // Kept for the sample-patient check in OnEditClicked.
            this.PatientId = treat.PatientId;

            Name = treat.Nom;

            Dosage = treat.GetDosageQuantityFormeText();

            Days = treat.WeekDay.ToFullText(true);

            // Each setter computes PeriodVisible from its own new value and the other two current
            // values, so PeriodVisible only matches the new slot once Evening, the last of the
            // three, has been set. For example, going from an evening-only slot to none leaves
            // PeriodVisible true after Morning and Noon, and false after Evening.
            Morning = treat.DaySlot.HasFlag(eTreatmentPeriod.Morning);
            Noon = treat.DaySlot.HasFlag(eTreatmentPeriod.Noon);
            Evening = treat.DaySlot.HasFlag(eTreatmentPeriod.Evening);

            Note = treat.NoteLibre;
            this.IsTreatmentDeleted = treat.IsDeleted == true || treat.IsArchived;
        }

        /// <summary>
        /// The sample-patient check runs first, so a deleted sample treatment shows the sample
        /// message. The new-treatment view starts only when both checks pass.
        /// </summary>
        internal void OnEditClicked()
        {
            // On test si c'est un patient exemple 
            if (PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            if (this.IsTreatmentDeleted)
            {
                ASUiHelper.ShowInfoDialog("Le traitement est supprimé et ne peut plus être modifié.");
                return;
            }

            Factory.Singleton.Navigator.StartView(eViewKind.NewTreatment);
        }


        bool IsTreatmentDeleted { get; set; }
        Guid PatientId { get; set; }

        [JsonProperty]
        [OWPropertyBinding(UIComponentName = "tvTreatmentName")]
        public string Name
        {
            get { return name; }
            set
            {
                // Visibility is set before the value, so an empty or null name hides
                // tvTreatmentName; Dosage, Days and Note follow the same pattern.
                NameVisible = !string.IsNullOrEmpty(value);
                this.RaiseAndSetIfChanged(ref name, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentName", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool NameVisible
        {
            get { return nameVisible; }
            set { this.RaiseAndSetIfChanged(ref nameVisible, value); }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentDosage")]
        public string Dosage
        {
            get { return dosage; }
            set
            {
                DosageVisible = !string.IsNullOrEmpty(value);
                this.RaiseAndSetIfChanged(ref dosage, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentDosage", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool DosageVisible
        {
            get { return dosageVisible; }
            set { this.RaiseAndSetIfChanged(ref dosageVisible, value); }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentDays")]
        public string Days
        {
            get { return days; }
            set
            {
                DaysVisible = !string.IsNullOrEmpty(value);
                this.RaiseAndSetIfChanged(ref days, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "tvTreatmentDays", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool DaysVisible
        {
            get { return daysVisible; }
            set { this.RaiseAndSetIfChanged(ref daysVisible, value); }
        }

        [JsonProperty]
        [OWPropertyBinding(UIComponentName = "tvTreatmentNote")]
        public string Note
        {
            get { return note; }
            set
            {
                NoteVisible = !string.IsNullOrEmpty(value);
                this.RaiseAndSetIfChanged(ref note, value);
            
            }
        }

        /// <summary>
        /// Targets the note container rather than the note text view, so the whole note area hides
        /// when the note is empty.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "flTreatmentNoteContainer", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool NoteVisible
        {
            get { return noteVisible; }
            set { this.RaiseAndSetIfChanged(ref noteVisible, value); }
        }

        /// <summary>
        /// On Android the marker view is shown or hidden, while on iOS its selected state is
        /// toggled.
        /// </summary>
        [OWPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "vMorningSelected", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "vMorningSelected", PropertyNameLogic = ePropertyNameLogic.Selected)]
        public bool Morning
        {
            get { return morning; }
            set
            {
                PeriodVisible = value || this.Noon || this.Evening;
                this.RaiseAndSetIfChanged(ref morning, value);
            }
        }

        [OWPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "vNoonSelected", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "vNoonSelected", PropertyNameLogic = ePropertyNameLogic.Selected)]
        public bool Noon
        {
            get { return noon; }
            set
            {
                PeriodVisible = this.Morning | value | this.Evening;
                this.RaiseAndSetIfChanged(ref noon, value);
            }
        }

        [OWPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "vEveningSelected", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "vEveningSelected", PropertyNameLogic = ePropertyNameLogic.Selected)]
        public bool Evening
        {
            get { return evening; }
            set
            {
                PeriodVisible = this.Morning || this.Noon | value;
                this.RaiseAndSetIfChanged(ref evening, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "llTreatmentPeriod", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool PeriodVisible
        {
            get { return periodVisible; }
            set { this.RaiseAndSetIfChanged(ref periodVisible, value); }
        }

        private ICommand noteBt;
        [CommandBinding(UIComponentName = "flTreatmentNote")]
        public ICommand NoteBt
        {
            get
            {
                // Built on first access and cached in noteBt; tapping the note area opens the text
                // display view.
                return noteBt ?? (noteBt = this.BuildCommand(() =>
                {
                    Factory.Singleton.Navigator.StartView(eViewKind.TextDisplay);
                }));
            }
        }

        /// <summary>
        /// After the base reload, re-reads the treatment with the stored TreatmentId so the display
        /// reflects the current database record; if the treatment is no longer found, the view is
        /// popped.
        /// </summary>
        internal override void OnReload()
        {
            base.OnReload();
            Init();
        }
    }
}
