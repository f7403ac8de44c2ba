/*
 * Shows one patient's record as a sectioned list of clickable rows and sends the user to the form,
 * signature, picture or sharing screens. When started from a timeline, the initiator loads the
 * patient by id, sets the avatar and screen title, builds the rows and then calls
 * LoadSharedAuthor. LoadSharedAuthor reads the sharing authors off the UI thread and then swaps
 * the sharing placeholder row for the real one. Clicking a row stores its title and detail text
 * before running the row's own OnClick. When a child screen returns a saved patient or signature,
 * OnResult calls OnPatientUpdated, which reloads the patient, rebuilds every row, reloads sharing
 * and, in the network version, pushes the patient in the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using I18NPortable;
using Newtonsoft.Json;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Only members marked JsonProperty are serialized. The patient, selected id, consent flag,
    /// avatar path and selected texts are kept this way, while the cached binding and command are
    /// rebuilt lazily after deserialization.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SeePatientViewModel : ShareablePatientViewModel
    {
        const string IconPerson = "ic_person";
        const string IconText = "ic_text";
        const string IconCake = "ic_cake";

        SeePatientBinding seePatient;

        [JsonProperty]
        private string patientImgPath;

        ICommand seePatientPhoto;

        public override string ScreenTitle => "seePatient".Translate();

        /// <summary>
        /// Shows the binding's default description unless the patient has both a signature id and a
        /// signature date; then it shows the "click to see" text instead. A signature id with no
        /// date still gets the default.
        /// </summary>
        string SignItemTextDescription
        {
            get
            {
                string sidt = SeePatient.DefaultSignatureDescription;
                if (DisplayedPatient.SignatureId != null)
                {
                    if (DisplayedPatient.SignatureDt != null)
                    {
                        sidt = "clickToSee".Translate();
                    }
                }
                return sidt;
            }
        }

        /// <summary>
        /// Both titles are kept in fields so the rows built by BuildPatientInfos and the
        /// replacement share row built later by LoadSharedAuthor carry the same section label.
        /// </summary>
        readonly string sharingSectionTitle = "sharing".Translate();
        readonly string useOfDataSectionTitle = "useOfData".Translate();

        public SeePatientViewModel() : base()
        {
            // Registers setup that runs with a TimelineViewModel and uses its PatientId to load
            // the patient from the database.
            AddInitiator<TimelineViewModel>((vm) =>
            {
                DisplayedPatient = Factory.Singleton.DatabaseManager.Find<Patient>(vm.PatientId);
                // SelectedPatientId is what error logging, the sample-patient check in EditPatient
                // and the shared-author lookup use.
                SelectedPatientId = DisplayedPatient.PatientId;

                PatientImgPath = DisplayedPatient.GetAvatar();

                SetTitle();

                // The row's title and detail text are stored before OnClick, so they already hold
                // this row's text while the row's own action runs.
                PatientInfos = Factory.Singleton.Binder.BuildReactiveList(BuildPatientInfos(), (item) =>
                {
                    SelectedTextTitle = item.CellTitle;
                    SelectedTextContent = item.DetailText;
                    item.OnClick(this);
                });

                // Must come after PatientInfos is assigned, because it searches that list for the
                // sharing placeholder.
                LoadSharedAuthor();
            });
        }

        void SetTitle()
        {
            Factory.Singleton.UIHelper.SetScreenTitle(DisplayedPatient.GetFullName());
        }

        [JsonProperty]
        public Patient DisplayedPatient { get; set; }
        [JsonProperty]
        public Guid? SelectedPatientId { get; private set; }
        [JsonProperty]
        public bool IsShowingConsent { get; set; }

        public SeePatientBinding SeePatient
        {
            get
            {
                // The binding is fetched from the factory on first read and then reused.
                return seePatient ?? (seePatient = Factory.Singleton.Bindings.SeePatient);
            }
        }

        [ImageBinding(UIComponentName = "ivwSeePatientAvatar", Type = eImageSourceType.ValueDetermined, Way = eBindingWay.OneWay, Target = "PatientAvatarBig")]
        public string PatientImgPath
        {
            get
            {
                return patientImgPath;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref patientImgPath, value);
            }
        }

        [CommandBinding(UIComponentName = "flSeePatientAvatar")]
        public ICommand SeePatientPhoto
        {
            get
            {
                // The command is built once and cached. It clears IsShowingConsent, while
                // ShowSignatureScreen sets it before opening the same DisplayPicture view, so the
                // flag records which of the two paths opened that view.
                return seePatientPhoto ?? (seePatientPhoto = BuildCommand(() =>
                {
                    IsShowingConsent = false;
                    Factory.Singleton.Navigator.StartView(eViewKind.DisplayPicture);
                }));
            }
        }

        /// <summary>
        /// The author lookup runs on a worker thread; the continuation then moves back to the UI
        /// thread before touching PatientInfos, since that list is bound to the view.
        /// </summary>
        async void LoadSharedAuthor()
        {
            await Task.Run(() =>
            {
                return FindSharedAuthor();
            }).ContinueWith((t) =>
            {
                Factory.Singleton.UIHelper.RunOnUiThread(() =>
                {
                    try
                    {
                        // Finds the "Chargement…" placeholder added by BuildPatientInfos; if the
                        // list holds no share item, the index is -1 and nothing changes.
                        int index = PatientInfos.IndexOf(pi => pi is SeePatientShareItem);
                        if (index >= 0)
                        {
                            SeePatientShareItem sharedItem = null;
                            // An empty list also comes back when FindSharedAuthor caught an error,
                            // so a failed lookup also shows "Patient non partagé".
                            if (t.Result.Count == 0)
                            {
                                sharedItem = new SeePatientShareItem("Partagé avec", "Patient non partagé", sharingSectionTitle);
                            }
                            else
                            {
                                // Each author's full name goes on its own line; for example, two
                                // authors give two lines in one row.
                                sharedItem = new SeePatientShareItem("Partagé avec", string.Join("\n", t.Result.Select((a) => a.FullName)), sharingSectionTitle);
                            }
                            // Removing and then inserting at the same index keeps the sharing row
                            // in its place under the sharing header.
                            PatientInfos.RemoveAt(index);
                            PatientInfos.Insert(index, sharedItem);
                        }
                    }
                    catch (Exception e)
                    {
                        Factory.Singleton.LogManager.AddError(e, SelectedPatientId);
                        ASUiHelper.ShowErrorDialog($"{e}");
                    }
                });
            });

        }

        /// <summary>
        /// Does not let exceptions escape: on failure it logs the error against the selected
        /// patient, shows the error text in a dialog and returns an empty list.
        /// </summary>
        List<Auteur> FindSharedAuthor()
        {
            try
            {
                return Factory.Singleton.DatabaseManager.FindSharedAuthor(SelectedPatientId);
            }
            catch (Exception e)
            {
                Factory.Singleton.LogManager.AddError(e, SelectedPatientId);
                ASUiHelper.ShowErrorDialog($"{e}");
                return new List<Auteur>();
            }
        }

        public void EditPatient()
        {
            // The sample patient cannot be edited, so an info dialog is shown instead of opening
            // the form.
            if (SelectedPatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            Factory.Singleton.Navigator.StartView(eViewKind.PatientForm);
        }

        [JsonProperty]
        public string SelectedTextTitle { get; set; }
        [JsonProperty]
        public string SelectedTextContent { get; set; }

        [ListBinding(UIComponentName = "rvPatient")]
        public ReactiveUI.Legacy.ReactiveList<SeePatientItem> PatientInfos { get; set; }

        /// <summary>
        /// Builds the rows in a fixed order: sharing, civil status, address, phones, then disease
        /// history and antecedents when filled, and finally use of data. Each section starts with a
        /// header item whose title is also passed to the section's rows.
        /// </summary>
        IEnumerable<SeePatientItem> BuildPatientInfos()
        {
            var ret = new List<SeePatientItem>();
            var section = sharingSectionTitle;
            ret.Add(new SeePatientSectionItem(section));
            // This placeholder is replaced in place by LoadSharedAuthor once the authors are
            // loaded.
            ret.Add(new SeePatientShareItem("Partagé avec", "Chargement…", section));
            section = "civilStatus".Translate();
            ret.Add(new SeePatientSectionItem(section));
            ret.Add(new SeePatientItem("Nom", DisplayedPatient.GetFullName(), IconPerson, section));
            // The date is always day/month/year, followed by " - " and the age text; a birth date
            // of 5 March 1950 gives "05/03/1950 - " plus GetAge's result.
            ret.Add(new SeePatientItem("Date de naissance", DisplayedPatient.DateNaissance.ToString("dd/MM/yyyy") + " - " + DisplayedPatient.GetAge(), IconCake, section));
            if (!string.IsNullOrEmpty(DisplayedPatient.NumeroSecu))
            {
                // The social security row is only added when the number is non-empty, and unlike
                // the rows above it has no icon.
                ret.Add(new SeePatientItem("Sécurité sociale", DisplayedPatient.NumeroSecu, section));
            }
            ret.AddRange(BuildAddressList()); //l'adresse a son proper item
            ret.AddRange(BuildPhoneList()); //les telephones ont leurs property items
            if (!string.IsNullOrEmpty(DisplayedPatient.HistoireMaladie))
            {
                section = "diseaseHistory".Translate();
                ret.Add(new SeePatientSectionItem(section));
                ret.Add(new SeePatientSummaryItem(section, DisplayedPatient.HistoireMaladie));
            }
            if (!string.IsNullOrEmpty(DisplayedPatient.Antecedents))
            {
                section = "antecedents".Translate();
                ret.Add(new SeePatientSectionItem(section));
                ret.Add(new SeePatientSummaryItem(section, DisplayedPatient.Antecedents));
            }
            ret.AddRange(BuildSignList());
            return ret;
        }

        List<SeePatientItem> BuildSignList()
        {
            return new List<SeePatientItem>(new SeePatientItem[]
            {
                new SeePatientSectionItem(useOfDataSectionTitle),//titre
                BuildSignItem()
            });
        }

        /// <summary>
        /// With a signature id and a date, the title becomes the translated consent text plus " le
        /// " and the date in the current culture's short date format. Otherwise it is the bare
        /// consent text.
        /// </summary>
        SeePatientSignItem BuildSignItem()
        {
            string consensStr = "consentOfPatient".Translate();

            if (DisplayedPatient.SignatureId != null)
            {
                if (DisplayedPatient.SignatureDt != null)
                    consensStr += " le " + DisplayedPatient.SignatureDt.Value.ToString("d");
            }

            return new SeePatientSignItem(consensStr, SignItemTextDescription, useOfDataSectionTitle); //la signature
        }

        List<SeePatientItem> BuildAddressList()
        {
            var retSec = new List<SeePatientItem>();
            var dadr = DisplayedPatient.GetCompleteAddress();
            // The address section appears if either the complete address or the complement is
            // non-empty. When only the complement exists, it is shown as the main text with an
            // empty second line.
            if (!string.IsNullOrEmpty(dadr) || !string.IsNullOrEmpty(DisplayedPatient.Complement))
            {
                //adresse
                var sectAdr = "address".Translate();
                retSec.Add(new SeePatientSectionItem(sectAdr));//titre Adresse
                if (string.IsNullOrEmpty(dadr))
                {
                    retSec.Add(new SeePatientAddressItem(DisplayedPatient.Complement, "", sectAdr));
                }
                else
                {
                    retSec.Add(new SeePatientAddressItem(dadr, string.IsNullOrEmpty(DisplayedPatient.Complement) ? "" : DisplayedPatient.Complement, sectAdr));
                }
            }
            return retSec;
        }

        List<SeePatientItem> BuildPhoneList()
        {
            var retSec = new List<SeePatientItem>();
            // The phone section appears when any of the four numbers is set. It then adds one row
            // per non-empty number, in the order landline, mobile, relative, doctor.
            if (!string.IsNullOrEmpty(DisplayedPatient.TelFixe) || !string.IsNullOrEmpty(DisplayedPatient.TelPortable)
                || !string.IsNullOrEmpty(DisplayedPatient.TelProche) || !string.IsNullOrEmpty(DisplayedPatient.TelMedecin))
            {
                //telephone
                string sect = "phone".Translate();
                retSec.Add(new SeePatientSectionItem(sect));//titre Téléphones
                if (!string.IsNullOrEmpty(DisplayedPatient.TelFixe))
                {
                    retSec.Add(new SeePatientPhoneItem("Fixe", DisplayedPatient.TelFixe, sect));
                }
                if (!string.IsNullOrEmpty(DisplayedPatient.TelPortable))
                {
                    retSec.Add(new SeePatientPhoneItem("Portable", DisplayedPatient.TelPortable, sect));
                }
                if (!string.IsNullOrEmpty(DisplayedPatient.TelProche))
                {
                    retSec.Add(new SeePatientPhoneItem("Proche", DisplayedPatient.TelProche, sect));
                }
                if (!string.IsNullOrEmpty(DisplayedPatient.TelMedecin))
                {
                    retSec.Add(new SeePatientPhoneItem("Médecin", DisplayedPatient.TelMedecin, sect));
                }
            }
            return retSec;
        }

        /// <summary>
        /// Rebuilds the whole screen for the given patient id after a child screen saved changes.
        /// If any step throws, the error is logged against that id and shown in a dialog; rows
        /// already cleared stay cleared.
        /// </summary>
        void OnPatientUpdated(Guid patientId)
        {
            try
            {
                PatientInfos.Clear();
                DisplayedPatient = Factory.Singleton.DatabaseManager.Find<Patient>(patientId);
                SetTitle();

                // Rows are built from the freshly loaded patient, so they include the sharing
                // placeholder again, and the LoadSharedAuthor call that follows replaces it.
                PatientInfos.AddRange(BuildPatientInfos());

                LoadSharedAuthor();
                PushPatient(patientId);
            }
            catch (Exception e)
            {
                Factory.Singleton.LogManager.AddError(e, patientId);
                ASUiHelper.ShowErrorDialog($"{e}");
            }
        }

        /// <summary>
        /// Only runs in the network version. The push is started on a worker thread and not
        /// awaited, so the screen does not wait for it, and its progress callback does nothing.
        /// </summary>
        void PushPatient(Guid patientId)
        {
            if (SettingsHelper.HasNetworkVersion)
            {
                Task.Run(() =>
                {
                    return SynchronizerManager.New().PatientPush(patientId, (_) => { });
                });
            }
        }

        internal override void OnReload()
        {
            // Re-reads the avatar so a picture changed on another screen shows when this screen
            // comes back.
            PatientImgPath = DisplayedPatient.GetAvatar();
            // The form's result is handled while the form is still the current screen, so the
            // card's title is set again once the card is back on screen.
            SetTitle();
        }

        /// <summary>
        /// Does nothing when sharing is disabled in the binding. Without the network version, the
        /// user is sent to the network version screen instead of sharing.
        /// </summary>
        public void SharePatient()
        {
            if (SeePatient.EnableShare)
            {
                if (SettingsHelper.HasNetworkVersion)
                {
                    SharePatients(new Guid[] { DisplayedPatient.PatientId }, true);
                }
                else
                {
                    Factory.Singleton.Navigator.StartView(eViewKind.NetworkVersion);
                }
            }
        }

        /// <summary>
        /// The base handling runs first. A returning patient form always triggers a reload with the
        /// saved patient id, while signature and picture screens trigger one only when they report
        /// a saved signature.
        /// </summary>
        public override void OnResult(object _vm)
        {
            base.OnResult(_vm);
            if (_vm is PatientFormViewModel)
            {
                PatientFormViewModel vm = _vm as PatientFormViewModel;
                OnPatientUpdated(vm.SavedPatientId);
            }
            else if (_vm is SignatureViewModel)
            {
                //make Screen Title to reload if vm is a SignViewModel signature is saved
                SignatureViewModel vm = _vm as SignatureViewModel;
                if (vm.SignatureSaved)
                {
                    OnPatientUpdated(vm.DisplayedPatient.PatientId);
                }
            }
            else if (_vm is DisplayPictureViewModel)
            {
                DisplayPictureViewModel vm = _vm as DisplayPictureViewModel;
                if (vm.SignatureSaved)
                    OnPatientUpdated(vm.DisplayedPatient.PatientId);
            }
        }

        /// <summary>
        /// The sample patient is refused, as in EditPatient. With an existing signature the picture
        /// view opens in consent mode; without one, the signature screen opens only if signing is
        /// enabled.
        /// </summary>
        public void ShowSignatureScreen()
        {
            if(DisplayedPatient.PatientId == GlobalConsts.PatientSampleId)
            {
                ASUiHelper.ShowInfoDialog("patientSampleNotAvailable".Translate());
                return;
            }

            if (DisplayedPatient.SignatureId != null)
            {
                IsShowingConsent = true;
                Factory.Singleton.Navigator.StartView(eViewKind.DisplayPicture);
            }
            else
            {
                if (SeePatient.EnableSignature)
                {
                    Factory.Singleton.Navigator.StartView(eViewKind.Signature);
                }
            }
        }

        /// <summary>
        /// This action opens the signature screen directly, with neither the sample-patient check
        /// nor the EnableSignature check used by ShowSignatureScreen.
        /// </summary>
        public Action GetRightBarButtonItemAction => () => Factory.Singleton.Navigator.StartView(eViewKind.Signature);
    }
}
