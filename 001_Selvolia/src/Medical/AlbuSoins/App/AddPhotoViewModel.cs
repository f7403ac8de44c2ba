/*
 * Adds a photo to a patient's timeline. When opened from the photo picker, it takes the patient id
 * and a temporary picture path. SavePhoto then copies that file into media storage under a new
 * media id, deletes the temporary file, and creates a media record and a photo event from the
 * entered description and tag. Finally it returns to the timeline. PhotoPath is shared state
 * between the two save methods: SavePicture sets it to null on a read failure, and SavePhoto
 * checks for that to stop.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System.IO;
using I18NPortable;
using ReactiveUI;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class AddPhotoViewModel : AddMediaViewModel
    {
        Guid patId;
        Guid medId;

        public override string ScreenTitle
        {
            get { return "addNewPhoto".Translate(); }
        }

        public AddPhotoViewModel()
        {
            NeedConfirmBeforeReturns = true;

            AddInitiator<PhotoPickerViewModel>(vm =>
            {
                // The patient id comes from the picker screen. Any save made later uses it for
                // both the error log and the new event.
                patId = vm.PatientId;
                PhotoPath = PathHelper.GetTempPicturePath<Factory, eViewKind, DatabaseManager, LogManager, Guid>(CurrentFactory);
            });
        }

        [ImageBinding(UIComponentName = "ivwPhoto", Type = eImageSourceType.Path)]
        public string PhotoPath { get; protected set; }

        string description;
        [TWPropertyBinding(UIComponentName = "edtDescription")]
        public string Description
        {
            get { return description; }
            set { this.RaiseAndSetIfChanged(ref description, value); }
        }

        string tag;
        [TWPropertyBinding(UIComponentName = "edtTag")]
        public string Tag
        {
            get { return tag; }
            set { this.RaiseAndSetIfChanged(ref tag, value); }
        }

        void SavePicture()
        {
            byte[] photoFileContents = null;
            try
            {
                photoFileContents = File.ReadAllBytes(PhotoPath);
            }
            catch (System.Exception ex)
            {
                // On a failed read, the error is shown, the user is sent back to the timeline, and
                // PhotoPath is cleared. SavePhoto takes that cleared path as its signal to stop.
                CurrentFactory.UIHelper.ShowError("Une erreur est survenue. Relancez l'application et réessayez.\n\n" + ex);
                CurrentFactory.LogManager.AddError(ex.ToString(), patientId:patId);
                CurrentFactory.Navigator.PopToView(eViewKind.Timeline);
                PhotoPath = null;
                return;
            }

            // Runs only when the read above succeeded.
            var newPath = MediaHelper.SaveOnDisk(medId, photoFileContents);
            // The temporary file is deleted only after SaveOnDisk has returned the stored copy's
            // path. PhotoPath then points at the stored copy.
            File.Delete(PhotoPath);

            PhotoPath = newPath;
        }

        internal void SavePhoto()
        {
            // A new media id is made on every save. It names the stored copy, and then
            // CreateMedia's result replaces it.
            medId = Guid.NewGuid();
            SavePicture();
            if (PhotoPath == null)
                return;

            medId = CreateMedia(medId, eMediaType.Photo, PhotoPath);
            // A null event means the insert failed and its error was already shown, so the screen
            // stays open instead of returning to the timeline.
            if (CreateEvenement(Description, Tag, eEvenementType.Photo, patId, medId) == null)
                return;
            CurrentFactory.Navigator.PopToView(eViewKind.Timeline);
        }
    }
}
