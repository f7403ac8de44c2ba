/*
 * Captures a patient's signature and stores it as that patient's signature media. The patient
 * comes from SeePatientViewModel or DisplayPictureViewModel when one of them opens this view.
 * SaveAndClose saves the pad image, records it as a Signature media and points the patient at it.
 * Once the patient update succeeds, it removes the previous signature's media row and file, then
 * closes the view.
 */
using System;
using System.Linq;
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using Xamarin.Controls;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SignatureViewModel : AddMediaViewModel
    {
        public override string ScreenTitle { get => "signature".Translate(); }
        /// <summary>
        /// True only when the patient update in SaveAndClose changed at least one row.
        /// </summary>
        [JsonProperty]
        public bool SignatureSaved { get; set; }
        [JsonProperty]
        public Patient DisplayedPatient { get; set; }

        public SignatureViewModel()
        {
            AddInitiator<SeePatientViewModel>((vm) => Init(vm.DisplayedPatient));
            AddInitiator<DisplayPictureViewModel>((vm) => Init(vm.DisplayedPatient));
        }

        void Init(Patient _patient)
        {
            DisplayedPatient = _patient;
        }

        public string GetSignatureExplanation()
        {
            Auteur author = Factory.DatabaseManager.GetConnectedAuthor();
            return "signatureExplanation".Translate(author.FullName);
        }

        public void SaveAndClose(SignaturePadView _signature)
        {
            Guid? guid = Factory.SignatureManager.SaveSignature(_signature);

            // No identifier means nothing was saved from the pad, so the view stays open with an
            // error.
            if (!guid.HasValue)
            {
                Factory.UIHelper.ShowError("Vous devez signer avant de valider.");
                return;
            }

            // The old identifier is kept before it is overwritten, so its media can be removed
            // after the update.
            var existingSignatureId = DisplayedPatient.SignatureId;
            // The file path is the new identifier plus ".png" under the user documents folder.
            var path = System.IO.Path.Combine(PathHelper.GetUserDocumentsPath(), guid.ToString()) + ".png";
            CreateMedia(guid.Value, eMediaType.Signature, path);

            DisplayedPatient.SignatureId = guid;
            DisplayedPatient.SignatureDt = DateTime.Now;
            DisplayedPatient.SyncStatus = eSyncStatus.ModifiedAndSynced;

            bool ret = Factory.DatabaseManager.Update(DisplayedPatient) > 0;
            SignatureSaved = ret;

            // The old signature is deleted only after the new one is committed. Its file is
            // removed only when the media row had a path.
            if (ret && existingSignatureId.HasValue)
            {
                string existingPath = Factory.DatabaseManager.Table<Media>()
                                                                  .Where(m => m.MediaId == existingSignatureId.Value)
                                                                  .Select(m => m.Path)
                                                                  .SingleOrDefault();
                Factory.DatabaseManager.Delete<Media>(existingSignatureId.Value);

                if (existingPath != null)
                    System.IO.File.Delete(existingPath);
            }

            // The view closes even when the patient update changed no rows.
            Factory.Navigator.PopCurrentView(true);
        }
    }
}
