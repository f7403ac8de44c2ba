// Job tests through the screens: patient list and search, patient card and its edit, the
// timeline's event actions (pin, edit date, delete), vital-sign chart, care acts and custom types,
// notes. Each starts from a new device and a patient "Martin Paul" on its timeline.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Selvolia.Medical.AlbuSoins.App.Synchro;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.AlbuSoinsV2.Synchro;
using Xunit;
using Host = Selvolia.Examples.Program;

namespace Selvolia.Tests
{
    /// <summary>
    /// Base class for the job tests below. It gives them the starting timeline and helpers that
    /// read screen text.
    /// </summary>
    public abstract class PatientTimelineJobTest : AppJobTest
    {
        /// <summary>A new account and a new patient: the patient's timeline, its hints closed.</summary>
        protected static string OnNewPatientTimeline(string _login)
        {
            // Any dialog left open after the patient is created is closed with back, one at a
            // time. The loop ends only when no dialog is shown.
            RegisterAndLogIn(_login);
            CreatePatient("Martin");
            while (AndroidHost.CurrentDialog != null)
                Do("back");
            // The caller must land on the timeline, and the screen text is returned for it to
            // read.
            Assert.Equal("TimelineActivity", Activity);
            return Host.Screen();
        }

        /// <summary>The position of the first row of a list on the screen that begins with this text.</summary>
        protected static int Row(string _screen, string _text)
        {
            // A row is a line of the form "[n] text", with any indent before it; Multiline makes ^
            // and $ match at each line. For example, "  [2] Toilette" begins with "Toilette", so
            // the method gives 2. The match is ordinal and case-sensitive.
            Match row = Regex.Matches(_screen, @"^\s*\[(\d+)\] (.*)$", RegexOptions.Multiline)
                .FirstOrDefault(m => m.Groups[2].Value.StartsWith(_text, StringComparison.Ordinal));
            // On failure the whole screen goes into the message, so the missing row can be seen.
            Assert.True(row != null, "no row \"" + _text + "\" on\n" + _screen);
            return int.Parse(row.Groups[1].Value);
        }

        /// <summary>
        /// Opens the add menu, picks its first element, types the text and saves it with the note
        /// menu item. It returns the screen shown after that.
        /// </summary>
        protected static string AddNote(string _text) =>
            Do("tap btAddElement", "item rvElements 0", "type edtNote " + _text, "menu Enregistrer la note");

        /// <summary>The rows of the timeline list only.</summary>
        protected static string TimelineRows(string _screen) =>
            string.Join("\n", _screen.Split('\n').SkipWhile(l => !l.Contains("rvTimeline (")).Skip(1).TakeWhile(l => l.TrimStart().StartsWith("[")));
    }

    public class PatientListJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void AllPatientsTab_SearchFindsThePatient_WhoseRowOpensTheTimeline()
        {
            OnNewPatientTimeline("job-list@example.org");
            Do("back");
            Assert.Equal("PatientsListActivity", Activity);
            // The first tab shows the example patient but not the new one, and the second tab
            // lists both.
            string recents = Do("item patientsTabs 0");
            Assert.Contains("Exemple Robert", recents);
            Assert.DoesNotContain("Martin Paul", recents);
            string all = Do("item patientsTabs 1");
            Assert.Contains("] Exemple Robert", all);
            Assert.Contains("] Martin Paul", all);
            // The lowercase fragment "mart" leaves only the new patient, at row 0.
            string found = Do("menu Rechercher", "type searchTextView mart");
            Assert.Contains("[0] Martin Paul", found);
            Assert.DoesNotContain("Exemple Robert", found);
            // Tapping that row opens the patient's timeline, whose header shows the name.
            string timeline = Do("item rvPatients 0");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("tvwName (AppCompatTextView) \"Martin Paul\"", timeline);
        }
    }

    public class PatientCardJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void SeePatient_ShowsTheCivilStatus()
        {
            OnNewPatientTimeline("job-card@example.org");
            string card = Do("tap btSeePatient");
            Assert.Equal("SeePatientActivity", Activity);
            Assert.Contains("== SeePatientActivity : Martin Paul", card);
            // The card lists its fields as "label | value".
            Assert.Contains("Nom | Martin Paul", card);
            Assert.Contains("Date de naissance | 12/05/1941", card);
            Assert.Contains("Sécurité sociale | 141057800608416", card);
            Assert.Contains("menu: Modifier le patient", card);
        }

        [Fact]
        public void EditPatient_FromTheCard_ShowsTheNewValuesOnCardAndTimeline()
        {
            OnNewPatientTimeline("job-edit@example.org");
            Do("tap btSeePatient", "menu Modifier le patient");
            Assert.Equal("PatientFormActivity", Activity);
            // Saving the form returns to the card, not to the timeline.
            string card = Do("type edtFirstname Pierre", "type edtCity Lyon", "menu Sauvegarder patient");
            Assert.Equal("SeePatientActivity", Activity);
            Assert.Contains("== SeePatientActivity : Martin Pierre", card);
            Assert.Contains("Nom | Martin Pierre", card);
            Assert.Contains("] Lyon", card);
            // Going back, the timeline header shows the new first name and the city.
            string timeline = Do("back");
            Assert.Contains("tvwName (AppCompatTextView) \"Martin Pierre\"", timeline);
            Assert.Contains("tvwCity (AppCompatTextView) \"Lyon\"", timeline);
        }
    }

    public class TimelineEventJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void PinAnEvent_ShowsItUnderPinned()
        {
            OnNewPatientTimeline("job-pin@example.org");
            AddNote("A surveiller");
            // Pinning puts an "Épinglé" row at 0, with the note right after it at 1.
            string timeline = TimelineRows(Do("tap flTimelinePin"));
            Assert.Matches(@"\[0\] Épinglé\s*\[1\] Note \|[^\n]*A surveiller", timeline);

            // A pulled page whose pin is older than the local one: the local pin stays, and the
            // page's other events are saved all the same.
            var db = Selvolia.Medical.AlbuSoins.App.Factory.Singleton.DatabaseManager;
            Guid patientId = db.GetPatients().Single().PatientId;
            // Builds a synced note one day old, written by another author, and pinned or not as
            // asked.
            Evenement Pulled(bool _pinned) => new Evenement { EvenementId = Guid.NewGuid(), PatientId = patientId, DateCreation = DateTime.Now.AddDays(-1),
                Type = eEvenementType.Note, Description = "note du collègue", AuteurId = Guid.NewGuid(), SyncStatus = eSyncStatus.Synced, IsPinned = _pinned };
            Evenement olderPin = Pulled(true), other = Pulled(false);
            // Wait blocks until the pulled page has been treated, so the checks below see its
            // result.
            new EvenementSynchronizer().TreatPullData(ASSynchronizerManager.BuildTimelineSyncContext(true, false, patientId), new PagedPullInfo<Evenement>(new[] { olderPin, other })).Wait();
            // The older pulled pin does not replace the local pin, and the unpinned pulled event
            // is saved.
            Assert.Equal("A surveiller", db.GetCurrentPinnedEvent(patientId).Description);
            Assert.NotNull(db.Find<Evenement>(other.EvenementId));
        }

        [Fact]
        public void EditTheDateOfAnEvent_MovesItToThatDay()
        {
            OnNewPatientTimeline("job-date@example.org");
            AddNote("Pansement refait");
            // Three days ago, so the note moves under a different day heading.
            DateTime day = DateTime.Today.AddDays(-3);
            string picker = Do("tap flTimelineEdit");
            Assert.Equal("DateTimePickerActivity", Activity);
            // The picker shows today's date, as dd/MM/yyyy, as the old one.
            Assert.Contains("Ancienne date : " + DateTime.Today.ToString("dd/MM/yyyy"), picker);
            // The first tap focuses the field, the second opens its date dialog.
            picker = Do("tap etNewDate", "tap etNewDate", "type date " + day.ToString("dd/MM/yyyy"), "dialog OK");
            Assert.Contains("etNewDate (AppEditText) \"" + day.ToString("dd/MM/yyyy") + "\"", picker);
            // After validating, the first timeline row is the new day's long French heading, made
            // of weekday, day number, month name and year.
            string timeline = TimelineRows(Do("menu Valider"));
            Assert.Equal("TimelineActivity", Activity);
            // That heading must be built with the fr-FR culture to match the screen.
            Assert.Contains("[0] " + day.ToString("dddd d MMMM yyyy", new CultureInfo("fr-FR")), timeline);
            Assert.Contains("Pansement refait", timeline);
        }

        [Fact]
        public void DeleteAnEvent_AfterConfirmation_EmptiesTheTimeline()
        {
            OnNewPatientTimeline("job-delete@example.org");
            AddNote("Erreur de saisie");
            // Deleting asks for confirmation first. Once confirmed, the note is gone and the empty
            // placeholder shows.
            string confirm = Do("tap flTimelineDelete");
            Assert.Contains("dialog: Confirmation", confirm);
            string timeline = Do("dialog Oui, supprimer");
            Assert.DoesNotContain("Erreur de saisie", timeline);
            Assert.Contains("vEmptyPlaceHolder", timeline);
        }
    }

    public class VitalSignChartJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void SeeCharts_ShowsTheTemperatureCurve()
        {
            OnNewPatientTimeline("job-chart@example.org");
            // The third element of the add menu and row 7 of the constant list lead to the
            // Température form, as the chart title checks.
            Do("tap btAddElement", "item rvElements 2", "item rvConstante 7", "type edtSingleValue 37.8", "menu Enregistrer");
            string chart = Do("menu Voir les graphiques");
            Assert.Equal("ConstanteChartActivity", Activity);
            Assert.Contains("== ConstanteChartActivity : Température", chart);
            // Reads the chart view itself: it must have one data set with one entry, whose Y
            // equals 37.8 to three decimal places.
            var line = ((MikePhil.Charting.Charts.LineChart)AndroidHost.FindView("lcConstante")).Data.DataSets.Single();
            Assert.Equal(37.8f, line.Entries.Single().GetY(), 3);
        }
    }

    public class CareActJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void AddCareAct_ShowsOnTheTimeline()
        {
            OnNewPatientTimeline("job-soin@example.org");
            string types = Do("tap btAddElement", "item rvElements 3");
            Assert.Equal("SelectSoinTypeActivity", Activity);
            // Row looks up Toilette's position on the screen instead of relying on a fixed index.
            string timeline = Do("item rvSelectSoinType " + Row(types, "Toilette"));
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("Soin : Toilette", TimelineRows(timeline));
        }

        [Fact]
        public void AddCustomCareActType_EmptyNameRefused_ThenListedAndUsable()
        {
            OnNewPatientTimeline("job-soin-type@example.org");
            // In the care type list, btAddElement opens the new-type form. Saving it with no name
            // shows the error.
            string form = Do("tap btAddElement", "item rvElements 3", "tap btAddElement", "menu Sauvegarder soin");
            Assert.Contains("error \"Saisissez un nom de soin\"", form);
            // The name field here is edtConstanteName, the same id the vital-sign type form uses
            // below.
            string types = Do("type edtConstanteName Pose de bas", "menu Sauvegarder soin");
            Assert.Equal("SelectSoinTypeActivity", Activity);
            string timeline = Do("item rvSelectSoinType " + Row(types, "Pose de bas"));
            Assert.Contains("Soin : Pose de bas", TimelineRows(timeline));
        }
    }

    public class CustomVitalSignJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void AddCustomVitalSignType_ThenAValueOfIt()
        {
            OnNewPatientTimeline("job-const-type@example.org");
            string types = Do("tap btAddElement", "item rvElements 2", "tap btAddElement", "type edtConstanteName Poids", "menu Sauvegarder constante");
            Assert.Equal("SelectConstanteTypeActivity", Activity);
            // The new type's row opens the value form, titled with its name.
            string value = Do("item rvConstante " + Row(types, "Poids"));
            Assert.Contains("== AddConstanteActivity : Poids", value);
            // The saved value shows on the timeline as "Poids : 72".
            string timeline = Do("type edtSingleValue 72", "menu Enregistrer");
            Assert.Contains("Poids : 72", TimelineRows(timeline));
        }
    }

    public class NoteJobTests : PatientTimelineJobTest
    {
        [Fact]
        public void AddNote_ShowsTheTextOnTheTimeline()
        {
            OnNewPatientTimeline("job-note@example.org");
            string form = Do("tap btAddElement", "item rvElements 0");
            Assert.Equal("AddNoteActivity", Activity);
            Assert.Contains("edtNote", form);
            string timeline = TimelineRows(Do("type edtNote Pansement refait ce matin", "menu Enregistrer la note"));
            // The note is at row 1, and its line holds an HH:mm time, the author's name and the
            // text.
            Assert.Matches(@"\[1\] Note \| \d\d:\d\d par Durand Marie \| Pansement refait ce matin", timeline);
        }
    }
}
