/*
 * Drives a form for creating or editing one medication treatment for a patient: name, dosage,
 * quantity, form, free note, the morning, noon and evening slots, and the days of the week. A
 * screen reached from SelectTreatmentViewModel starts empty and only receives the patient id. A
 * screen reached from SeeTreatmentViewModel loads the stored record through InitForEdit. Setters
 * and toggle commands mark the screen as needing confirmation before it is left, except while
 * InitForEdit is filling the form. Save validates the form, checks for a treatment with the same
 * name, asks the user to confirm if one exists, and then SaveCore packs the flags and writes the
 * record.
 */
using System;
using System.Linq;

using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

using ReactiveUI;
using System.Windows.Input;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class NewTreatmentViewModel : ViewModel
    {
        #region ScreenTitle

        /// <summary>
        /// The title bar is not driven by this property; each initiator sets it through
        /// Factory.UIHelper.SetScreenTitle.
        /// </summary>
        public override string ScreenTitle { get { return String.Empty; } }

        #endregion

        #region Private members

        /// <summary>
        /// True only while InitForEdit copies the stored record into the form.
        /// SetNeedConfirmBeforeReturns checks this flag, so loading a treatment does not count as a
        /// user edit.
        /// </summary>
        private bool isInitialising = false;
        private string nom;
        private string nomError;
        private string dosage;
        private string quantity;
        private string forme;
        private string note;
        private bool morning;
        private ICommand periodBtMorning;
        private bool noon;
        private ICommand periodBtNoon;
        private bool evening;
        private ICommand periodBtEvening;
        private ICommand periodBtMonday;
        private string mondayImagePath;
        private ICommand periodBtTuesday;
        private string tuesdayImagePath;
        private bool wednesday;
        private ICommand periodBtWednesday;
        private string wednesdayImagePath;
        private bool thursday;
        private ICommand periodBtThursday;
        private string thursdayImagePath;
        private bool friday;
        private ICommand periodBtFriday;
        private string fridayImagePath;
        private bool saturday;
        private ICommand periodBtSaturday;
        private string saturdayImagePath;
        private bool sunday;
        private ICommand periodBtSunday;
        private string sundayImagePath;
        private ICommand allDaysBt;
        private string allDaysBtText;

        #endregion

        #region Constructor

        /// <summary>
        /// Registers one initiator per entry screen; the initiator that matches the calling view
        /// model decides whether this is a create or an edit.
        /// </summary>
        public NewTreatmentViewModel()
        {
            // Create mode: only the patient id is copied. ExistingTreatment stays null, so
            // SaveCore builds a new record. The all-days label starts on the check-all text
            // because every day starts unchecked.
            this.AddInitiator<SelectTreatmentViewModel>(vm =>
            {
                this.PatientId = vm.PatientId;

                Factory.UIHelper.SetScreenTitle("newTreatment".Translate());

                this.AllDaysBtText = "checkAll".Translate();
            });

            // Ajoute le VM Edit à la liste des VM pouvant déclencher ce type de VM
            this.AddInitiator<SeeTreatmentViewModel>(InitForEdit);
        }

        #endregion

        #region Bindable properties

        public Guid PatientId
        {
            get;
            set;
        }

        /// <summary>
        /// Null in create mode; in edit mode, the record loaded by InitForEdit. Save uses it to
        /// leave the record itself out of the name-conflict check, and SaveCore updates this same
        /// instance instead of creating a new one.
        /// </summary>
        Traitement ExistingTreatment
        {
            get;
            set;
        }

        [TWPropertyBinding(UIComponentName = "etName")]
        public string Nom
        {
            get { return this.nom; }
            set
            {
                // The previous field value is passed to IsValueInitialisation before the new value
                // is stored, and the result decides whether this change marks the screen for
                // confirmation. Dosage, Quantity, Forme and Note follow the same pattern.
                if (!IsValueInitialisation(this.nom))
                    SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.nom, value);
            }
        }

        /// <summary>
        /// Error text bound to the etName field. ValidateForm writes it when the name is empty.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "etName", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string NomError
        {
            get { return this.nomError; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.nomError, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etDosage")]
        public string Dosage
        {
            get { return this.dosage; }
            set
            {
                if (!IsValueInitialisation(this.dosage))
                    SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.dosage, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etQuantity")]
        public string Quantity
        {
            get { return this.quantity; }
            set
            {
                if (!IsValueInitialisation(this.quantity))
                    SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.quantity, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etForme")]
        public string Forme
        {
            get { return this.forme; }
            set
            {
                if (!IsValueInitialisation(this.forme))
                    SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.forme, value);
            }
        }

        [TWPropertyBinding(UIComponentName = "etNote")]
        public string Note
        {
            get { return this.note; }
            set
            {
                if (!IsValueInitialisation(this.note))
                    SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.note, value);
            }
        }

        /// <summary>
        /// Unlike the text fields, the three time-slot setters mark the screen on every assignment.
        /// During InitForEdit, isInitialising still blocks the flag.
        /// </summary>
        public bool Morning
        {
            get { return this.morning; }
            set
            {
                SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.morning, value);
            }
        }

        [CommandBinding(UIComponentName = "vMorning")]
        public ICommand PeriodBtMorning
        {
            get
            {
                // Each command is built on the first read and cached in its field, so later reads
                // return the same instance. AllDaysBt and InitForEdit rely on this when they call
                // Execute on the day commands.
                return this.periodBtMorning ?? (this.periodBtMorning = this.BuildCommand(() =>
                {
                    this.Morning = !this.Morning;
                }));
            }
        }

        public bool Noon
        {
            get { return this.noon; }
            set
            {
                SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.noon, value);
            }
        }

        [CommandBinding(UIComponentName = "vNoon")]
        public ICommand PeriodBtNoon
        {
            get
            {
                return this.periodBtNoon ?? (this.periodBtNoon = this.BuildCommand(() =>
                {
                    this.Noon = !this.Noon;
                }));
            }
        }

        public bool Evening
        {
            get { return this.evening; }
            set
            {
                SetNeedConfirmBeforeReturns();
                this.RaiseAndSetIfChanged(ref this.evening, value);
            }
        }

        [CommandBinding(UIComponentName = "vEvening")]
        public ICommand PeriodBtEvening
        {
            get
            {
                return this.periodBtEvening ?? (this.periodBtEvening = this.BuildCommand(() =>
                {
                    this.Evening = !this.Evening;
                }));
            }
        }

        /// <summary>
        /// Monday and Tuesday are plain auto-properties, while the other days raise change
        /// notifications. In every case the visible state of a day comes from its image path, which
        /// the day command updates.
        /// </summary>
        public bool Monday
        {
            get;
            set;
        }

        [CommandBinding(UIComponentName = "flMonday")]
        public ICommand PeriodBtMonday
        {
            get
            {
                // Each day command runs three steps in order: flip the day, point the day's image
                // path at the selected or plain icon name to match, then refresh the all-days
                // label and the confirmation flag.
                return this.periodBtMonday ?? (this.periodBtMonday = this.BuildCommand(() =>
                {
                    this.Monday = !this.Monday;
                    this.MondayImagePath = this.Monday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }

        public string MondayImagePath
        {
            get { return this.mondayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.mondayImagePath, value);
            }
        }

        public bool Tuesday
        {
            get;
            set;
        }

        [CommandBinding(UIComponentName = "flTuesday")]
        public ICommand PeriodBtTuesday
        {
            get
            {
                return this.periodBtTuesday ?? (this.periodBtTuesday = this.BuildCommand(() =>
                {
                    this.Tuesday = !this.Tuesday;
                    this.TuesdayImagePath = this.Tuesday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }

        public string TuesdayImagePath
        {
            get { return this.tuesdayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.tuesdayImagePath, value);
            }
        }

        public bool Wednesday
        {
            get { return this.wednesday; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.wednesday, value);
            }
        }

        [CommandBinding(UIComponentName = "flWednesday")]
        public ICommand PeriodBtWednesday
        {
            get
            {
                return this.periodBtWednesday ?? (this.periodBtWednesday = this.BuildCommand(() =>
                {
                    this.Wednesday = !this.Wednesday;
                    this.WednesdayImagePath = this.Wednesday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }

        public string WednesdayImagePath
        {
            get { return this.wednesdayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.wednesdayImagePath, value);
            }
        }

        public bool Thursday
        {
            get { return this.thursday; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.thursday, value);
            }
        }

        [CommandBinding(UIComponentName = "flThursday")]
        public ICommand PeriodBtThursday
        {
            get
            {
                return this.periodBtThursday ?? (this.periodBtThursday = this.BuildCommand(() =>
                {
                    this.Thursday = !this.Thursday;
                    this.ThursdayImagePath = this.Thursday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }

        public string ThursdayImagePath
        {
            get { return this.thursdayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.thursdayImagePath, value);
            }
        }

        public bool Friday
        {
            get { return this.friday; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.friday, value);
            }
        }

        [CommandBinding(UIComponentName = "flFriday")]
        public ICommand PeriodBtFriday
        {
            get
            {
                return this.periodBtFriday ?? (this.periodBtFriday = this.BuildCommand(() =>
                {
                    this.Friday = !this.Friday;
                    this.FridayImagePath = this.Friday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }

        public string FridayImagePath
        {
            get { return this.fridayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.fridayImagePath, value);
            }
        }

        public bool Saturday
        {
            get { return this.saturday; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.saturday, value);
            }
        }

        [CommandBinding(UIComponentName = "flSaturday")]
        public ICommand PeriodBtSaturday
        {
            get
            {
                return this.periodBtSaturday ?? (this.periodBtSaturday = this.BuildCommand(() =>
                {
                    this.Saturday = !this.Saturday;
                    this.SaturdayImagePath = this.Saturday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }
        public string SaturdayImagePath
        {
            get { return this.saturdayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.saturdayImagePath, value);
            }
        }

        public bool Sunday
        {
            get { return this.sunday; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.sunday, value);
            }
        }

        [CommandBinding(UIComponentName = "flSunday")]
        public ICommand PeriodBtSunday
        {
            get
            {
                return this.periodBtSunday ?? (this.periodBtSunday = this.BuildCommand(() =>
                {
                    this.Sunday = !this.Sunday;
                    this.SundayImagePath = this.Sunday ? "ic_action_done_selected" : "ic_action_done";
                    OnDaySelectionChanged();
                }));
            }
        }

        public string SundayImagePath
        {
            get { return this.sundayImagePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.sundayImagePath, value);
            }
        }

        [CommandBinding(UIComponentName = "tvAllDays")]
        public ICommand AllDaysBt
        {
            get
            {
                return this.allDaysBt ?? (this.allDaysBt = this.BuildCommand(() =>
                {
                    // Captured once, before any toggle runs. If the state were re-read after each
                    // toggle, unchecking Monday in the all-checked case would make the state
                    // false, and the remaining checked days would then be skipped.
                    bool allChecked = AllDaysChecked();

                    // Toggling each unchecked day checks all seven. When all are already checked,
                    // every day is toggled, which clears them all. Example: with only Monday and
                    // Wednesday checked, allChecked is false, so the other five are toggled and
                    // the result is all seven checked.
                    if (!Monday || allChecked)
                        PeriodBtMonday.Execute(null);
                    if (!Tuesday || allChecked)
                        PeriodBtTuesday.Execute(null);
                    if (!Wednesday || allChecked)
                        PeriodBtWednesday.Execute(null);
                    if (!Thursday || allChecked)
                        PeriodBtThursday.Execute(null);
                    if (!Friday || allChecked)
                        PeriodBtFriday.Execute(null);
                    if (!Saturday || allChecked)
                        PeriodBtSaturday.Execute(null);
                    if (!Sunday || allChecked)
                        PeriodBtSunday.Execute(null);
                }));
            }
        }

        [OWPropertyBinding(UIComponentName = "tvAllDays")]
        public string AllDaysBtText
        {
            get { return this.allDaysBtText; }
            set
            {
                this.RaiseAndSetIfChanged(ref this.allDaysBtText, value);
            }
        }

        #endregion

        #region Logical helpers

        /// <summary>
        /// Every edit path funnels through here, so one flag check covers text fields, slots and
        /// days.
        /// </summary>
        private void SetNeedConfirmBeforeReturns()
        {
            if (!isInitialising)
                this.NeedConfirmBeforeReturns = true;
        }

        private void OnDaySelectionChanged()
        {
            SetNeedConfirmBeforeReturns();
            // The label offers to uncheck when all seven days are set, and to check all otherwise.
            // Because every day toggle calls this, the label always matches the final state after
            // a batch of toggles.
            this.AllDaysBtText =  AllDaysChecked() ? "uncheckAll".Translate() : "checkAll".Translate();
        }

        private bool AllDaysChecked()
        {
            return Monday && Tuesday && Wednesday && Thursday && Friday && Saturday && Sunday;
        }

        /// <summary>
        /// ValidateForm uses this to require at least one day. The time slots have no such rule, so
        /// a treatment can be saved with DaySlot set to None.
        /// </summary>
        private bool AnyDaysChecked()
        {
            return Monday || Tuesday || Wednesday || Thursday || Friday || Saturday || Sunday;
        }

        #endregion

        #region Save management

        /// <summary>
        /// Runs ValidateForm, then looks for a duplicate name. Names are compared after ToLower, so
        /// "Doliprane" and "doliprane" conflict. A conflict does not block the save; it shows a
        /// dialog whose confirm button calls SaveCore, and whose cancel button leaves the form open
        /// as it is.
        /// </summary>
        public void Save()
        {
            if (!ValidateForm())
                return;

            Factory.UIHelper.HideKeyboard();

            // Vérification qu'il n'existe pas déjà un traitement du même nom
            var nom = Nom.ToLower();
            // Nom is not null here, because ValidateForm has already rejected an empty name.
            var conflictTreatmentExist = false;
            // The database query filters by patient only. The case-insensitive name comparison
            // then runs in memory on the results.
            var existingTreatments = Factory.DatabaseManager.GetTraitements(t => t.PatientId == this.PatientId).AsEnumerable().Where(t => t.Nom.ToLower() == nom);

            if (ExistingTreatment != null)
            {
                // In edit mode the record being edited always matches its own name, so it is
                // excluded by TraitementId. Otherwise renaming nothing and saving would report a
                // conflict with itself.
                conflictTreatmentExist = existingTreatments.ToArray().Where(t => t.TraitementId != ExistingTreatment.TraitementId).Any();
            }
            else
            {
                // In create mode, any same-name treatment for this patient counts as a conflict.
                conflictTreatmentExist = existingTreatments.Any();
            }

            if (conflictTreatmentExist)
            {
                // SaveCore runs only from the confirm button's callback. Nothing is written until
                // the user chooses to continue.
                Factory.UIHelper.ShowDialog("Traitement existant"
                                            , "Il existe déjà un traitement du nom de " + Nom + ". Souhaitez-vous tout de même le créer ?"
                                            , new DialogButton("cancel".Translate(), () => { })
                                            , new DialogButton("yesContinue".Translate(), () => { this.SaveCore(); })
                                            , null
                                            , false);
            }
            else
            {
                SaveCore();
            }
        }

        private void SaveCore()
        {
            // A new record gets a fresh Guid and the current user as author. In edit mode the
            // loaded instance is modified in place and then written back under its existing
            // TraitementId.
            var treatment = ExistingTreatment == null ? new Traitement() { TraitementId = Guid.NewGuid(), AuteurId = SettingsHelper.UserId }
                                                      : ExistingTreatment;

            treatment.PatientId = this.PatientId;
            // Both new and edited records are marked as needing synchronisation.
            treatment.SyncStatus = eSyncStatus.NeedSync;
            treatment.Nom = this.Nom;
            treatment.Dose = this.Dosage;
            treatment.Quantite = this.Quantity;
            treatment.Forme = this.Forme;
            treatment.NoteLibre = this.Note;
            // Combines the slots as bit flags. Example: with Morning and Evening checked and Noon
            // not, the result is Morning | None | Evening, which equals Morning | Evening.
            treatment.DaySlot = (this.Morning ? eTreatmentPeriod.Morning : eTreatmentPeriod.None) |
                                (this.Noon ? eTreatmentPeriod.Noon : eTreatmentPeriod.None) |
                                (this.Evening ? eTreatmentPeriod.Evening : eTreatmentPeriod.None);
            // Same packing for the week. Example: with only Monday and Friday checked, WeekDay is
            // Monday | Friday. InitForEdit reads these flags back with HasFlag.
            treatment.WeekDay = (this.Monday ? eTreatmentDay.Monday : eTreatmentDay.None) |
                                (this.Tuesday ? eTreatmentDay.Tuesday : eTreatmentDay.None) |
                                (this.Wednesday ? eTreatmentDay.Wednesday : eTreatmentDay.None) |
                                (this.Thursday ? eTreatmentDay.Thursday : eTreatmentDay.None) |
                                (this.Friday ? eTreatmentDay.Friday : eTreatmentDay.None) |
                                (this.Saturday ? eTreatmentDay.Saturday : eTreatmentDay.None) |
                                (this.Sunday ? eTreatmentDay.Sunday : eTreatmentDay.None);

            try
            {
                Factory.DatabaseManager.InsertOrReplace(treatment);
            }
            catch (Exception ex)
            {
                // A failed write is logged and reported to the user, and the screen stays open.
                Factory.LogManager.AddError(ex);
                ASUiHelper.ShowErrorDialog("Le traitement n'a pas pu être enregistré.");
                return;
            }

            // The screen closes only once the write has succeeded.
            Factory.Navigator.PopCurrentView(false);
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: an empty name first, then an
        /// empty week. The day rule is only reported once a name is present.
        /// </summary>
        private bool ValidateForm()
        {
            if (String.IsNullOrEmpty(Nom))
            {
                // Clearing the error first means the next assignment is always a change. The
                // message is then raised and shown again even if it was already set from an
                // earlier failed save.
                this.NomError = null;
                this.NomError = "Le nom du traitement n'est pas renseigné.";
                Factory.UIHelper.ScrollTo("etName");
                return false;
            }

            // Reports the missing days through a dialog, not a field error, because the days have
            // no text field to attach the error to.
            if (!AnyDaysChecked())
            {
                ASUiHelper.ShowErrorDialog("Le traitement doit être prévu pour au moins un jour de la semaine.");
                return false;
            }

            return true;
        }

        #endregion

        #region Core of initialisation

        /// <summary>
        /// Edit mode: loads the record named by the calling screen's TreatmentId and copies it into
        /// the form, with isInitialising set the whole time so none of these assignments mark the
        /// screen for confirmation.
        /// </summary>
        private void InitForEdit(SeeTreatmentViewModel vm)
        {
            isInitialising = true;

            var treatmentId = vm.TreatmentId;

            // ExistingTreatment is read directly on the next lines, so this lookup must return the
            // record for the id passed in.
            ExistingTreatment = Factory.DatabaseManager.Find<Traitement>(t => t.TraitementId == treatmentId);

            this.PatientId = ExistingTreatment.PatientId;
            this.Nom = ExistingTreatment.Nom;
            this.Dosage = ExistingTreatment.Dose;
            this.Quantity = ExistingTreatment.Quantite;
            this.Forme = ExistingTreatment.Forme;
            this.Note = ExistingTreatment.NoteLibre;
            // HasFlag is true when the slot's bit is set in DaySlot. For a stored value of Morning
            // | Evening, Morning and Evening become true and Noon stays false.
            this.Morning = ExistingTreatment.DaySlot.HasFlag(eTreatmentPeriod.Morning);
            this.Noon = ExistingTreatment.DaySlot.HasFlag(eTreatmentPeriod.Noon);
            this.Evening = ExistingTreatment.DaySlot.HasFlag(eTreatmentPeriod.Evening);

            // Days are restored by running the toggle commands rather than setting the properties.
            // Every day starts unchecked, so each toggle turns its day on and also sets its icon
            // path and the all-days label.
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Monday))
                PeriodBtMonday.Execute(null);
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Tuesday))
                PeriodBtTuesday.Execute(null);
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Wednesday))
                PeriodBtWednesday.Execute(null);
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Thursday))
                PeriodBtThursday.Execute(null);
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Friday))
                PeriodBtFriday.Execute(null);
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Saturday))
                PeriodBtSaturday.Execute(null);
            if (ExistingTreatment.WeekDay.HasFlag(eTreatmentDay.Sunday))
                PeriodBtSunday.Execute(null);

            // In edit mode the title shows the treatment's name, not a fixed translated text.
            Factory.UIHelper.SetScreenTitle(Nom);

            // Cleared last, after every assignment and toggle has run; changes made from here on
            // count as user edits.
            this.isInitialising = false;
        }

        #endregion
    }
}
