/*
 * Walks a patient through a routine, an array of elements such as notes, treatments, cares and
 * constants, one screen at a time, and collects the entries each screen produces. ShowNextView
 * adds the current step's entries, advances Index and opens the view for the next element, or
 * saves everything once the end is reached. A care that is not a Wound gets an entry built
 * automatically and is stepped over by a recursive call. OnDestroyed rolls back the last step when
 * the user goes back, using the last step's counters. Wounds added along the way are stored with
 * the entries at save time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SequenceManager
    {
        private int lastAddedEventsCount; // Sert à "dépiler" les éléments ajoutés à l'ensemble de soins courant et non encore sauvegardés, pour la fonction de "retour arrière" sur Android
        /// <summary>
        /// Number of elements Index moved forward on the last step; it is more than one after the
        /// treatments screen or after cares created automatically.
        /// </summary>
        private int lastIncrementCount;
        /// <summary>
        /// Set when a save throws, so that ShowNextView undoes the step it was running.
        /// </summary>
        private bool saveFailed;

        public IWithNom[] Matches { get; }
        public int Index { get; private set; }
        public List<Evenement> Events { get; private set; }
        public Guid PatientId { get; private set; }
        /// <summary>
        /// Wounds collected during the routine; they are inserted and set back to null when saved.
        /// </summary>
        List<Wound> Wounds { get; set; }

        public SequenceManager(IWithNom[] _matches, Guid _patientId)
        {
            Matches = _matches ?? throw new NullReferenceException("_matches doit être valorisé.");
            PatientId = _patientId;
            // -1 means no element has been shown yet; a first ShowNextView without entries moves
            // to 0.
            Index = -1;
        }

        public void OnDestroyed()
        {
            // Nothing is undone at Index 0 or -1, so going back from the first element keeps the
            // state.
            if (Index > 0)
            {
                // Example: after a treatment step that added 3 entries, Index moves back by the
                // number of treatments and the last 3 entries are dropped.
                Index -= lastIncrementCount;
                Events?.RemoveRange(Events.Count() - lastAddedEventsCount, lastAddedEventsCount);
                // Reset to 1, so a second back press undoes a single element and a single entry
                // rather than repeating the larger last step.
                lastAddedEventsCount = 1;
                lastIncrementCount = 1;

                // After moving back, if the element now current is a Wound, the most recently
                // added wound is dropped.
                if(GetCurrentElement()?.GetType() == typeof(Wound) && Wounds != null)
                {
                    this.Wounds.Remove(this.Wounds.Last());
                }
            }
        }

        private void AddEvents(IEnumerable<Evenement> _events)
        {
            if (_events != null)
            {
                Events = Events ?? new List<Evenement>();
                Events.AddRange(_events);
                // Remembers the size of this batch so OnDestroyed can drop it; a null batch leaves
                // both the list and the count unchanged.
                lastAddedEventsCount = _events.Count();
            }
        }

        public void AddWound(Wound _w)
        {
            if(_w != null)
            {
                this.Wounds = this.Wounds ?? new List<Wound>();
                this.Wounds.Add(_w);
            }
        }

        public IWithNom GetCurrentElement()
        {
            // Before the first step there is no current element, so null is returned.
            if (Index <= -1)
            {
                return null;
            }
            return Matches[Index];
        }

        /// <summary>
        /// Treatments share one screen, so they count as one element, and plain cares before them
        /// have no screen. Example: a note, 2 plain cares and 3 treatments give 5 + 1 - 3 = 3, so the
        /// last element is the first treatment, at Index 3.
        /// </summary>
        public bool CurrentIsLastElement()
        {
            // This is at least 1, so with no treatments the result is the index of the last
            // element whose type isn't Soin.
            var numberTreatments = Math.Max(GetTreatments().Count(), 1);
            var numberWithoutCares = Array.FindLastIndex(Matches, m => m.GetType() != typeof(Soin)) + 1 - numberTreatments;
            return Index == numberWithoutCares;
        }

        public IEnumerable<Guid> GetTreatments()
        {
            // Ids of the elements typed Traitement, in routine order.
            return Matches.Where(m => m.EventType == eEvenementType.Traitement).Select(m => m.Id);
        }

        /// <summary>
        /// Stamps creation dates backwards from now, one millisecond apart, so the entry added
        /// first gets the latest date. Example: three entries get now, now minus 1 ms and now minus
        /// 2 ms.
        /// </summary>
        private void OrderEventsByEditingDateCreation()
        {
            if (Events.Count() > 0)
            {
                var maxTimeStamp = DateTime.Now;
                var i = 0;
                foreach (var evt in Events)
                {
                    evt.DateCreation = maxTimeStamp.AddMilliseconds(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Inserts wounds and then entries, reports how many entries were added, and returns to the
        /// timeline. Any exception sets saveFailed and shows an error instead of navigating. Wounds
        /// are cleared right after their insert, so a retry after a failed entry insert inserts
        /// only the entries.
        /// </summary>
        private void SaveAndPopToTimeline()
        {
            try
            {
                if(Wounds != null)
                {
                    Factory.Singleton.DatabaseManager.InsertAll(Wounds);
                    Wounds = null;
                }

                if (Events != null)
                {
                    OrderEventsByEditingDateCreation();
                    Factory.Singleton.DatabaseManager.InsertAll(Events);
                }
                var count = Events?.Count() ?? 0;
                if (count >= 1)
                {
                    var text = count == 1 ? "Un élément a été ajouté !" : $"{count} élements ont été ajoutés !";
                    Factory.Singleton.UIHelper.ShowInfoNotModal(text);
                }
                Factory.Singleton.Navigator.PopToView(eViewKind.Timeline);
            }
            catch (Exception ex)
            {
                Factory.Singleton.LogManager.AddError(ex);
                saveFailed = true;
                Factory.Singleton.UIHelper.ShowError("translate:errorSavingRoutine".Translate() + ex.ToString());
            }
        }

        private void ShowNextView(Evenement _event)
        {
            // Wraps a single entry in an array; null is passed on as null, so no entries are
            // added.
            ShowNextView(_event == null ? null : new Evenement[] { _event });
        }

        public void ShowNextView(IEnumerable<Evenement> _events = null)
        {
            int incrementCount = 1;
            // A failed save undoes this step, so that pressing next again adds its entries once.
            int indexBefore = Index, countBefore = Events?.Count ?? 0, addedBefore = lastAddedEventsCount, stepBefore = lastIncrementCount;
            // Cleared on each call; a save in this call, or in a nested call made for a care, can
            // set it.
            saveFailed = false;

            // Gestion du cas particulier des traitements (une seule vue pour plusieurs éléments)
            if (_events != null && this.GetCurrentElement().EventType == eEvenementType.Traitement)
            {
                incrementCount = GetTreatments().Count();
            }

            // Example: with 4 elements, Index 3 and a step of 1, the sum is 4 and the routine
            // ends.
            if (Index + incrementCount == Matches.Length) // Si on est arrivés à la fin
            {
                AddEvents(_events);
                // With nothing collected, the user is asked before leaving; Yes still calls
                // SaveAndPopToTimeline, which then inserts only wounds and shows no count.
                if (Events == null || Events.Count() == 0)
                {
                    Factory.Singleton.UIHelper.ShowDialog("translate:oups".Translate(), "Aucun élément n'a été sélectionné. Souhaitez-vous abandonner et revenir au dossier de soins du patient ?", new DialogButton("translate:no".Translate()), null, new DialogButton("translate:yesQuit".Translate(), () => SaveAndPopToTimeline()));
                }
                else
                {
					SaveAndPopToTimeline();
				}
            }
            else
            {
                AddEvents(_events);
                Index += incrementCount;
                // Records this step's size for OnDestroyed.
                lastIncrementCount = incrementCount;
                var currentMatch = GetCurrentElement();
                bool gotoTreatment = false;   // Permet de n'afficher la sélection des traitements qu'à un seul endroit de la routine

                eViewKind? viewKind = null;
                switch (currentMatch.EventType)
                {
                    case eEvenementType.Note:
                        {
                            viewKind = eViewKind.AddNote;
                            break;
                        }
                    case eEvenementType.Traitement:
                        {
                            if (!gotoTreatment)
                            {
                                viewKind = eViewKind.SelectTreatment;
                                gotoTreatment = true;
                            }
                            break;
                        }
                    case eEvenementType.Soin:
                        {
                            // A Wound is a care with its own screen.
                            if (currentMatch.GetType() == typeof(Wound))
                            {
                                viewKind = eViewKind.AddSuiviPlaies;
                            }
                            else
                            {
                                // Other cares have no screen: an entry is built here and handed to
                                // a recursive call, which adds it and moves on to the element
                                // after it.
                                var evt = new Evenement()
                                {
                                    EvenementId = Guid.NewGuid(),
                                    Description = currentMatch.Nom,
                                    DateCreation = DateTime.Now,
                                    Type = eEvenementType.Soin,
                                    PatientId = this.PatientId,
                                    EvenementDetailId = currentMatch.Id,
                                    SyncStatus = eSyncStatus.InsertedInMobile,
                                    AuteurId = SettingsHelper.UserId,
                                };
                                // The recursive call overwrites both counters with its own step.
                                // Adding the saved values back makes one back press undo this care
                                // together with the step that led to it. Example: a step adding 1
                                // entry followed by one automatic care leaves 2 entries and 2
                                // elements to undo.
                                var addedCount = lastAddedEventsCount;
                                var stepCount = lastIncrementCount;
                                ShowNextView(evt);
                                lastAddedEventsCount += addedCount;
                                lastIncrementCount += stepCount;
                            }
                            break;
                        }
                    case eEvenementType.Constante:
                        {
                            viewKind = eViewKind.AddConstante;
                            break;
                        }
                    default:
                        // Any other type stops the routine with an exception.
                        throw new InvalidEnumException<eEvenementType>(currentMatch.EventType);
                }
                if (viewKind.HasValue)
                {
                    Factory.Singleton.Navigator.StartView(viewKind.Value, false, false, true, true);
                }
            }

            // Restores the state captured at entry and drops every entry added since, including
            // those added by nested calls, so the next attempt starts from the same step.
            if (saveFailed)
            {
                Index = indexBefore;
                lastAddedEventsCount = addedBefore;
                lastIncrementCount = stepBefore;
                Events?.RemoveRange(countBefore, Events.Count - countBefore);
            }
        }
    }
}
