/*
 * Shows the patients with the most recent events, grouped under one date header per day, on top of
 * the list and search logic of PatientsFragmentViewModel. LoadItems reads up to PatientsNb event
 * records and keeps them in PatientsLatestEvents, because UpdateAllSections needs them to find
 * each patient's latest date. UpdateAllSections rebuilds the headers, and UpdateSections removes a
 * header that a deletion has left empty. Any change other than a pure deletion reloads, searches
 * and regroups the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.Mobile.WebApi;
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    [JsonObject(MemberSerialization.OptIn)]
    public class RecentPatientsViewModel : PatientsFragmentViewModel
    {
        private const int PatientsNb = 100;
        /// <summary>
        /// Filled by LoadItems and read by UpdateAllSections, so LoadItems must run first, and each
        /// patient shown must have an entry here.
        /// </summary>
        private List<PatientQueryResult> PatientsLatestEvents;

        public override string ScreenTitle
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// @warning this ctor is needed for deserialization and should not be used
        /// </summary>
        public RecentPatientsViewModel()
        {
        }

        public RecentPatientsViewModel(Action<Guid> _openTimeline, Action<Guid> _editPatient, Action<Guid> _removePatient, Action _loadFinished, Action _onRefreshCommand, bool _showBtEdit)
            : base(_openTimeline, _editPatient, _removePatient, _loadFinished, _onRefreshCommand, _showBtEdit)
        {
            this.AddInitiator<AllPatientsViewModel>();
        }

        /// <summary>
        /// The patients with the most recent events, most recent first.
        /// </summary>
        protected override IEnumerable<PatientListItem> LoadItems()
        {
            PatientsLatestEvents = Factory.DatabaseManager.GetPatientsLatestEvents(PatientsNb);
            // Event records whose patient is no longer in the database are dropped, so fewer than
            // 100 items may come back.
            return PatientsLatestEvents.Select(e => Factory.DatabaseManager.Find<Patient>(e.PatientId))
                .Where(p => p != null)
                .Select(p => new PatientListItem(p))
                .ToList();
        }

        protected override void UpdateAllSections()
        {
            // Starts at MinValue so that the first patient always opens a new section.
            DateTime currentDate = DateTime.MinValue.Date;
            DateTime today = DateTime.Today;
            DateTime yesterday = DateTime.Today.AddDays(-1);
            // Existing header items are filtered out, so repeated calls don't stack headers.
            List<PatientListItem> recentPatients = Patients.Where(p => p.IsContent).ToList();
            for (int i = 0; i < recentPatients.Count; i++)
            {
                // First() throws if a shown patient has no event record; Max.Date keeps only the
                // day, so several events on one day share a header.
                DateTime patientDate = PatientsLatestEvents.First(p => p.PatientId == recentPatients[i].Patient.PatientId).Max.Date;
                if (patientDate != currentDate)
                {
                    string sectionText = "";

                    if (patientDate == today)
                    {
                        sectionText = "aujourd'hui";
                    }
                    else if (patientDate == yesterday)
                    {
                        sectionText = "hier";
                    }
                    else
                    {
                        sectionText = patientDate.ToString(DateFormat.TimelineSection);
                    }

                    recentPatients[i].SectionText = sectionText;

                    // The header is inserted before the patient, which moves to i + 1; the extra
                    // i++ and the loop's own step then go past both. For today, today, three days
                    // ago: headers at 0 and 3, giving H A B H C.
                    recentPatients.Insert(i, new PatientListItem(sectionText));
                    i++;
                    currentDate = patientDate;
                }
            }

            Patients.Clear();
            Patients.AddRange(recentPatients);
        }

        protected override void UpdateSections(int index, bool isDeleted)
        {
            if (isDeleted && index > 0)
            {
                // Removes the header above the deleted row if nothing now follows it, or if
                // another header follows it. From H A H2 B, deleting A (index 1) leaves H H2 B, so
                // H is removed; Count == 1 covers a lone header.
                if (Patients.Count == 1 || ((index == Patients.Count || !Patients[index].IsContent) && !Patients[index - 1].IsContent))
                {
                    Patients.RemoveAt(index - 1);
                }
            }
        }

        public override void ManagePatientsLists(IEnumerable<Patient> toAdd, IEnumerable<Patient> toUpdate, IEnumerable<Patient> toDelete)
        {            
            // A pure deletion goes to the base handling; any add or update reloads from the
            // database instead.
            if (toDelete != null && toAdd == null && toUpdate == null)
            {
                base.ManagePatientsLists(null, null, toDelete);
                return;
            }

            AllPatients.Clear();
            Patients.Clear();
            IEnumerable<PatientListItem> updatedPatients = LoadItems();
            AllPatients.AddRange(updatedPatients);
            // The current LocalSearch is applied again to the reloaded list before sections are
            // rebuilt.
            IEnumerable<PatientListItem> searchResults = DoSearch(updatedPatients, LocalSearch);
            Patients.AddRange(searchResults);
            UpdateAllSections();
            // Placeholder visibility is updated on the UI thread, because this method may be
            // called from another thread.
            Factory.Singleton.UIHelper.RunOnUiThread(() => UpdateEmptyViewsVisibility());
        }
    }
}
