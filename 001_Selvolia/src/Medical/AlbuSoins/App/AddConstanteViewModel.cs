/*
 * Records one constante value for a patient and turns it into an event. The value is a single
 * number, or a systole/diastole pair when the constante is a tension artérielle. One of the
 * constructor's initiators supplies PatientId and a constante Id and then calls Init, which loads
 * the constante into the shared field, fills the previous-value labels and field hints, and
 * pre-fills the inputs in sequence mode. The UI reads and writes the bound properties, and
 * SaveValue then normalizes, validates and confirms the input before AddEvenement creates the
 * event and opens the next view. SaveValue, the validators and AddEvenement all dereference the
 * constante field, so Init must run before any of them.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    using I18NPortable;
    using ReactiveUI;
    using Selvolia.Medical.AlbuSoinsV2.Objects;
    using Selvolia.Mobile.Common.Core;
    using System;
    using System.Linq;

    /// <summary>Represents the Add Constante screen View Model.</summary>
    public class AddConstanteViewModel : EvenementViewModel
    {
        /// <summary>Gets the screen title.</summary>
        public override string ScreenTitle => "addConstante".Translate();

        /// <summary>Constante.</summary>
        private Constante constante;

        /// <summary>
        /// Backing fields for the bound properties below; each setter goes through
        /// RaiseAndSetIfChanged so the view is notified of changes.
        /// </summary>
        private string constanteSingleValueHint;
        private string constanteMultipleValue1Hint;
        private string constanteMultipleValue2Hint;
        private string constanteSingleValue;
        private string constanteMultipleValue1;
        private string constanteMultipleValue2;
        private string previousValueTitle;
        private string previousValue;
        private string previousValueDate;
        private string constanteSingleValueError;
        private string constanteMultipleValue1Error;
        private string constanteMultipleValue2Error;

        /// <summary>Initializes a new instance of the <see cref="AddConstanteViewModel"/> class.</summary>
        public AddConstanteViewModel()
        {
            // Each initiator pairs a source view-model type with a setup action that receives that
            // view model; coming from the type-selection screen, the patient and constante are
            // taken from it directly.
            AddInitiator<SelectConstanteTypeViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                Init(vm.SelectedConstanteId.Value);
            });

            // From another AddConstante or an AddNote screen, the passed view model is ignored and
            // the patient and constante come from the SequenceManager instead.
            AddInitiator<AddConstanteViewModel>(vm =>
            {
                InitForSequence();
            });

            AddInitiator<AddNoteViewModel>(vm =>
            {
                InitForSequence();
            });
        }

        /// <summary>Initializes the sequence mode.</summary>
        protected override void InitForSequence()
        {
            base.InitForSequence();

            // PatientId must be assigned before Init, because Init uses it to look up the
            // patient's last value for this constante.
            PatientId = SequenceManager.PatientId;
            // The current sequence element is cast to IItemId<Guid> to read its Id; an element
            // that does not implement that interface throws InvalidCastException here.
            Init(((Selvolia.Data.Entity.IItemId<Guid>)SequenceManager.GetCurrentElement()).Id);
        }

        /// <summary>Initializes the view.</summary>
        /// <param name="_constanteId">The constante Id.</param>
        private void Init(Guid _constanteId)
        {
            constante = Factory.DatabaseManager.Find<Constante>(_constanteId);
            // GetLastValue returns this patient's most recent entry for the constante, or null
            // when there is none, in which case the previous-value block is skipped.
            var previsouValue = constante.GetLastValue(PatientId);
            // The two flags are always complementary, so exactly one of the single field or the
            // pair of fields is visible.
            IsTensionArterielle = constante.IsTensionArterielle();
            IsNotTensionArterielle = !IsTensionArterielle;

            if (previsouValue != null)
            {
                HasPreviousValue = true;
                var auteur = Factory.DatabaseManager.Find<Auteur>(previsouValue.AuteurId);
                // The time is built from separate HH and mm parts joined by "h", so 14:05 is shown
                // as "14h05"; the author is looked up by the entry's AuteurId.
                PreviousValueDate = $"le {previsouValue.DateCreation.ToString("dd/MM/yyyy")} à {previsouValue.DateCreation.ToString("HH")}h{previsouValue.DateCreation.ToString("mm")} par {auteur.FullName}";
                if (IsTensionArterielle)
                {
                    PreviousValueTitle = "Dernières valeurs saisies :";
                    // ElementAt(0) is read as the systole and ElementAt(1) as the diastole; fewer
                    // than two split values makes ElementAt throw. SaveValue stores the pair
                    // joined with "#" in the same order.
                    var prevValues = previsouValue.GetConstante().SplitValues(previsouValue.Description);
                    PreviousValue = $"{"systole".Translate()} : {prevValues.ElementAt(0).ToString()}   {"diastole".Translate()} : {prevValues.ElementAt(1).ToString()}";
                    // In sequence mode the inputs are pre-filled with the previous values, so the
                    // user can keep or edit them instead of typing from scratch.
                    if (ModeSequence)
                    {
                        ConstanteMultipleValue1 = prevValues.ElementAt(0).ToString();
                        ConstanteMultipleValue2 = prevValues.ElementAt(1).ToString();
                    }
                }
                else
                {
                    PreviousValueTitle = "Dernière valeur saisie :";
                    PreviousValue = constante.Nom + " : " + previsouValue.Description;
                    if (ModeSequence)
                    {
                        ConstanteSingleValue = previsouValue.Description;
                    }
                }
            }

            IconPath = ConstanteHelper.GetIconPath(ConstanteHelper.GetEnumValue(_constanteId), true);
            var unit = constante.GetUnitDisplay();
            if (IsTensionArterielle)
            {
                // Each hint spans two lines, the translated label and then the unit, because both
                // fields share the same unit.
                ConstanteMultipleValue1Hint = $"{"systole".Translate()}\n{unit}";
                ConstanteMultipleValue2Hint = $"{"diastole".Translate()}\n{unit}";
            }
            else
            {
                ConstanteSingleValueHint = unit;
            }

            // The screen title is replaced by the constante's name, overriding the generic
            // "addConstante" title.
            Factory.UIHelper.SetScreenTitle(constante.Nom);
        }

        /// <summary>Sets the patient Id.</summary>
        [Newtonsoft.Json.JsonProperty]
        public Guid PatientId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the EdtSingleValue UI component
        /// must be visible or not.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtSingleValue", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool IsNotTensionArterielle { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether the two EdtMultipleValues UI components must be visible or not.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtMultipleValues1", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(UIComponentName = "edtMultipleValues2", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool IsTensionArterielle { get; protected set; }

        /// <summary>Gets the FragmentHeaderIcon image source path.</summary>
        [ImageBinding(UIComponentName = "ivwIcon", Type = eImageSourceType.Resource)]
        public string IconPath { get; protected set; }

        /// <summary>Gets or sets the EdtSingleValue UI component hint.</summary>
        [OWPropertyBinding(UIComponentName = "edtSingleValue", PropertyNameLogic = ePropertyNameLogic.Hint)]
        public string ConstanteSingleValueHint
        {
            get => constanteSingleValueHint;
            // RaiseAndSetIfChanged updates the field and raises the property-changed notification
            // only when the new value differs from the old one.
            set => this.RaiseAndSetIfChanged(ref constanteSingleValueHint, value);
        }

        /// <summary>Gets the EdtMultipleValues1 UI component hint.</summary>
        [OWPropertyBinding(UIComponentName = "edtMultipleValues1", PropertyNameLogic = ePropertyNameLogic.Hint)]
        public string ConstanteMultipleValue1Hint
        {
            get => constanteMultipleValue1Hint;
            set => this.RaiseAndSetIfChanged(ref constanteMultipleValue1Hint, value);
        }

        /// <summary>Gets the EdtMultipleValues2 UI component hint.</summary>
        [OWPropertyBinding(UIComponentName = "edtMultipleValues2", PropertyNameLogic = ePropertyNameLogic.Hint)]
        public string ConstanteMultipleValue2Hint
        {
            get => constanteMultipleValue2Hint;
            set => this.RaiseAndSetIfChanged(ref constanteMultipleValue2Hint, value);
        }

        /// <summary>Gets or sets the constante single value.</summary>
        [TWPropertyBinding(UIComponentName = "edtSingleValue")]
        public string ConstanteSingleValue
        {
            get => constanteSingleValue;
            set => this.RaiseAndSetIfChanged(ref constanteSingleValue, value);
        }

        /// <summary>Gets or sets the constante multiple value 1.</summary>
        [TWPropertyBinding(UIComponentName = "edtMultipleValues1")]
        public string ConstanteMultipleValue1
        {
            get => constanteMultipleValue1;
            set => this.RaiseAndSetIfChanged(ref constanteMultipleValue1, value);
        }

        /// <summary>Gets or sets the constante multiple value 2.</summary>
        [TWPropertyBinding(UIComponentName = "edtMultipleValues2")]
        public string ConstanteMultipleValue2
        {
            get => constanteMultipleValue2;
            set => this.RaiseAndSetIfChanged(ref constanteMultipleValue2, value);
        }

        /// <summary>Gets the constante title value.</summary>
        [OWPropertyBinding(UIComponentName = "tvwPreviousValueTitle")]
        public string PreviousValueTitle
        {
            get => previousValueTitle;
            set => this.RaiseAndSetIfChanged(ref previousValueTitle, value);
        }

        /// <summary>Gets the constante value.</summary>
        [OWPropertyBinding(UIComponentName = "tvwPreviousValue")]
        public string PreviousValue
        {
            get => previousValue;
            set => this.RaiseAndSetIfChanged(ref previousValue, value);
        }

        /// <summary>Gets the constante date value.</summary>
        [OWPropertyBinding(UIComponentName = "tvwPreviousValueDate")]
        public string PreviousValueDate
        {
            get => previousValueDate;
            set => this.RaiseAndSetIfChanged(ref previousValueDate, value);
        }

        /// <summary>
        /// Gets a value indicating whether the PreviousValues UI components
        /// must be visible or not.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "tvwPreviousValueTitle", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(UIComponentName = "tvwPreviousValue", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OWPropertyBinding(UIComponentName = "tvwPreviousValueDate", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool HasPreviousValue { get; protected set; }

        /// <summary>
        /// Gets the EdtSingleValue UI component
        /// error message.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtSingleValue", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string ConstanteSingleValueError
        {
            get => constanteSingleValueError;
            set => this.RaiseAndSetIfChanged(ref constanteSingleValueError, value);
        }

        /// <summary>
        /// Gets the EdtMultipleValues1 UI component error message.
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtMultipleValues1", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string ConstanteMultipleValue1Error
        {
            get => constanteMultipleValue1Error;
            set => this.RaiseAndSetIfChanged(ref constanteMultipleValue1Error, value);
        }

        /// <summary> Gets the EdtMultipleValues2 UI component error message.</summary>
        [OWPropertyBinding(UIComponentName = "edtMultipleValues2", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string ConstanteMultipleValue2Error
        {
            get => constanteMultipleValue2Error;
            set => this.RaiseAndSetIfChanged(ref constanteMultipleValue2Error, value);
        }

        /// <summary>Saves the value.</summary>
        internal void SaveValue()
        {
            try
            {
                // Every entered dot becomes a comma before validation and saving, so "37.5" is
                // parsed and stored as "37,5". All three fields are converted even if only some
                // are shown; a null field stays null.
                ConstanteSingleValue = ReplacePointByComma(ConstanteSingleValue);
                ConstanteMultipleValue1 = ReplacePointByComma(ConstanteMultipleValue1);
                ConstanteMultipleValue2 = ReplacePointByComma(ConstanteMultipleValue2);
                // The branch follows the same flag that chose which input fields are visible, so
                // only the visible fields are validated and saved.
                if (IsTensionArterielle)
                {
                    ValidateMultipleInput(() =>
                    {
                        // The two values are stored as one description joined by "#", so a systole
                        // of "12,5" and a diastole of "8" are saved as "12,5#8".
                        AddEvenement(ConstanteMultipleValue1 + "#" + ConstanteMultipleValue2);
                    });
                }
                else
                {
                    ValidateSingleInput(() =>
                    {
                        AddEvenement(ConstanteSingleValue);
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception raised during validation or saving, such as float.Parse failing in
                // ValidateMultipleInput, is logged against the patient and then shown in an error
                // dialog.
                Factory.LogManager.AddError(ex, PatientId);
                ASUiHelper.ShowErrorDialog(ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the point by a comma for a single decimal.
        /// </summary>
        /// <param name="_s">The string input.</param>
        /// <returns>The string updated.</returns>
        private string ReplacePointByComma(string _s)
        {
            return _s?.Replace(".", ",");
        }

        /// <summary>
        /// Shows a dialog if the value is incorrect.
        /// </summary>
        /// <param name="onValid">On valid.</param>
        private void ValidateSingleInput(Action onValid)
        {
            // Every outcome except "in range" stops without saving. An empty value sets the field
            // error, an unparsable value shows an error, and an out-of-range value asks for
            // confirmation.
            var minmax = constante.GetMinMaxValues();
            if (ConstanteSingleValue.IsNullOrWhiteSpace())
            {
                ConstanteSingleValueError = "Saisissez une valeur.";
            }
            else
            if (!float.TryParse(ConstanteSingleValue, out var valueAsFloat))
            {
                Factory.UIHelper.ShowError("La valeur saisie ne semble pas correcte.");
            }
            else if (valueAsFloat < minmax.MinValue || valueAsFloat > minmax.MaxValue)
            {
                ShowWarningDialog($"{constante.Nom} : {ConstanteSingleValue}", onValid);
            }
            else
            {
                onValid();
            }
        }

        /// <summary>
        /// Shows a dialog if the value is incorrect.
        /// </summary>
        /// <param name="onValid">On valid.</param>
        private void ValidateMultipleInput(Action onValid)
        {
            var minmax = constante.GetMinMaxValues();
            // The checks run in order, so each attempt reports only the first problem: a missing
            // systole hides a missing diastole.
            if (ConstanteMultipleValue1.IsNullOrWhiteSpace())
            {
                ConstanteMultipleValue1Error = "Saisissez une systole.";
            }
            else if (ConstanteMultipleValue2.IsNullOrWhiteSpace())
            {
                ConstanteMultipleValue2Error = "Saisissez une diastole.";
            }
            else
            if (float.Parse(ConstanteMultipleValue1) < minmax.MinValue || float.Parse(ConstanteMultipleValue1) > minmax.MaxValue)
            {
                ShowWarningDialog($"Systole : {ConstanteMultipleValue1} - Diastole : {ConstanteMultipleValue2}", onValid);
            }
            else
            if (float.Parse(ConstanteMultipleValue2) < minmax.MinValue || float.Parse(ConstanteMultipleValue2) > minmax.MaxValue)
            {
                ShowWarningDialog($"Systole : {ConstanteMultipleValue1} - Diastole : {ConstanteMultipleValue2}", onValid);
            }
            else
            {
                onValid();
            }
        }

        /// <summary>Shows a warning dialog.</summary>
        /// <param name="message">The message.</param>
        /// <param name="onValid">On valid.</param>
        private void ShowWarningDialog(string message, Action onValid)
        {
            // The cancel button carries no action, so dismissing the dialog saves nothing; only
            // the "Poursuivre" button runs onValid and continues the save.
            Factory.UIHelper.ShowDialog("La valeur saisie semble incorrecte",
                $"{message}" +
                $"\n\nD{'é'}sirez-vous poursuivre l'enregistrement ?", new DialogButton("cancel".Translate()), null, new DialogButton("Poursuivre", () =>
                {
                    onValid();
                }));
        }

        /// <summary>Creates the event and shows the next view.</summary>
        /// <param name="eventDesc">The event description.</param>
        private void AddEvenement(string eventDesc)
        {
            // The keyboard is hidden before the event is created so it does not stay open over the
            // next view.
            Factory.UIHelper.HideKeyboard();
            // The event has type Constante, is linked to the patient and this constante's Id, and
            // has sync status ToCreate; its last argument is the negation of ModeSequence.
            var evenement = CreateEvenement(eventDesc, null, eEvenementType.Constante, PatientId, null, constante.ConstanteId, null, null, eSyncStatus.ToCreate, null, !ModeSequence);
            // A null result ends the save without moving to another view, leaving the user on this
            // screen.
            if (evenement == null)
                return;
            ShowNextView(evenement);
        }
    }
}
