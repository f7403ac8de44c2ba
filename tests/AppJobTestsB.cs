// Job tests (B): wound follow-up, photo, voice memo, treatments, routines and the patient's
// signature, each typed at the host as a nurse would use the screens, from a new device.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Xunit;

namespace Selvolia.Tests
{
    /// <summary>Helpers of these jobs: a patient's timeline without its first-visit tutorials.</summary>
    public abstract class AppJobTestB : AppJobTest
    {
        /// <summary>Registers, logs in and creates a patient; the two timeline tutorials are dismissed.</summary>
        protected static string OpenTimeline(string _login)
        {
            RegisterAndLogIn(_login);
            CreatePatient("Martin");
            // Do with no commands returns the screen as it is, dialogs included.
            string timeline = Do();
            // Back is pressed while a dialog is open, at most three times, so a dialog that never
            // closes cannot loop forever; the assertion after it then catches a dialog that is
            // still open.
            for (int i = 0; i < 3 && AndroidHost.CurrentDialog != null; i++)
                timeline = Do("back");
            Assert.Equal("TimelineActivity", Activity);
            Assert.DoesNotContain("dialog:", timeline);
            return timeline;
        }

        /// <summary>The user's files on the device (database, memos, signatures).</summary>
        protected static string[] DeviceFiles(string _pattern) =>
            Directory.GetFiles(Environment.GetEnvironmentVariable("HOME"), _pattern, SearchOption.AllDirectories);
    }

    public class WoundFollowUpJobTests : AppJobTestB
    {
        [Fact]
        public void WoundFollowUp_LocationStateStageCleaningBandage_ShowsOnTheTimelineAndInItsDetail()
        {
            OpenTimeline("job-wound@example.org");
            // Row 3 of the elements, then row 4 of the care types, open the wound follow-up form.
            // Its row [1] starts as "Non renseigné".
            string form = Do("tap btAddElement", "item rvElements 3", "item rvSelectSoinType 4");
            Assert.Equal("AddSuiviPlaiesActivity", Activity);
            Assert.Contains("[1] Non renseigné", form);

            // Tapping the chest on the body figure fills the location field before the dialog is
            // confirmed.
            Do("item rvSuiviPlaies 1", "tap vManTorse");                          // location: the chest
            Assert.Contains("etLocation (AppCompatEditText) \"Poitrine\"", Do());
            form = Do("menu OK");
            Assert.Contains("[1] Poitrine", form);
            Assert.Contains("[1] Poitrine", Do("item rvSuiviPlaies 1", "menu OK"));   // reopened and closed: still the front
            // Two picks in one dialog become two form rows, here [3] and [4], so later row numbers
            // move down by one.
            form = Do("item rvSuiviPlaies 3", "item rvEnums 0", "item rvEnums 3", "menu OK");   // stage: redness, fibrin
            Assert.Contains("[3] Rougeur", form);
            Assert.Contains("[4] Fibrine", form);
            // The state picks at rows 3 and 6 show as form rows [6] and [7], because of the row
            // added by the stage.
            form = Do("item rvSuiviPlaies 5", "item rvState 3", "item rvState 6", "type etDetail Plaie propre", "menu OK");
            Assert.Contains("[6] Exsudat : Moyen", form);                         // state: exudate and smell
            Assert.Contains("[7] Odeur", form);
            form = Do("item rvSuiviPlaies 9", "item rvEnums 1", "menu OK");       // cleaning: water
            Assert.Contains("[9] Eau", form);
            form = Do("item rvSuiviPlaies 11", "item rvEnums 2", "type etDetail Compresse", "menu OK");   // bandage: alginate
            Assert.Contains("[11] Alginate", form);

            // Saving returns to the timeline, and the wound's location is shown in the element's
            // title.
            string timeline = Do("menu Enregistrer");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("Soin : Plaie (Poitrine)", timeline);
            string detail = Do("item rvTimeline 1");
            Assert.Equal("AddSuiviPlaiesActivity", Activity);
            // Each value is matched after "] " so that it must appear in a list row and not only
            // in an edit field.
            foreach (string text in new[] { "Poitrine", "Rougeur", "Fibrine", "Exsudat : Moyen", "Odeur", "Plaie propre", "Eau", "Alginate", "Compresse" })
                Assert.Contains("] " + text, detail);
            // A saved follow-up opens without its save menu.
            Assert.DoesNotContain("menu: Enregistrer", detail);                   // read only
        }
    }

    public class PhotoJobTests : AppJobTestB
    {
        [Fact]
        public void AddPhoto_FromADevicePicture_ThenViewIt()
        {
            OpenTimeline("job-photo@example.org");
            // A picture on the device: the media store lists it in the picker, newest first.
            string pictures = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Android.OS.Environment.DirectoryPictures);
            string picture = Path.Combine(pictures, "job-photo-" + Guid.NewGuid().ToString("N") + ".png");
            Directory.CreateDirectory(pictures);
            // The bytes are decoded from the Base64 text and written as a .png file.
            File.WriteAllBytes(picture, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            // The finally block deletes the picture even when an assertion fails.
            try
            {
                string picker = Do("tap btAddElement", "item rvElements 4");
                Assert.Equal("PhotoPickerActivity", Activity);
                // The picker lists the camera first, so the picture's presence is checked through
                // row [1].
                Assert.Contains("[1] ", picker);                                  // the camera, then the picture
                Do("item rvPhotoPicker 1");
                Assert.Equal("AddPhotoActivity", Activity);
                string timeline = Do("type edtDescription Escarre talon", "type edtTag talon", "menu Sauvegarder photo");
                Assert.Equal("TimelineActivity", Activity);
                Assert.Contains("Photo | ", timeline);
                Assert.Contains("| Escarre talon", timeline);

                string shown = Do("item rvTimeline 1");
                Assert.Equal("DisplayPictureActivity", Activity);
                Assert.Contains("tvPictureComments (AppCompatTextView) \"Escarre talon", shown);
                Assert.DoesNotContain("dialog:", shown);
            }
            finally { File.Delete(picture); }
        }
    }

    public class VoiceMemoJobTests : AppJobTestB
    {
        [Fact]
        public void VoiceMemo_RecordStopPlay_SavedThenPlayedFromTheTimeline()
        {
            OpenTimeline("job-memo@example.org");
            string memo = Do("tap btAddElement", "item rvElements 1");
            Assert.Equal("MemoActivity", Activity);
            // "disabled" after the button's name shows that re-recording is unavailable before
            // recording and during it.
            Assert.Contains("buttonMemoNewRecord (AppButton) disabled", memo);
            Assert.Contains("buttonMemoNewRecord (AppButton) disabled", Do("tap flRecordMemo"));   // recording
            memo = Do("tap flRecordMemo");                                         // stopped: the memo can be replayed or redone
            // Here the line ends right after "(AppButton)", with no "disabled", so the button is
            // enabled once recording stops.
            Assert.Contains("buttonMemoNewRecord (AppButton)" + Environment.NewLine, memo);
            // Stopping the recording leaves exactly one .m4a file under HOME.
            Assert.Single(DeviceFiles("*.m4a"));
            memo = Do("tap flRecordMemo", "type edtMemoDescription Douleur genou"); // played to its end
            Assert.Contains("buttonMemoNewRecord (AppButton)" + Environment.NewLine, memo);
            Assert.DoesNotContain("dialog:", memo);
            Assert.Contains("buttonMemoNewRecord (AppButton)" + Environment.NewLine,
                Do("tap buttonMemoNewRecord", "dialog Oui", "tap flRecordMemo")); // overwritten: the first file goes
            Assert.Single(DeviceFiles("*.m4a"));

            string timeline = Do("menu Sauvegarder mémo");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("Mémo vocal | ", timeline);
            Assert.Contains("| Douleur genou", timeline);
            // Tapping a memo row plays it in place, so the activity stays on the timeline.
            timeline = Do("item rvTimeline 1");                                  // plays the saved memo
            Assert.Equal("TimelineActivity", Activity);
            Assert.DoesNotContain("dialog:", timeline);
            Assert.Single(DeviceFiles("*.m4a"));
        }
    }

    public class TreatmentJobTests : AppJobTestB
    {
        [Fact]
        public void Treatment_NewEditSeeThenDispense_ShowsOnTheTimeline()
        {
            OpenTimeline("job-treatment@example.org");
            string list = Do("tap btAddElement", "item rvElements 5");
            Assert.Equal("SelectTreatmentActivity", Activity);
            // The select screen shows its reminder as a snackbar.
            Assert.Contains("snackbar: Consultez toujours l'ordonnance", list);

            // Saving an empty form is refused with an error on the name field, and the app stays
            // on the form.
            string form = Do("tap fab", "menu Enregistrer");
            Assert.Equal("NewTreatmentActivity", Activity);
            Assert.Contains("error \"Le nom du traitement n'est pas renseigné.\"", form);
            list = Do("type etName Doliprane", "type etDosage 500 mg", "type etQuantity 2", "type etForme comprimés",
                "tap vMorning", "tap tvAllDays", "menu Enregistrer");
            Assert.Equal("SelectTreatmentActivity", Activity);
            // The row is built as name, dosage "x" quantity, then form, then times of day and
            // days.
            Assert.Contains("[0] Doliprane 500 mg x 2 - comprimés | Matin - Tous les jours", list);

            string seen = Do("tap treatmentSeeButton");                         // the row's "see" action
            Assert.Equal("SeeTreatmentActivity", Activity);
            Assert.Contains("tvTreatmentDosage (AppCompatTextView) \"500 mg x 2 - comprimés\"", seen);
            form = Do("menu Modifier");
            Assert.Equal("NewTreatmentActivity", Activity);
            Assert.Contains("etName (AppCompatEditText) \"Doliprane\"", form);
            // Editing from the see screen returns to that screen, and adding the evening marks
            // vEvening as selected.
            seen = Do("type etDosage 1 g", "tap vEvening", "menu Enregistrer");
            Assert.Equal("SeeTreatmentActivity", Activity);
            Assert.Contains("tvTreatmentDosage (AppCompatTextView) \"1 g x 2 - comprimés\"", seen);
            Assert.Contains("vEveningSelected", seen);

            // Only after a row is selected does the list offer the Dispenser menu.
            list = Do("back", "item rvTreatments 0");                            // selected: it can be dispensed
            Assert.Contains("[0] Doliprane 1 g x 2 - comprimés | Matin et soir - Tous les jours", list);
            Assert.Contains("menu: Dispenser", list);
            string timeline = Do("menu Dispenser");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("Traitement : Doliprane 1 g", timeline);
        }
    }

    public class RoutineJobTests : AppJobTestB
    {
        [Fact]
        public void Routine_CreatedFromTheTimeline_ThenRun()
        {
            OpenTimeline("job-routine@example.org");
            // A note and a vital sign are added first, so that the timeline has two elements a
            // routine can be built from.
            Do("tap btAddElement", "item rvElements 0", "type edtNote Patient calme", "menu Enregistrer la note",
                "tap btAddElement", "item rvElements 2", "item rvConstante 7", "type edtSingleValue 37.8", "menu Enregistrer");

            // In picking mode the add button is hidden, and Suivant appears only once an element
            // is picked.
            string picking = Do("menu Créer une routine");
            Assert.DoesNotContain("btAddElement", picking);
            Assert.DoesNotContain("menu: Suivant", picking);
            // Rows 1 and 2 are the two elements that were just added.
            picking = Do("item rvTimeline 1", "item rvTimeline 2");
            Assert.Contains("menu: Suivant", picking);
            string naming = Do("menu Suivant");
            Assert.Equal("AddNewSequenceActivity", Activity);
            Assert.Contains("Température (37,8)", naming);
            Assert.Contains("Patient calme", naming);
            string timeline = Do("type edtConstanteName Matin", "tap flSave");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("btAddElement", timeline);                           // the picking is over
            Assert.Contains("menu: Créer une routine", timeline);

            string routines = Do("tap btAddElement", "item rvElements 6");
            Assert.Equal("SelectSequenceActivity", Activity);
            Assert.Contains("[0] Matin", routines);
            // Running a routine shows its recap first, then goes through its steps in order: note,
            // then vital sign.
            string recap = Do("item rvSequences 0");
            Assert.Equal("SequenceRecapActivity", Activity);
            Assert.Contains("Température", recap);
            string note = Do("menu Suivant");
            Assert.Equal("AddNoteActivity", Activity);
            Assert.Contains("edtNote (AppCompatEditText) \"Patient calme\"", note);
            string vital = Do("type edtNote RAS", "menu Suivant");
            Assert.Equal("AddConstanteActivity", Activity);
            Assert.Contains("menu: Dispenser", vital);
            timeline = Do("type edtSingleValue 38.2", "menu Dispenser");
            Assert.Equal("TimelineActivity", Activity);
            // The snackbar counts both elements that the routine added.
            Assert.Contains("snackbar: 2 élements ont été ajoutés !", timeline);
            Assert.Contains("Note | ", timeline);
            Assert.Contains("| RAS", timeline);
            Assert.Contains("Température : 38,2 °C", timeline);

            // Saved and run at once: the run brings back the timeline, out of the picking too.
            Do("menu Créer une routine", "item rvTimeline 1", "item rvTimeline 2", "menu Suivant", "type edtConstanteName Soir", "tap flSaveDispense");
            // flSaveDispense saves the routine and starts it at once, on its recap.
            Assert.Equal("SequenceRecapActivity", Activity);
            // Two taps on Suivant go from the recap through the note to the vital sign, and
            // Dispenser ends the run.
            timeline = Do("menu Suivant", "menu Suivant", "type edtSingleValue 37.1", "menu Dispenser");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("Température : 37,1 °C", timeline);
            Assert.Contains("btAddElement", timeline);
            // The add button opens the element screen, so picking mode really ended when the run
            // finished.
            Do("tap btAddElement");
            Assert.Equal("AddElement", Activity);
        }
    }

    public class SignatureJobTests : AppJobTestB
    {
        [Fact]
        public void Signature_FromThePatientCard_RefusedBlankThenSaved()
        {
            OpenTimeline("job-signature@example.org");
            string card = Do("tap btSeePatient");
            Assert.Equal("SeePatientActivity", Activity);
            Assert.Contains("Consentement du patient signé | Demander le consentement du patient", card);
            // Rows are the lines that start with "[" once trimmed; the index of the consent row
            // among them is its position in the list. For example, the third row gives 2 and the
            // command "item rvPatient 2". The assertion above makes sure the row is there.
            int row = card.Split('\n').Where(l => l.TrimStart().StartsWith("[")).ToList()
                .FindIndex(l => l.Contains("Consentement du patient signé"));

            string pad = Do("item rvPatient " + row);
            Assert.Equal("SignatureActivity", Activity);
            Assert.Contains("autorise l'enregistrement et le partage de mes données", pad);
            // Saving a blank pad keeps the app on the pad and shows a refusal.
            pad = Do("menu Sauvegarder signature");
            Assert.Equal("SignatureActivity", Activity);
            Assert.Contains("Vous devez signer avant de valider.", pad);

            // The patient signs with a finger on the pad.
            card = Do("dialog positive", "sign 2,10 30,4 60,12 | 10,20 40,22", "menu Sauvegarder signature");
            // A saved signature returns to the patient card, where the consent request is no
            // longer offered.
            Assert.Equal("SeePatientActivity", Activity);
            Assert.DoesNotContain("Demander le consentement du patient", card);
            Assert.Contains("Consentement du patient signé", card);
            // One .png file now holds the signature.
            Assert.Single(DeviceFiles("*.png"));

            // Once signed, the row opens the saved image, and Modifier goes back to the pad.
            Do("item rvPatient " + row, "menu Modifier", "sign 5,5 50,30", "menu Sauvegarder signature");   // signed again: the old image goes
            Assert.Equal("DisplayPictureActivity", Activity);
            // A new signature replaces the old image, so there is still a single .png file.
            Assert.Single(DeviceFiles("*.png"));
        }
    }
}
