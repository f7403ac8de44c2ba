/*
 * Lets the user replace the date of an event chosen in the timeline. When the screen is opened
 * from TimelineViewModel, the initiator loads that event and keeps its creation date as
 * InitialDateTime for the read-only label. It also copies the date into CurrentDateTime, and a
 * binding then copies every later CurrentDateTime change into CurrentDateText. The picker command
 * writes the picked value back into CurrentDateTime, and ValidateInputs closes the screen only
 * when that value lies before the present moment.
 */
using Selvolia.Mobile.Common.Core;
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System.Windows.Input;
using Newtonsoft.Json;
using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Serialization is opt-in, and CurrentDateTime is the only member of this class marked for
    /// JSON, so the other members are not serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class DateTimePickerViewModel : ViewModel
    {
        public override string ScreenTitle { get { return I18NPortable.Extensions.Translate("editDate"); } }

        public DateTime InitialDateTime { get; set; }
        
        /// <summary>
        /// Hours and minutes are printed with a literal h between them, so 14:05 shows as 14h05.
        /// </summary>
        [OTPropertyBinding(UIComponentName = "tvOldDate")]
        public string InitialeDateTimeText{ get { return string.Format("Ancienne date : {0}", InitialDateTime.ToString("dd/MM/yyyy HH'h'mm")); } }

        private DateTime currentDateTime;
        [JsonProperty]
        public DateTime CurrentDateTime
        {
            get { return currentDateTime; }
            set { this.RaiseAndSetIfChanged(ref currentDateTime, value); }
        }

        private string currentDateText;
        [TWPropertyBinding(UIComponentName = "etNewDate")]
        public string CurrentDateText
        {
            get { return currentDateText; }
            set { this.RaiseAndSetIfChanged(ref currentDateText, value); }
        }

        private ICommand birthdateViewCommand;
        [CommandBinding(UIComponentName = "etNewDate", Type = eEventType.Default)]
        public ICommand BirthdateViewCommand { get { return (birthdateViewCommand = birthdateViewCommand ?? BuildCommand(() =>
        {
            // The callback assigns CurrentDateTime, so the binding built in the constructor
            // refreshes CurrentDateText after each pick.
            Factory.Singleton.UIHelper.ShowDatePicker(CurrentDateTime, dt => { CurrentDateTime = dt; }, DateTime.Today, null, eDatePickerMode.Date);
        })); } }

        public DateTimePickerViewModel() : base()
        {
            this.AddInitiator<TimelineViewModel>(vm =>
           {
               // Reads .Value, so the timeline must have a selected event before this screen is
               // opened from it.
               Guid eventId = vm.SelectedEventId.Value;
               var evenement = Factory.Singleton.DatabaseManager.Find<Evenement>(eventId);

               InitialDateTime = evenement.DateCreation;

               CurrentDateTime = InitialDateTime;

               // The date text shows the day only, while the old-date label also shows hours and
               // minutes.
               BuildBinding<DateTimePickerViewModel, DateTime>(x => x.CurrentDateTime, date =>
               {
                   CurrentDateText = date.ToString("dd/MM/yyyy");
               }, null);
           });
        }

        public void ValidateInputs()
        {
            // The comparison is strict: a value equal to or later than the current instant keeps
            // the screen open and shows the warning.
            if (CurrentDateTime < DateTime.Now)
            {
                this.Factory.Navigator.PopCurrentView(true);
            }
            else{
                ASUiHelper.ShowWarningDialog("L'heure sélectionnée dépasse l'heure actuelle.");
            }
        }
    }
}
