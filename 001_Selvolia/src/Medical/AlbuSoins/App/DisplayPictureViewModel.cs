/*
 * Displays one picture with optional comments, reached either from the timeline or from the
 * patient screen. A timeline event shows its media, with its description and tag as comments. The
 * patient screen shows either the patient photo or, in consent mode, the signature image with an
 * authorization text naming the connected author. After a SignatureViewModel returns a result, the
 * signature image and its saved flag are refreshed. On reload, this view model is passed back as
 * the navigator result so the caller can read SignatureSaved.
 */
using Newtonsoft.Json;
using Selvolia.Mobile.Common.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class DisplayPictureViewModel : DisplayPictureAndCommentViewModelBase<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        [JsonProperty]
        public bool FromTimeline { get; set; }
        [JsonProperty]
        public bool SignatureSaved { get; set; }

        public override string ScreenTitle => "displayPicture".Translate();
        public Action RightBarButtonItemAction { get; set; }
        [JsonProperty]
        public Patient DisplayedPatient { get; set; }

        public DisplayPictureViewModel()
        {
            AddInitiator<TimelineViewModel>(vm =>
            {
                FromTimeline = true;
                Evenement evenement = Factory.Singleton.DatabaseManager.Find<Evenement>(vm.SelectedEventId.Value);
                PicturePath = PathHelper.GetMediaPath(evenement.EvenementId, evenement.MediaId, true);
                // The description and tag are joined by a newline, and any empty one is skipped.
                // Comments are shown only if at least one of them has text.
                PictureComments = string.Join("\n", new List<string>() { evenement.Description, evenement.Tag }.Where(e => !string.IsNullOrEmpty(e)));
                ShowComments = !string.IsNullOrEmpty(evenement.Description) || !string.IsNullOrEmpty(evenement.Tag);
            });
            AddInitiator<SeePatientViewModel>(vm =>
            {
                FromTimeline = false;
                PictureComments = null;
                ShowComments = false;
                if (vm.IsShowingConsent)
                {
                    // The consent flag is cleared on the source view model, so the next visit from
                    // the patient screen shows the photo unless consent mode is requested again.
                    vm.IsShowingConsent = false;
                    Factory.Singleton.UIHelper.SetScreenTitle("consent".Translate());
                    ShowComments = true;
                    PictureComments = "signatureAuthorization".Translate(Factory.Singleton.DatabaseManager.GetConnectedAuthor().FullName);
                    DisplayedPatient = vm.DisplayedPatient;
                    LoadSignaturePath((Guid)vm.DisplayedPatient.SignatureId);
                    // The right bar action is copied only when signing is enabled. Otherwise it
                    // stays unset.
                    if (vm.SeePatient.EnableSignature)
                        RightBarButtonItemAction = vm.GetRightBarButtonItemAction;
                }
                else
                {
                    PicturePath = vm.PatientImgPath;
                }
            });
        }

        private void LoadSignaturePath(Guid _signatureId)
        {
            PicturePath = PathHelper.GetPhotoPath(_signatureId);
        }

        public override void OnResult(object _vm)
        {
            base.OnResult(_vm);
            if (_vm is SignatureViewModel)
            {
                var svm = _vm as SignatureViewModel;
                // The signature id is read again from the returned patient so that a newly
                // captured signature image is displayed.
                LoadSignaturePath((Guid)svm.DisplayedPatient.SignatureId);
                this.SignatureSaved = svm.SignatureSaved;
            }
        }
        internal override void OnReload()
        {
            base.OnReload();
            Factory.Singleton.Navigator.SetResult(this);
        }
    }
}
