/*
 * Lets the user choose the date range for exporting a patient's timeline, either as a preset or as
 * custom start and end dates, and then opens the export selection screen. Init runs on arrival
 * from the export info screen or the timeline screen. It loads the patient, reads the oldest and
 * newest event creation dates from the database, and looks up the patient's last export date in
 * settings. The period defaults to the full event range, both in Init and on each reload. Every
 * preset command sets the period and navigates at once, while the custom option only reveals the
 * two date fields.
 */
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;
using System.Windows.Input;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Opt-in serialization means only the two period bounds and the patient id are written to
    /// JSON; the patient, the event range and the UI flags are not.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class ExportTimelineDateViewModel : ViewModel
    {
        public override string ScreenTitle { get { return "export".Translate(); } }

        /// <summary>
        /// Each of these names is used twice, by the text binding and by the click command, so the
        /// same field both shows the date and opens its picker.
        /// </summary>
        private const string EdtStart = "etPeriodStart";
        private const string EdtEnd = "etPeriodEnd";

        [JsonProperty]
        public DateTime PeriodStart
        {
            get { return periodStart; }
            // The setter also refreshes the bound text, so any assignment, including one made
            // during deserialization, keeps the displayed slash-separated day, month and
            // four-digit year in step.
            set
            {
                periodStart = value;
                PeriodStartText = periodStart.ToString("dd/MM/yyyy");
            }
        }

        private DateTime periodStart;

        [JsonProperty]
        public DateTime PeriodEnd
        {
            get { return periodEnd; }
            set
            {
                periodEnd = value;
                PeriodEndText = periodEnd.ToString("dd/MM/yyyy");
            }
        }
        private DateTime periodEnd;

        [JsonProperty]
        public Guid PatientId { get; set; }

        public Patient Patient
        {
            get { return patient; }
            set { this.RaiseAndSetIfChanged(ref patient, value); }
        }
        private Patient patient;

        /// <summary>
        /// Filled by Init and reused by the date pickers and by OnReload to reset the period.
        /// </summary>
        private DateTime OldestEventDate { get; set; }
        private DateTime NewestEventDate { get; set; }
        /// <summary>
        /// Null when settings hold no export for this patient; it also decides whether the
        /// since-last-export option is visible.
        /// </summary>
        private DateTime? LatestExportDate { get; set; }

        public ExportTimelineDateViewModel()
        {
            // Either previous screen supplies the patient id, and both go through the same Init.
            AddInitiator<ExportTimelineInfoViewModel>(vm => Init(vm.PatientId));
            AddInitiator<TimelineViewModel>(vm => Init(vm.PatientId));
        }

        private void Init(Guid patientId)
        {
            PatientId = patientId;
            Patient = Factory.Singleton.DatabaseManager.Find<Patient>(patientId);

            // An aggregate query with no grouping yields one row, so index 0 is read directly.
            var result = Factory.Singleton.DatabaseManager.Query<MinMaxResult>(
                "SELECT min(DateCreation) as 'Min', max(DateCreation) as 'Max'" +
                "\r\n                FROM Evenement" +
                "\r\n                WHERE PatientId = ?", patientId
            );

            OldestEventDate = result[0].Min;
            NewestEventDate = result[0].Max;


            var Exports = SettingsHelper.Exports;
            // Exports is keyed by patient id; the nullable cast lets the conditional yield null
            // when the key is absent.
            LatestExportDate = Exports.ContainsKey(PatientId) ? (DateTime?)Exports[PatientId] : null;
            ShowLatestExportButton = LatestExportDate != null;

            PeriodStart = OldestEventDate;
            PeriodEnd = NewestEventDate;

            // The defaults are already set before this check; when no patient is found, the screen
            // pops back to the timeline instead of staying open.
            if (Patient == null)
            {
                Factory.Singleton.Navigator.PopToView(eViewKind.Timeline);
            }
        }

        [CommandBinding(UIComponentName = "flDateStart")]
        public ICommand StartCommand
        {
            get { return startCommand ?? (startCommand = BuildCommand(() =>
            {
                    // MinValue and MaxValue span every representable date, so this option is not
                    // limited to the stored event range.
                    PeriodStart = DateTime.MinValue;
                    PeriodEnd = DateTime.MaxValue;
                    OnPeriodPicked();
                })); }
        }
        private ICommand startCommand;

        [CommandBinding(UIComponentName = "flDateSinceExport")]
        public ICommand SinceExportCommand
        {
            get { return sinceExportCommand ?? (sinceExportCommand = BuildCommand(() =>
            {
                // Reads Value directly. This relies on the option being reachable only while
                // ShowLatestExportButton is true, which Init sets only when a date exists.
                PeriodStart = LatestExportDate.Value;
                PeriodEnd = DateTime.MaxValue;
                OnPeriodPicked();
            })); }
        }

        private ICommand sinceExportCommand;

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "flDateSinceExport")]
        public bool ShowLatestExportButton
        {
            get { return showLatestExportButton; }
            set { this.RaiseAndSetIfChanged(ref showLatestExportButton, value); }
        }
        private bool showLatestExportButton;

        [CommandBinding(UIComponentName = "flDateWeek")]
        public ICommand WeekCommand
        {
            get { return weekCommand ?? (weekCommand = BuildCommand(() =>
                {
                    // Today is midnight of the current day, so the range starts at midnight seven
                    // days earlier. The end stays at MaxValue, leaving it open-ended. The month
                    // and year commands follow the same pattern.
                    PeriodStart = DateTime.Today.AddDays(-7);
                    PeriodEnd = DateTime.MaxValue;
                    OnPeriodPicked();
                })); }
        }
        private ICommand weekCommand;

        [CommandBinding(UIComponentName = "flDateMonth")]
        public ICommand MonthCommand
        {
            get { return monthCommand ?? (monthCommand = BuildCommand(() =>
                {
                    PeriodStart = DateTime.Today.AddMonths(-1);
                    PeriodEnd = DateTime.MaxValue;
                    OnPeriodPicked();
                })); }
        }
        private ICommand monthCommand;
        [CommandBinding(UIComponentName = "flDateYear")]
        public ICommand YearCommand
        {
            get { return yearCommand ?? (yearCommand = BuildCommand(() =>
                {
                    PeriodStart = DateTime.Today.AddYears(-1);
                    PeriodEnd = DateTime.MaxValue;
                    OnPeriodPicked();
                })); }
        }
        private ICommand yearCommand;

        [CommandBinding(UIComponentName = "flDateCustom")]
        public ICommand CustomCommand
        {
            get { return customCommand ?? (customCommand = BuildCommand(() =>
                 {
                     // Toggles rather than sets, so a second tap hides the custom date fields
                     // again; nothing navigates here.
                     ShowCustomDates = !ShowCustomDates;
                 })); }
        }
        private ICommand customCommand;

        [OWPropertyBinding(PropertyNameLogic = ePropertyNameLogic.Visible, UIComponentName = "llCustomDates")]
        public bool ShowCustomDates
        {
            get { return showCustomDates; }
            set { this.RaiseAndSetIfChanged(ref showCustomDates, value); }
        }
        private bool showCustomDates;

        [OWPropertyBinding(UIComponentName = EdtStart)]
        public string PeriodStartText
        {
            get { return periodStartText; }
            set { this.RaiseAndSetIfChanged(ref periodStartText, value); }
        }
        private string periodStartText;

        [CommandBinding(UIComponentName = EdtStart, Type = eEventType.Default)]
        public ICommand PeriodStartCommandClick
        {
            get
            {
                return periodStartCommandClick ?? (periodStartCommandClick = BuildCommand(() =>
                {
                    ShowPeriodStartDatePicker();
                }));
            }
        }
        private ICommand periodStartCommandClick;

        private void ShowPeriodStartDatePicker()
        {
            // Passes the current start, a callback that assigns the picked date, and the current
            // end and oldest event date as the two other date arguments.
            Factory.Singleton.UIHelper.ShowDatePicker(PeriodStart, (dt) =>
            {
                PeriodStart = dt;
            }, PeriodEnd, OldestEventDate, eDatePickerMode.Date);
        }

        [OWPropertyBinding(UIComponentName = EdtEnd)]
        public string PeriodEndText
        {
            get { return periodEndText; }
            set { this.RaiseAndSetIfChanged(ref periodEndText, value); }
        }
        private string periodEndText;

        [CommandBinding(UIComponentName = EdtEnd, Type = eEventType.Default)]
        public ICommand PeriodEndCommandClick
        {
            get
            {
                return periodEndCommandClick ?? (periodEndCommandClick = BuildCommand(() =>
                {
                    ShowPeriodEndDatePicker();
                }));
            }
        }
        private ICommand periodEndCommandClick;

        private void ShowPeriodEndDatePicker()
        {
            // Mirrors the start picker: the newest event date and the current start fill the
            // positions that the end and oldest date fill there. Picking a date only updates the
            // period and its text; it does not navigate.
            Factory.Singleton.UIHelper.ShowDatePicker(PeriodEnd, (dt) =>
            {
                PeriodEnd = dt;
            }, NewestEventDate, PeriodStart, eDatePickerMode.Date);
        }

        /// <summary>
        /// Opens the export selection screen; each preset calls it after setting both bounds.
        /// </summary>
        public void OnPeriodPicked()
        {
            Factory.Singleton.Navigator.StartView(eViewKind.ExportTimelineSelection);
        }

        internal override void OnReload()
        {
            base.OnReload();
            // Resets to the full event range on every reload, so a preset chosen before leaving
            // the screen is not kept when the screen comes back.
            PeriodStart = OldestEventDate;
            PeriodEnd = NewestEventDate;
        }
    }
}
