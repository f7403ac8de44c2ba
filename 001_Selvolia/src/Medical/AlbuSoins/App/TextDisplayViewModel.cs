/*
 * Shows a single block of read-only text whose title and content depend on which screen opened it.
 * Each initiator, keyed on the calling view model type, sets the screen title through the UI
 * helper and fills DisplayedText. The timeline case loads an event from the database by the
 * selected id and titles it with the event's creation date.
 */
using System;
using Selvolia.Mobile.Common.Core;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using I18NPortable;
using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class TextDisplayViewModel : ViewModel
    {
        public override string ScreenTitle
        {
            get
            {
                return "textDisplay".Translate();
            }
        }

        public TextDisplayViewModel()
        {
            AddInitiator<SeePatientViewModel>(vm =>
            {
                // The title is set through UIHelper here, so it replaces the fixed translated
                // ScreenTitle for this source.
                Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.SetScreenTitle(vm.SelectedTextTitle);
                DisplayedText = vm.SelectedTextContent;
            });
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.SetScreenTitle(vm.DetailTitle);
                DisplayedText = vm.DetailText;
            });
            AddInitiator<TimelineViewModel>(vm =>
            {
                // Reads SelectedEventId.Value, so the timeline must have an event selected before
                // opening this screen.
                var ev = Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value);
                // Example: an event created on 5 March 2021 gives the title "Note du 05/03/2021".
                Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.SetScreenTitle("Note du "+ev.DateCreation.ToString("dd/MM/yyyy"));
                DisplayedText = ev.Description;
            });
            AddInitiator<SeeTreatmentViewModel>(vm =>
            {
                // The title combines the translated "treatment" label with the treatment name,
                // separated by " : ".
                Factory<Factory, eViewKind, DatabaseManager, LogManager, Guid>.Singleton.UIHelper.SetScreenTitle($"{"treatment".Translate()} : {vm.Name}");
                DisplayedText = vm.Note;
            });
        }

        string displayedText;
        /// <summary>
        /// Setting this raises change notification so the bound view shows the new text.
        /// </summary>
        [TWPropertyBinding(UIComponentName = "tvwDisplayedText")]
        public string DisplayedText {
            get
            {
                return displayedText;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref displayedText, value);
            }
        }

    }
}
