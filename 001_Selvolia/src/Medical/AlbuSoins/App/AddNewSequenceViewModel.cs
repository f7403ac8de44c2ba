/*
 * Builds a named routine from the events the user selected on a timeline. When opened from the
 * timeline, it copies the selected event ids and the patient id. It keeps only the latest event
 * for each (type, detail, complement) key and renders an HTML recap grouped as note, constantes,
 * soins, wounds and traitements. SetRecap also prepares the reduced events that SaveAndQuit
 * enumerates, so it must run before saving. Saving inserts a Sequence row, then writes one
 * SequenceAssociation per reduced event in a single transaction, and then either closes the screen
 * or opens the sequence recap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DynamicData;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using I18NPortable;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// With opt-in serialization only members marked JsonProperty are serialized, so the filtered
    /// events and recap lines are not persisted and come back only by running SetRecap again.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AddNewSequenceViewModel : AddNewTypeViewModel
    {
        [JsonProperty]
        public Guid PatientId { get; set; }
        /// <summary>
        /// Ids of the Evenement rows chosen on the timeline, matched against EvenementId in
        /// SetRecap.
        /// </summary>
        [JsonProperty]
        public List<Guid> SelectedSequenceItemIds;
        [JsonProperty]
        public Guid SequenceId { get; set; }

        /// <summary>
        /// Deferred query set in SetRecap and enumerated again in SaveAndQuit, so each enumeration
        /// re-runs it against the database.
        /// </summary>
        private IEnumerable<FilteredEvent> filteredEvents;
        /// <summary>
        /// Holds one recap paragraph per non-empty category; SetRecap only ever appends to it.
        /// </summary>
        private List<string> recapAll = new List<string>();
        /// <summary>
        /// Limits the note length in the recap only; the saved association keeps the full
        /// description.
        /// </summary>
        private const int noteMaxSize = 200;

        /// <summary>
        /// Button ids pass through SaveNewType to SaveAndQuit, where they choose the navigation
        /// after saving.
        /// </summary>
        private const int BTN_SAVE = 0;
        private const int BTN_SAVE_AND_DISPENSE = 1;

        public AddNewSequenceViewModel()
        {
            // Copies the selection and patient from the timeline screen, then builds the recap and
            // the reduced event list used for saving.
            AddInitiator<TimelineViewModel>(vm =>
            {
                SelectedSequenceItemIds = vm.SelectedSequenceItemIds;
                PatientId = vm.PatientId;
                SetRecap();
            });
        }

        private void SetRecap()
        {
            DatabaseManager databaseManager = Factory.DatabaseManager;

            var evenements = databaseManager.Table<Evenement>()
                .Where(e => SelectedSequenceItemIds.Contains(e.EvenementId));

            // Keeps one event per key, the one with the latest DateCreation. For example, if two
            // entries exist for the same constante, only the later one is kept.
            filteredEvents = from e in evenements
                                 group e by new { e.Type, e.EvenementDetailId, e.EvenementComplementId } into g
                                 select new FilteredEvent { Type = g.Key.Type, EvenementDetailId = g.Key.EvenementDetailId, EvenementComplementId = g.Key.EvenementComplementId,
                                     Event = g.OrderByDescending(e => e.DateCreation).First() };

            List<string> values = new List<string>();

            // The note text is the description of the first note group; if there is no note, the
            // block is skipped.
            IEnumerable<FilteredEvent> filteredNotes = FilterByType(eEvenementType.rNote, filteredEvents);
            string note = GetLastValue(filteredNotes, null, null);
            if (note != null)
            {
                // A 250-character note becomes its first 200 characters followed by "...".
                if (note.Length > noteMaxSize) note = note.Substring(0, noteMaxSize) + "...";
                recapAll.Add(GetBoldTitle(null, "note".Translate()) + note);
            }

            // Within each category only the first item gets the bold heading. For items A and B, A
            // is prefixed with the heading and B is not.
            var constantes = this.Filter<Constante>(eEvenementType.rConstante, filteredEvents);
            if (constantes.Count() > 0)
            {
                // The same values list is reused for every category, so it is cleared before each
                // one.
                values.Clear();
                foreach (var constante in constantes)
                {
                    string b = GetBoldTitle(constantes.IndexOf(constante), "constantes".Translate());
                    values.Add(b + constante.Nom + " (" + GetLastValue(filteredEvents, constante.Id, null) + ")");
                }
                PopulateRecapAll(values);
            }

            var soins = this.Filter<Soin>(eEvenementType.rSoin, filteredEvents);
            if (soins.Count() > 0)
            {
                values.Clear();
                foreach (var soin in soins)
                {
                    string b = GetBoldTitle(soins.IndexOf(soin), "soins".Translate());
                    values.Add(b + GetLastValue(filteredEvents, soin.Id, null));
                }
                PopulateRecapAll(values);
            }

            // Wounds also come from rSoin events. Filter<Wound> takes their complement ids, while
            // the soin list above takes only events without a complement.
            var wounds = this.Filter<Wound>(eEvenementType.rSoin, filteredEvents);
            if (wounds.Count() > 0)
            {
                values.Clear();
                foreach (var wound in wounds)
                {
                    string b = GetBoldTitle(wounds.IndexOf(wound), "suivisPlaies".Translate());
                    Guid? idSuiviPlaie = GlobalConsts.SuiviPlaiesId;
                    values.Add(b + GetLastValue(filteredEvents, idSuiviPlaie, wound.Id));
                }
                PopulateRecapAll(values);
            }

            var traitements = this.Filter<Traitement>(eEvenementType.rTraitement, filteredEvents);
            if (traitements.Count() > 0)
            {
                values.Clear();
                foreach (var traitement in traitements)
                {
                    string b = GetBoldTitle(traitements.IndexOf(traitement), "treatments".Translate());
                    values.Add(b + GetLastValue(filteredEvents, traitement.Id, null));
                }
                PopulateRecapAll(values);
            }

            // The collected paragraphs are formatted with an HTML double line break argument, and
            // the result is pushed to the bound recap view.
            Recap = recapAll.ToString("<br /><br />");
        }

        /// <summary>
        /// Returns the heading for index null or 0 and null for any later index. Concatenating that
        /// null adds nothing to the item text.
        /// </summary>
        private string GetBoldTitle(int? _index, string _title)
        {
            string title = @"<b>" + _title + @"</b><br />";
            if (_index != null && _index != 0) title = null;
            return title;
        }

        private void PopulateRecapAll(List<string> _values)
        {
            string valuesAsString = _values.ToString(", ");
            recapAll.Add(valuesAsString);
        }

        private IEnumerable<FilteredEvent> FilterByType(eEvenementType _type, IEnumerable<FilteredEvent> _filteredEvents)
        {
            return _filteredEvents.Where(e => e.Type == _type);
        }

        private IEnumerable<Guid?> FilterByComplement(IEnumerable<FilteredEvent> _filteredEvents)
        {
            // Only soin events that carry a complement id yield ids here; these are the wound
            // follow-ups.
            return _filteredEvents.Where(e => e.Type == eEvenementType.rSoin && e.EvenementComplementId.HasValue).Select(e => e.EvenementComplementId);
        }

        /// <summary>
        /// Loads entities of type T whose Id is among the detail ids, or for Wound the complement
        /// ids, of events of the given type. For every other T, events that have a complement are
        /// excluded.
        /// </summary>
        private IEnumerable<T> Filter<T>(eEvenementType _type, IEnumerable<FilteredEvent> _filteredEvents) where T : AuteurEntity<T>, new()
        {
            var newEvents = FilterByType(_type, _filteredEvents);
            List<Guid?> ids = new List<Guid?>();
            if (typeof(T) == typeof(Wound)) ids = FilterByComplement(newEvents).ToList();
            else ids = newEvents.Where(e => !e.EvenementComplementId.HasValue).Select(e => e.EvenementDetailId).ToList();
            var elements = Factory.Singleton.DatabaseManager.Table<T>().Where(e => ids.Contains(e.Id));
            return elements;
        }

        /// <summary>
        /// With no detail id, returns the first event's description, or null when there are no
        /// events. Otherwise Single requires exactly one matching event and throws on zero or
        /// several.
        /// </summary>
        private string GetLastValue(IEnumerable<FilteredEvent> _filteredEvents, Guid? _evenementDetailId, Guid? _evenementComplementId = null)
        {
            string description;

            if (_evenementDetailId == null)
            {
                description = _filteredEvents.FirstOrDefault()?.Event.Description;
                return description;
            }

            Func<FilteredEvent, bool> checkEvent;
            // A wound follow-up is matched on its complement id alone; any other detail must have
            // no complement.
            if (_evenementDetailId == GlobalConsts.SuiviPlaiesId && _evenementComplementId != null)
            {
                checkEvent = e => e.EvenementComplementId == _evenementComplementId;
            }
            else
            {
                checkEvent = e => e.EvenementDetailId == _evenementDetailId.Value && e.EvenementComplementId == null;
            }

            var filteredEvent = _filteredEvents.Where(checkEvent).Single();
            description = filteredEvent.Event.Description;

            // For the TensionArterielleId detail, a stored "120#80" is shown as "120/80".
            if (_evenementDetailId == GlobalConsts.TensionArterielleId)
            {
                description = description.Replace(@"#", @"/");
            }

            return description;
        }

        #region Properties

        private ICommand saveCommand;
        private ICommand saveDispenseCommand;
        private string recap;

        /// <summary>
        /// Both commands are built lazily on first access and then reused; each one passes its
        /// button id to SaveNewType.
        /// </summary>
        [CommandBinding(UIComponentName = "flSave")]
        public ICommand SaveCommand => saveCommand ?? (saveCommand = BuildCommand(() => { SaveNewType(BTN_SAVE); }));

        [CommandBinding(UIComponentName = "flSaveDispense")]
        public ICommand SaveDispenseCommand => saveDispenseCommand ?? (saveDispenseCommand = BuildCommand(() => { SaveNewType(BTN_SAVE_AND_DISPENSE); }));

        [OWPropertyBinding(UIComponentName = "tvwRecap")]
        public string Recap
        {
            get { return recap; }
            set { this.RaiseAndSetIfChanged(ref recap, value); }
        }

        public override string ScreenTitle
        {
            get
            {
                return "addNewRoutine".Translate();
            }
        }

        #endregion

        /// <summary>
        /// Compares the entered name against this patient's existing sequence names
        /// case-insensitively by lowercasing both sides.
        /// </summary>
        protected override bool CheckHasDuplicate()
        {
            string typeName = this.TypeName.ToLower();

            return Factory.Singleton.DatabaseManager.GetSequences(PatientId, null)
            .Where(s => s.Nom.ToLower() == typeName).Any();
        }

        protected override string GetEmptyErrorText()
        {
            return "Saisissez un nom de routine";
        }

        protected override string GetDuplicateErrorText()
        {
            return "Il existe déjà une routine du nom de " + TypeName + ".";
        }

        /// <summary>
        /// The Sequence row is inserted before, and outside, the transaction that writes its
        /// associations. Each association reuses the sequence timestamp.
        /// </summary>
        protected override void SaveAndQuit(int _buttonId)
        {
            SequenceId = Guid.NewGuid();
            var sequence = new Sequence() {
                SequenceId = SequenceId,
                SequenceDt = DateTime.UtcNow,
                PatientId = PatientId,
                Nom = TypeName
            };

            try
            {
                Factory.Singleton.DatabaseManager.Insert(sequence);
            
                Factory.Singleton.DatabaseManager.RunInTransaction(() =>
                {
                    foreach (var filteredEvent in filteredEvents)
                    {
                        var sequenceAssociation = new SequenceAssociation(SequenceId);
                        sequenceAssociation.SequenceAssociationDt = sequence.SequenceDt;

                        // Each reduced event fills one association field according to its type; an
                        // event of any other type sets none of these fields.
                        switch (filteredEvent.Type)
                        {
                            case eEvenementType.rNote:
                                sequenceAssociation.NoteText = filteredEvent.Event.Description; break;
                            case eEvenementType.rTraitement:
                                sequenceAssociation.TraitementId = filteredEvent.EvenementDetailId; break;
                            case eEvenementType.rSoin:
                                // A soin event with the SuiviPlaiesId detail and a complement is
                                // stored as a wound; otherwise it is stored as a soin.
                                if (filteredEvent.EvenementDetailId == GlobalConsts.SuiviPlaiesId && filteredEvent.EvenementComplementId != null)
                                {
                                    sequenceAssociation.WoundId = filteredEvent.EvenementComplementId;
                                    break;
                                }
                                sequenceAssociation.SoinId = filteredEvent.EvenementDetailId; break;
                            case eEvenementType.rConstante:
                                sequenceAssociation.ConstanteId = filteredEvent.EvenementDetailId; break;
                        }

                        Factory.Singleton.DatabaseManager.Insert(sequenceAssociation);
                    }
                });
            }
            catch (Exception ex)
            {
                // Failures are only logged and the navigation below still runs, so the Sequence
                // row can exist without its associations.
                Factory.Singleton.LogManager.AddError(ex);
            }

            // BTN_SAVE closes this screen, and BTN_SAVE_AND_DISPENSE opens the sequence recap
            // instead. Any other id does neither.
            if (_buttonId == BTN_SAVE)
            {
                Factory.Navigator.PopCurrentView(true);
            }
            else if (_buttonId == BTN_SAVE_AND_DISPENSE)
            {
                Factory.Singleton.Navigator.StartView(eViewKind.SequenceRecap, _animate: true, _clearLeftButton: false);
            }
        }
    }
}
