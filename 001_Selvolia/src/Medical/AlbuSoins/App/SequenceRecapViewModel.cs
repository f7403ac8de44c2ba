/*
 * Shows a recap of a routine's elements, whose taps do nothing, for the patient and routine handed
 * over by SelectSequenceViewModel or AddNewSequenceViewModel. The list is built on the first read
 * of Items, which also loads Matches from the database. The next button hands those Matches to the
 * sequence manager, and the bar button text depends on whether any element isn't a plain Soin. An
 * empty routine instead offers to delete it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SequenceRecapViewModel : ViewModel
    {
        [ListBinding(UIComponentName = "rvTimeline")]
        public AppReactiveList<TimelineItem> Items
        {
            // Built once, on the first read; Matches is set only then, so BtNextClicked and
            // GetRightBarButtonText need Items to have been read first.
            get => items ??
                (items = Factory.Binder.BuildReactiveList(BuildItems(), _ => { }));
        }

        public override string ScreenTitle => "translate:recap".Translate();

        Guid PatientId { get; set; }
        IWithNom[] Matches { get; set; }
        Guid SequenceId { get; set; }

        AppReactiveList<TimelineItem> items;

        public SequenceRecapViewModel()
        {
            this.AddInitiator<SelectSequenceViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                // Value throws if SelectedSequenceId has no value.
                SequenceId = vm.SelectedSequenceId.Value;
            });
            this.AddInitiator<AddNewSequenceViewModel>(vm =>
            {
                PatientId = vm.PatientId;
                SequenceId = vm.SequenceId;
            });
        }

        internal void BtNextClicked()
        {
            // With no entries given, ShowNextView only advances and opens the view for the next
            // element.
            Factory.GetSequenceManager(Matches, PatientId).ShowNextView();
        }

        public string GetRightBarButtonText()
        {
            // 'next' when at least one element's type is not exactly Soin, since such elements get
            // a screen; 'dispense' when every element is a plain care.
            return Matches.Any(m => m.GetType() != typeof(Soin)) ? "translate:next".Translate() : "translate:dispense".Translate();
        }

        private IEnumerable<TimelineItem> BuildItems()
        {
            Matches = Factory.Singleton.DatabaseManager.GetSequenceMatches(SequenceId);
            // An empty routine shows a dialog: No leaves the screen, and Yes deletes the routine
            // and leaves with true.
            if (Matches.Length == 0)
            {
                Factory.Singleton.UIHelper.ShowDialog("translate:oups".Translate(), "Cette routine ne contient aucun élément. Souhaitez-vous la supprimer ?", new DialogButton("translate:no".Translate(), () => Factory.Singleton.Navigator.PopCurrentView()), null, new DialogButton("translate:yesDelete".Translate(), () =>
                {
                    Factory.Singleton.DatabaseManager.Delete<Sequence>(SequenceId);
                    Factory.Singleton.Navigator.PopCurrentView(true);
                }));
                return null;
            }

            var items = new List<TimelineItem>();
            
            // One timeline item per element, in routine order; Soin and Constante items also keep
            // the element id.
            foreach (var m in Matches)
            {
                switch (m.EventType)
                {
                    case eEvenementType.Note:
                        {
                            items.Add(new NoteTimelineItem(m.Nom));
                            break;
                        }
                    case eEvenementType.Traitement:
                        {
                            items.Add(new TraitementTimelineItem(m.Nom));
                            break;
                        }
                    case eEvenementType.Soin:
                        {
                            items.Add(new SoinTimelineItem(m.Nom, m.Id));
                            break;
                        }
                    case eEvenementType.Constante:
                        {
                            items.Add(new ConstanteTimelineItem(m.Nom, m.Id));
                            break;
                        }
                    case eEvenementType.Memo:
                    case eEvenementType.Photo:
                    case eEvenementType.Sequence:
                        // Memo, Photo and Sequence elements are rejected with an exception.
                        throw new InvalidOperationException("Les mémos, photos et routines ne sont pas censés être utilisés dans les routines.");
                    default:
                        throw new InvalidEnumException<eEvenementType>(m.EventType);
                }
            }
            return items;
        }
    }
}
