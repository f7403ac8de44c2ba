/*
 * Collects the text of a new patient note and saves it as a NOTE event. The patient comes from
 * AddElementViewModel when the screen opens normally, or from the SequenceManager in sequence
 * mode, where the note field is prefilled. Edits to the note mark the screen as needing
 * confirmation before leaving. SaveNote either shows an error under the note field or creates the
 * event and moves to the next view.
 */
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;
using System;
using System.Reactive.Subjects;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using I18NPortable;
using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class AddNoteViewModel : EvenementViewModel
    {
        const string EdtNote = "edtNote";
        Guid PatientId;
        string note;
        string noteError;

        public override string ScreenTitle => "addNewNote".Translate();

        public AddNoteViewModel()
        {
            AddInitiator<AddElementViewModel>(vm =>
            {
                PatientId = vm.PatientId;
            });
        }

        public override string GetRightBarButtonText()
        {
            return GetRightBarButtonText("saveNote".Translate());
        }

        /// <summary>
        /// In sequence mode the patient and the note text are taken from the routine's current
        /// element instead of from the calling screen.
        /// </summary>
        protected override void InitForSequence()
        {
            base.InitForSequence();
            
            PatientId = SequenceManager.PatientId;
            Note = SequenceManager.GetCurrentElement().Nom;
        }

        [TWPropertyBinding(UIComponentName = EdtNote)]
        public string Note
        {
            get { return note; }
            set
            {
                // The confirmation flag is set on any assignment made after initialisation, even
                // if the value does not change.
                if (!IsValueInitialisation(note))
                    NeedConfirmBeforeReturns = true;
                this.RaiseAndSetIfChanged(ref note, value);
            }
        }

        [OWPropertyBinding(UIComponentName = EdtNote, PropertyNameLogic = ePropertyNameLogic.Error)]
        public string NoteError
        {
            get { return noteError; }
            set { this.RaiseAndSetIfChanged(ref noteError, value); }
        }

        internal void SaveNote()
        {
            // Clears the previous message first so that a valid retry does not keep an old error
            // on screen.
            NoteError = null;
            if (string.IsNullOrEmpty(Note))
            {
                NoteError = "Le texte de la note n'est pas renseigné.";
            }
            else
            {
                // In sequence mode the note is saved with the whole routine, not now.
                var evenement = CreateEvenement(Note, null, eEvenementType.NOTE, PatientId, _saveInDb: !ModeSequence);
                // A null result stops here and the user stays on this screen.
                if (evenement == null)
                    return;
                ShowNextView(evenement);
            }
        } 
    }
}
