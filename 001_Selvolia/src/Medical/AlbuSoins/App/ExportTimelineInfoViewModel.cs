/*
 * Shows export information for a patient's timeline and offers two actions. Continue records that
 * this prompt has been shown, replaces this screen with the export date screen, and removes this
 * screen from the stack before the next one opens. Network opens the network version screen on top
 * of this one. Both commands are built on first access and then reused.
 */
using I18NPortable;
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;
using System;
using System.Windows.Input;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class ExportTimelineInfoViewModel : ViewModel
    {
        ICommand continueCommand;
        ICommand networkCommand;

        public override string ScreenTitle => "exportInfo".Translate();

        public ExportTimelineInfoViewModel()
        {
            AddInitiator<TimelineViewModel>(vm =>
            {
                PatientId = vm.PatientId;
            });
        }

        [JsonProperty]
        public Guid PatientId { get; set; }

        [CommandBinding(UIComponentName = "flContinue")]
        public ICommand ContinueCommand => continueCommand ?? (continueCommand = BuildCommand(() =>
        {
            SettingsHelper.ExportPromShowed = true;
            Factory.Singleton.Navigator.PopCurrentView();
            Factory.Singleton.Navigator.StartView(eViewKind.ExportTimelineDate);
        }));

        [CommandBinding(UIComponentName = "flNetwork")]
        public ICommand NetworkCommand => networkCommand ?? (networkCommand = BuildCommand(() =>
        {
            Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion);
        }));
    }
}
