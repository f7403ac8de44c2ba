/*
 * Runs the app's database queries and view models directly, with no screen drawn. Each test seeds
 * patients and events through the base class, calls a query or a view model method, then checks
 * the rows returned, the stored sync status, or the navigation calls and dialogs that were
 * collected. ScreenTestBase opens the patients list and the timeline the way navigation does, and
 * waits for background loading to finish before any assertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Plugin.InAppBilling;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using Xunit;
using DbVersion = Selvolia.Medical.AlbuSoinsV2.Objects.Version;

namespace Selvolia.Tests
{
    /// <summary>
    /// The class joins the shared xUnit collection, so xUnit does not run these tests in parallel
    /// with the other tests of that collection.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class DatabaseManagerQueryTests : ScreenTestBase
    {
        [Fact]
        public void GetPatientsHidesDeletedPatientsAndTheSampleUnlessAsked()
        {
            // There are four patients: one active, one in each deleted sync status, and the
            // sample. GetPatients() keeps only the first; GetPatients(true) adds the sample but
            // still leaves out both deleted ones.
            var active = AddPatient("Martin");
            AddPatient("Supprimé", eSyncStatus.DeletedToUpdate);
            AddPatient("Effacé", eSyncStatus.DeletedUpdated);
            AddPatient("Exemple", eSyncStatus.Desynchronized, GlobalConsts.PatientSampleId);

            Assert.Equal(new[] { active.PatientId }, Db.GetPatients().Select(p => p.PatientId));
            Assert.Equal(new[] { active.PatientId, GlobalConsts.PatientSampleId }.OrderBy(g => g), Db.GetPatients(true).Select(p => p.PatientId).OrderBy(g => g));
        }

        [Fact]
        public void DeletingAnEventOnlyMarksItAndHidesItFromThePatientsEvents()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            var deleted = AddEvent(patientId, Day.AddHours(9));
            var kept = AddEvent(patientId, Day.AddHours(10));
            AddEvent(AddPatient("Durand").PatientId, Day.AddHours(11));

            // Deletion is soft. The row stays with status DeletedToUpdate and the default query
            // hides it. The query with its third argument true returns both of this patient's
            // events, but not the other patient's event.
            Db.DeleteEvenement(deleted.EvenementId);

            Assert.Equal(new[] { kept.EvenementId }, Db.GetEvenements(patientId).Select(e => e.EvenementId));
            Assert.Equal(eSyncStatus.DeletedToUpdate, Db.Find<Evenement>(deleted.EvenementId).SyncStatus);
            Assert.Equal(2, Db.GetEvenements(patientId, null, true).Count);
        }

        [Fact]
        public void PinningAnEventUnpinsThePatientsPreviousOne()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            var first = AddEvent(patientId, Day.AddHours(9));
            var second = AddEvent(patientId, Day.AddHours(10));
            var otherPatientsPin = AddEvent(AddPatient("Durand").PatientId, Day.AddHours(11), eSyncStatus.Synced, true);

            // Only one pin is kept per patient. Pinning second after first clears first's flag and
            // marks second Updated, while another patient's pin stays current.
            first.PinInDb(true);
            second.PinInDb(true);

            Assert.Equal(second.EvenementId, Db.GetCurrentPinnedEvent(patientId).EvenementId);
            Assert.False(Db.Find<Evenement>(first.EvenementId).IsPinned);
            Assert.Equal(eSyncStatus.Updated, Db.Find<Evenement>(second.EvenementId).SyncStatus);
            Assert.Equal(otherPatientsPin.EvenementId, Db.GetCurrentPinnedEvent(otherPatientsPin.PatientId).EvenementId);
        }
    }

    /// <summary>Screens: view models created after the singleton and opened as the navigation does.</summary>
    public abstract class ScreenTestBase : AppTestBase
    {
        /// <summary>
        /// Computed once per run, four days back. Every event time is an offset within that day or
        /// the day before, so the section labels can be derived from it.
        /// </summary>
        protected static readonly DateTime Day = DateTime.Today.AddDays(-4);

        protected PatientsListViewModel OpenPatientsList()
        {
            var list = new PatientsListViewModel();
            // Waits until both child lists stop loading and the UI is idle, so that assertions
            // never race the background load.
            WaitFor(() => !list.AllPatientsVm.Loading && !list.RecentPatientsVm.Loading && F.Ui.Idle);
            return list;
        }

        protected TimelineViewModel OpenTimeline(PatientsListViewModel _list, Guid _patientId)
        {
            // An author row for the current user id is inserted first. The list is then asked to
            // open the timeline, and the new view model is opened with the list as its source.
            Db.Insert(new Auteur { AuteurId = SettingsHelper.UserId, Nom = "Infirmière", Prenom = "Claire" });
            _list.OpenPatientTimeline(_patientId);
            return Open(new TimelineViewModel(), _list);
        }

        /// <summary>
        /// Builds one array with null for each section header and the event id for each event row,
        /// so a single Equal checks both the order and the section breaks.
        /// </summary>
        protected static Guid?[] Rows(TimelineViewModel _timeline) => _timeline.Items.Select(i => i.IsSection ? (Guid?)null : i.EventId).ToArray();
    }

    [Collection(AppCollection.Name)]
    public class ScreenQueryTests : ScreenTestBase
    {
        [Fact]
        public void PatientListAfterAPullOfMoreThanTwentyPatients_HoldsEachOnceInNameOrder()
        {
            // Martin is renamed Durand after the list has loaded and is passed as an update,
            // alongside 21 pulled patients, Patient A to Patient U. Both lists must hold Bernard,
            // Durand, then A to U, each once.
            var renamed = AddPatient("Martin");
            AddPatient("Bernard");
            var list = OpenPatientsList();
            var pulled = Enumerable.Range(0, 21).Select(i => AddPatient("Patient " + (char)('A' + i))).ToList();
            renamed.Nom = "Durand";
            Db.Update(renamed);

            list.AllPatientsVm.ManagePatientsLists(pulled, new[] { renamed }, null);

            var expected = new[] { "Bernard", "Durand" }.Concat(pulled.Select(p => p.Nom));
            Assert.Equal(expected, list.AllPatientsVm.Patients.Select(i => i.Patient.Nom));
            Assert.Equal(expected, list.AllPatientsVm.AllPatients.Select(i => i.Patient.Nom));
        }

        [Fact]
        public void TimelineListsThePatientsEventsByDayWithThePinnedOneOnTop()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            var older = AddEvent(patientId, Day.AddDays(-1).AddHours(10));
            var morning = AddEvent(patientId, Day.AddHours(9), eSyncStatus.Synced, true);
            var evening = AddEvent(patientId, Day.AddHours(18));
            AddEvent(patientId, Day.AddHours(12), eSyncStatus.DeletedToUpdate);
            AddEvent(AddPatient("Durand").PatientId, Day.AddHours(11));

            var timeline = OpenTimeline(OpenPatientsList(), patientId);

            Assert.Equal(patientId, timeline.PatientId);
            // Traced: the pin section, the pinned 09:00 event, Day's section, its 18:00 event,
            // then its 09:00 event again, then the previous day's section and its 10:00 event. The
            // deleted 12:00 event and Durand's event never appear.
            Assert.Equal(new Guid?[] { null, morning.EvenementId, null, evening.EvenementId, morning.EvenementId, null, older.EvenementId }, Rows(timeline));
            Assert.True(timeline.Items[0].IsPinSection);
            Assert.Equal(Day.ToString(DateFormat.TimelineSection), timeline.Items[2].EventName);
            Assert.Equal(Day.AddDays(-1).ToString(DateFormat.TimelineSection), timeline.Items[5].EventName);
        }

        [Fact]
        public void PatientCapExportAndShareLeadToTheNetworkVersionScreenUntilAPurchase()
        {
            // With 19 patients the form opens. After the 20th is added, a click only shows the
            // too-many-patients dialog. Its positive button, the export and the share each start
            // the network version screen.
            var patients = Enumerable.Range(1, 19).Select(i => AddPatient("Patient " + i)).ToList();
            var list = OpenPatientsList();
            list.PatientFormClicked();
            Assert.Equal(new[] { "Start PatientForm" }, F.Nav.Calls);
            AddPatient("Patient 20");
            var timeline = OpenTimeline(list, patients[0].PatientId);
            F.Nav.Calls.Clear();

            list.PatientFormClicked();
            Assert.Empty(F.Nav.Calls);
            var popup = F.Ui.Dialogs.Last();
            Assert.Equal("discoverNetworkVersionFeatureTooManyPatients".Translate(GlobalConsts.SoftwareName), popup.Text);
            popup.Positive.ButtonAction();
            timeline.ExportPatient();
            timeline.SharePatient();
            Assert.Equal(new[] { "Start NetworkVersion", "Start NetworkVersion", "Start NetworkVersion" }, F.Nav.Calls);
            Assert.False(timeline.ContainerEnabled);

            // The test records its own purchase and restores it, then polls HasNetworkVersion
            // before checking that the form and the export now open normally.
            InAppBillingTestHooks.RecordPurchase(TestInAppManager.Product);
            F.InAppManager.RestoreNetworkVersion(() => F.InAppManager.OnPurchaseSuccess("restauré"));
            WaitFor(() => SettingsHelper.HasNetworkVersion);
            F.Nav.Calls.Clear();
            list.PatientFormClicked();
            timeline.ExportPatient();
            Assert.Equal(new[] { "Start PatientForm", "Start ExportTimelineInfo" }, F.Nav.Calls);
        }

        [Fact]
        public void RoutineWithACareBeforeItsTreatment_DispensesOnTheTreatmentScreen_AndBackReturnsToTheWound()
        {
            Guid patientId = AddPatient("Martin").PatientId;
            var routine = F.GetSequenceManager(new IWithNom[] { new Wound { WoundId = Guid.NewGuid(), Nom = "Plaie" },
                new Soin { SoinId = Guid.NewGuid(), Nom = "Toilette" }, new Traitement { TraitementId = Guid.NewGuid(), Nom = "Doliprane" } }, patientId);
            // The routine has a wound, a care and a treatment. The second step, given the recorded
            // event, goes straight to the treatment screen and ends on the last element.
            // OnDestroyed then resets Index to 0 and empties Events.
            routine.ShowNextView();
            routine.ShowNextView(new[] { new Evenement { EvenementId = Guid.NewGuid() } });   // the wound saved, the care recorded on the way

            Assert.Equal(new[] { "Start AddSuiviPlaies", "Start SelectTreatment" }, F.Nav.Calls);
            Assert.True(routine.CurrentIsLastElement());
            routine.OnDestroyed();
            Assert.Equal(0, routine.Index);
            Assert.Empty(routine.Events);
        }
    }
}
