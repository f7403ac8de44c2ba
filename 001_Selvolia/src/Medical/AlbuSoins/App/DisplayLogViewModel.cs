/*
 * Shows the details of one logged error, chosen on DisplayLogsViewModel, in read-only text fields.
 * When the screen opens, the log entry is fetched by its selected id. The patient's full name is
 * resolved only if the entry names a patient, and it stays null if that patient is not found. The
 * fields also show the error date in the error-log date format, labelled device and log
 * identifiers, the message and the stack trace. Each property raises a change notification so the
 * bound text view updates.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using I18NPortable;
using Selvolia.Mobile.Common.Core;
using ReactiveUI;
using ReactiveUI.Legacy;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class DisplayLogViewModel : ViewModel
    {
        string logDate;
        string logDevice;
        string logId;
        string logPatient;
        string logMessage;
        string logStackTrace;

        public override string ScreenTitle => "displayLog".Translate();

        public DisplayLogViewModel()
        {
            AddInitiator<DisplayLogsViewModel>(vm =>
            {
                // SelectedErrorId must have a value here, because .Value is read without checking.
                var log = Factory.Singleton.LogManager.GetLog(vm.SelectedErrorId.Value);
                if(log.PatientId != null)
                {
                    var patient = Factory.Singleton.DatabaseManager.Find<Patient>(log.PatientId.Value);
                    LogPatient = patient?.GetFullName();
                }
                LogDate = log.ErrorDt.ToString(DateFormat.ErrorLog);
                // The device id comes from the settings of this installation, not from the log
                // entry.
                LogDevice = "Device ID : " + SettingsHelper.DeviceId.ToString();
                LogId = "Log ID : " + log.Id.ToString();
                LogMessage = log.ErrorMsg;
                LogStackTrace = log.StackTrace;
            });
        }

        [TWPropertyBinding(UIComponentName = "tvwLogDate")]
        public string LogDate { get => logDate; set => this.RaiseAndSetIfChanged(ref logDate, value); }
        [TWPropertyBinding(UIComponentName = "tvwLogDevice")]
        public string LogDevice { get => logDevice; set => this.RaiseAndSetIfChanged(ref logDevice, value); }
        [TWPropertyBinding(UIComponentName = "tvwLogId")]
        public string LogId { get => logId; set => this.RaiseAndSetIfChanged(ref logId, value); }
        [TWPropertyBinding(UIComponentName = "tvwLogPatient")]
        public string LogPatient { get => logPatient; set => this.RaiseAndSetIfChanged(ref logPatient, value); }
        [TWPropertyBinding(UIComponentName = "tvwLogMessage")]
        public string LogMessage { get => logMessage; set => this.RaiseAndSetIfChanged(ref logMessage, value); }
        [TWPropertyBinding(UIComponentName = "tvwLogStackTrace")]
        public string LogStackTrace { get => logStackTrace; set => this.RaiseAndSetIfChanged(ref logStackTrace, value); }
    }
}
