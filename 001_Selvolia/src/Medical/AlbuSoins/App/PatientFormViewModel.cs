/*
 * Drives a form for adding or editing a patient: it fills bindable properties from a stored
 * patient or from a blank one, validates what the user typed and writes the result back to the
 * database in one transaction. The view model that opened the form picks the mode through a
 * registered initiator, and IsEditionMode, SelectedCabinetIds and editedPatient set there steer
 * every later step. Photo picking, practice (cabinet) selection and geolocation go through other
 * views or device callbacks and come back through OnReload, OnResult and UI-thread callbacks. A
 * save runs SavePatient, ValidateForm, a duplicate check, SaveAndPop, TrySave and then AddPatient
 * or EditPatient, and the view is popped only after a successful write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Plugin.Geolocator.Abstractions;
using ReactiveUI;
using Selvolia.Inputs;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// With opt-in serialization only the members marked JsonProperty are written:
    /// SelectedCabinetIds, SavedPatientId and IsEditionMode.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PatientFormViewModel : ViewModel
    {
        /// <summary>
        /// These are component names passed to ScrollTo so that the first field that fails
        /// validation is brought into view; each one matches the UIComponentName of the field's
        /// binding.
        /// </summary>
        private const string EdtLastName = "edtLastname";
        private const string EdtBirthdate = "edtBirthdate";
        private const string EdtSocialSecurityNumber = "edtSocialSecurityNumber";
        private const string EdtHomePhone = "edtHomePhone";
        private const string EdtCellPhone = "edtCellPhone";
        private const string EdtRelativePhone = "edtRelativePhone";
        private const string EdtDoctorPhone = "edtDoctorPhone";
        private string imgPath;
        private ICommand takePictureCommand;
        /// <summary>
        /// This is the entity behind the form. It is loaded or created in InitWithPatientId and
        /// changed in place, by the photo handlers at once and by ViewModelToEditedPatient at save
        /// time.
        /// </summary>
        private Patient editedPatient;
        private bool isCabinetVisible;
        private string cabinetsTitle;
        private string cabinets;
        private ICommand selectCabinetsCommandClick;
        private string firstname;
        private string lastname;
        private string lastnameError;
        private string birthdate;
        private string birthdateError;
        private ICommand birthdateViewCommandClick;
        private string homePhone;
        private string homePhoneError;
        private string cellPhone;
        private string cellPhoneError;
        private string relativePhone;
        private string relativePhoneError;
        private string doctorPhone;
        private string doctorPhoneError;
        private string socialSecurityNumber;
        private string socialSecurityNumberError;
        private string street;
        private string complement;
        private string zipCode;
        private string city;
        private string diseaseHistory;
        private string antecedents;
        /// <summary>
        /// These two fields start out as enabled and fully opaque, and the IsLocateButtonEnabled
        /// setter keeps them in step afterwards.
        /// </summary>
        private bool isLocateButtonEnabled;
        private float locateButtonAlpha;
        private ICommand locateMeCommand;

        public override string ScreenTitle => "addPatient".Translate();

        public PatientFormViewModel()
        {
            // The backing fields are set directly so that the alpha chaining in the
            // IsLocateButtonEnabled setter and change notifications do not run during
            // construction.
            this.isLocateButtonEnabled = true;
            this.locateButtonAlpha = 1F;

            // Arriving from the share-receive screen always opens an empty new-patient form with
            // the practice section hidden.
            AddInitiator<ShareReceivePatientViewModel>(vm =>
                InitWithPatientId(null, null, false)
            );
            // From the patients list the caller's SelectedPatientId picks edit or add, and its
            // practice ids and selection flag let a new patient be linked to practices at once.
            AddInitiator<PatientsListViewModel>(vm =>
                InitWithPatientId(vm.SelectedPatientId, vm.SelectedCabinetIds, vm.IsCabinetSelectionEnabled)
            );
            // Practice ids are not passed from this screen. With a selected id the form edits that
            // patient, and without one it adds a patient with no practice preselected.
            AddInitiator<SeePatientViewModel>(vm =>
                InitWithPatientId(vm.SelectedPatientId, null, false)
            );
        }
        

        /// <summary>
        /// Sets the form up either from a stored patient (edit mode) or from a new Patient (add
        /// mode), and then refreshes the practice label in both cases.
        /// </summary>
        private void InitWithPatientId(Guid? _patientId, List<Guid> _selectedCabinetIds, bool _isCabinetSelectionEnabled)
        {
            if (_patientId.HasValue)
            {
                // In edit mode the practice links are read from the database rather than taken
                // from the caller, and the practice section is hidden, so they are only shown here
                // and never changed.
                SelectedCabinetIds = Factory.DatabaseManager.GetCabinetPatients(_patientId.Value).Select(cp => cp.CabinetId).ToList();
                IsEditionMode = true;
                IsCabinetVisible = false;
                // The fields are then copied through their property setters, so
                // IsValueInitialisation decides whether this initial load counts as a user change.
                editedPatient = Factory.DatabaseManager.Find<Patient>(_patientId.Value);

                Firstname = editedPatient.Prenom;
                Lastname = editedPatient.Nom;
                SocialSecurityNumber = editedPatient.NumeroSecu;
                HomePhone = editedPatient.TelFixe;
                CellPhone = editedPatient.TelPortable;
                RelativePhone = editedPatient.TelProche;
                DoctorPhone = editedPatient.TelMedecin;
                Street = editedPatient.Rue;
                Complement = editedPatient.Complement;
                ZipCode = editedPatient.Cp;
                City = editedPatient.Ville;
                Antecedents = editedPatient.Antecedents;
                DiseaseHistory = editedPatient.HistoireMaladie;
                ImgPath = editedPatient.GetAvatar();
                // DateTime.MinValue means no birthdate is stored, and Birthdate stays null so that
                // ValidateForm reports it as missing. Otherwise a date of 5 March 1980 becomes
                // "05/03/1980", the same pattern that the picker, ValidateForm and the save path
                // parse.
                if (editedPatient.DateNaissance != DateTime.MinValue)
                {
                    Birthdate = editedPatient.DateNaissance.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // The caller's list is copied so that later selection changes do not alter it, and
                // null becomes an empty list.
                SelectedCabinetIds = _selectedCabinetIds == null ? new List<Guid>() : new List<Guid>(_selectedCabinetIds);
                IsEditionMode = false;
                // The practice section is shown only when the caller allows selection and the
                // global setting does not turn practices off.
                IsCabinetVisible = _isCabinetSelectionEnabled && !GlobalConsts.DisableCabinets;
                // Only the author is set here; PatientId is given in ViewModelToEditedPatient when
                // the patient is saved.
                editedPatient = new Patient
                {
                    AuteurId = SettingsHelper.UserId,
                };
                // A fresh Patient supplies the default avatar path, and in add mode HasPhoto tells
                // a picked picture from this default through PathHelper.IsUserImagePath.
                ImgPath = new Patient().BigAvatarImgPath;
            }
            UpdateCabinetsText();
        }
        #region Partie photo (aperçu & sélection)

        /// <summary>
        /// The value is either the patient's avatar or the path of a picked picture, and the
        /// binding only pushes it to the photo view.
        /// </summary>
        [ImageBinding(UIComponentName = "ivwPhoto", Type = eImageSourceType.ValueDetermined,
            Way = eBindingWay.OneWay, Target = "PatientAvatarBig")]
        public string ImgPath
        {
            get { return this.imgPath; }
            set { this.RaiseAndSetIfChanged(ref this.imgPath, value); }
        }

        /// <summary>
        /// Command used to pick or manage the patient picture
        /// </summary>
        [CommandBinding(UIComponentName = "flPhoto")]
        public ICommand TakePictureCommand => this.takePictureCommand ??
                                              (this.takePictureCommand = this.BuildCommand(() =>
                                              {
                                                  // Patients whose id is in GlobalConsts.AAPatientsIds
                                                  // get an error message, and their photo cannot be
                                                  // changed.
                                                  if (editedPatient != null && GlobalConsts.AAPatientsIds.Contains(editedPatient.PatientId))
                                                  {
                                                      Factory.UIHelper.ShowError("patientAANotAvailable".Translate());
                                                      return;
                                                  }

                                                  // When a photo exists the user chooses between
                                                  // cancel, delete and replace; without one the
                                                  // gallery opens directly.
                                                  if (HasPhoto)
                                                  {
                                                      DialogButton cancelBtn = new DialogButton("Annuler");
                                                      DialogButton deletePhotoBtn = new DialogButton("Supprimer", DeletePhoto);
                                                      DialogButton openGalleryBtn = new DialogButton("Modifier", ShowGallery);
                                                      Factory.UIHelper.ShowDialog("Gestion de la photo", null, cancelBtn, deletePhotoBtn, openGalleryBtn, false);
                                                      return;
                                                  }

                                                  ShowGallery();

                                              }));

        /// <summary>
        /// The confirmation dialog wraps all the work, so nothing is deleted unless the user
        /// confirms.
        /// </summary>
        private void DeletePhoto()
        {
            Factory.UIHelper.ShowConfirmDeleteDialog("la photo du patient", () =>
            {
                this.NeedConfirmBeforeReturns = true;

                // In edit mode the photo is a stored Media record. It is deleted, unlinked and the
                // patient updated right away in its own transaction, whether or not the form is
                // saved later.
                if (IsEditionMode)
                {
                    Factory.DatabaseManager.RunInTransaction(() =>
                    {
                        try
                        {
                            Factory.DatabaseManager.DeleteMedia(editedPatient.PhotoId, true);
                            editedPatient.PhotoId = null;
                            Factory.DatabaseManager.Update(editedPatient);
                        }
                        catch (Exception e)
                        {
                            // The exception is only logged, and ImgPath is still reset below.
                            Factory.LogManager.AddError(e);
                        }
                    });
                }
                else
                {
                    // In add mode no Media record exists yet (one is created only on save), so
                    // only the picked file is removed.
                    File.Delete(ImgPath);
                }

                ImgPath = editedPatient.BigAvatarImgPath;
            });
        }

        /// <summary>
        /// The picker runs as a separate view; the chosen image is picked up in OnReload through
        /// the factory's temporary picture path.
        /// </summary>
        private void ShowGallery()
        {
            this.Factory.Navigator.StartView(eViewKind.PhotoPicker, false, false);
        }

        /// <summary>
        /// Edit mode asks the stored record because a picture there is saved at once, while add
        /// mode can only look at whether ImgPath points to a user image.
        /// </summary>
        private bool HasPhoto
        {
            get
            {
                if(IsEditionMode)
                {
                    return editedPatient.PhotoId != null;
                }

                return PathHelper.IsUserImagePath(ImgPath);
            }
        }

        /// <summary>
        /// Runs when the form shows again, for example after the photo picker, and imports any
        /// picture left at the temporary path.
        /// </summary>
        internal override void OnReload()
        {
            base.OnReload();
            var tempPicturePath = this.Factory.GetTempPicturePath();

            // Without a file at the temporary path the reload changes nothing.
            if (!string.IsNullOrWhiteSpace(tempPicturePath) && File.Exists(tempPicturePath))
            {
                this.NeedConfirmBeforeReturns = true;
                // The random GUID name gives each picture its own file, so an earlier picture is
                // never overwritten, for example "<documents>/<guid>.png".
                var newPath = Path.Combine(PathHelper.GetUserDocumentsPath(), (Guid.NewGuid().ToString())) + ".png";
                
                FileHelper.MoveSafe(tempPicturePath, newPath, false);
                ImgPath = newPath;

                // Edit mode replaces the stored Media record at once in one transaction. Add mode
                // keeps only ImgPath, and ViewModelToEditedPatient turns it into a Media record on
                // save.
                if (IsEditionMode)
                {
                    this.Factory.DatabaseManager.RunInTransaction(() =>
                    {
                        if(editedPatient.PhotoId != null)
                        {
                            this.Factory.DatabaseManager.DeleteMedia(editedPatient.PhotoId, true);
                        }

                        editedPatient.PhotoId = CreatePictureMedia(newPath);
                        this.Factory.DatabaseManager.Update(editedPatient);
                    });
                }
            }
        }

        #endregion

        #region Cabinet selection
        /// <summary>
        /// Handles results from child views; only the practice selection screen is acted on, and
        /// its list replaces the current selection before the label is rebuilt.
        /// </summary>
        public override void OnResult(object _vm) {
            base.OnResult(_vm);
            var selectCabinetViewModel = _vm as SelectCabinetViewModel;
            if (selectCabinetViewModel != null)
            {
                SelectedCabinetIds = selectCabinetViewModel.SelectedCabinetIds;
                UpdateCabinetsText();
            }
        }

        [JsonProperty]
        public List<Guid> SelectedCabinetIds { get; set; }

        /// <summary>
        /// ViewModelToEditedPatient sets this to the saved patient's Id.
        /// </summary>
        [JsonProperty]
        public Guid SavedPatientId { get; set; }

        /// <summary>
        /// SavePatient sets this to the written patient at the end of a transaction that threw
        /// nothing.
        /// </summary>
        public Patient Patient { get; set; }

        public List<Guid> CabinetIds { get; set; }

        /// <summary>
        /// This flag chooses update over insert on save, and stored-record handling over file
        /// handling for the photo.
        /// </summary>
        [JsonProperty]
        public bool IsEditionMode { get; set; }

        /// <summary>
        /// Android shows or hides one container, while iOS toggles the label and the button
        /// separately.
        /// </summary>
        [OTPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "llCabinetsContainer", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OTPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "lCabinet", PropertyNameLogic = ePropertyNameLogic.Visible)]
        [OTPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "bCabinets", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool IsCabinetVisible
        {
            get { return this.isCabinetVisible; }
            set { this.RaiseAndSetIfChanged(ref this.isCabinetVisible, value); }
        }

        /// <summary>
        /// Only iOS binds a title; it switches between the singular and plural key in
        /// UpdateCabinetsText.
        /// </summary>
        [OWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "lCabinet")]
        public string CabinetsTitle
        {
            get { return cabinetsTitle; }
            set { this.RaiseAndSetIfChanged(ref this.cabinetsTitle, value); }
        }

        [OWPropertyBinding(Platform = eBindingPlatform.Android, UIComponentName = "edtCabinets")]
        [OWPropertyBinding(Platform = eBindingPlatform.Ios, UIComponentName = "bCabinets")]
        public string Cabinets
        {
            get { return cabinets; }
            set { this.RaiseAndSetIfChanged(ref this.cabinets, value); }
        }

        /// <summary>
        /// The same command is bound to several controls so that tapping the icon or the field both
        /// open the selection.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "ivSelectionCabinet")]
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "edtCabinets")]
        [CommandBinding(Platform = eBindingPlatform.Ios, UIComponentName = "bCabinets")]
        public ICommand SelectCabinetsCommandClick => this.selectCabinetsCommandClick ??
                                   (this.selectCabinetsCommandClick = this.BuildCommand(() =>
                                   {
                                       OpenCabinetSelection();
                                   }));

        private void OpenCabinetSelection()
        {
            // The selection screen returns its choice through OnResult.
            this.Factory.Navigator.StartView(eViewKind.SelectCabinet, false, false);
        }

        /// <summary>
        /// Builds the comma-separated practice label from SelectedCabinetIds. The database read
        /// runs off the UI thread, and the bound properties are set back on it.
        /// </summary>
        private void UpdateCabinetsText()
        {
            // With no selection the text is cleared and returns early, so CabinetsTitle keeps its
            // previous value.
            if (SelectedCabinetIds == null || SelectedCabinetIds.Count == 0) {
                Cabinets = "";
                return;
            }
            Task.Run(() => {
                var cabinets = Factory.DatabaseManager.Table<Cabinet>(c => SelectedCabinetIds.Contains(c.CabinetId));
                // Names are sorted before joining, so ids for "Sud" and "Nord" give "Nord, Sud".
                var cabinetsText = string.Join(", ", cabinets.OrderBy(c => c.Name).Select(c => c.Name));
                this.Factory.UIHelper.RunOnUiThread(() => {
                    Cabinets = cabinetsText;
                    // The plural title depends on how many practices were found, not on how many
                    // ids were selected; ids with no matching row are not counted.
                    var cabinetsTitle = cabinets.Count > 1 ? "cabinets".Translate() : "cabinet".Translate();
                    // iOS gets the title in upper case.
                    if(Factory.DeviceManager.Platform == eMobilePlatform.Ios)
                    {
                        cabinetsTitle = cabinetsTitle.ToUpper();
                    }
                    CabinetsTitle = cabinetsTitle;
                });
            });

        }
        #endregion

        #region Lastname (Nom de famille)

        public static int LimitLength = 900;

        /// <summary>
        /// Firstname
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtFirstname")]
        public string Firstname
        {
            get { return firstname; }
            set
            {
                // The check looks at the value held before the assignment, and only when it does
                // not count as initialisation does the edit mark unsaved changes. Every editable
                // field below repeats this pattern.
                if (!this.IsValueInitialisation(firstname))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.firstname, value);
            }
        }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtLastname")]
        public string Lastname
        {
            get { return lastname; }
            set
            {
                if (!this.IsValueInitialisation(lastname))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.lastname, value);
            }
        }

        /// <summary>
        /// Gets or sets the name error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtLastname", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string LastnameError
        {
            // ValidateForm clears this at the start of each attempt and sets it when the last name
            // is missing.
            get { return this.lastnameError; }
            set { this.RaiseAndSetIfChanged(ref this.lastnameError, value); }
        }
        #endregion

        #region Birthdate

        /// <summary>
        /// Gets or sets the birthdate
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtBirthdate")]
        public string Birthdate
        {
            get { return this.birthdate; }
            set
            {
                // The text must match "dd/MM/yyyy" to pass ValidateForm; the picker always writes
                // it in that form.
                if (!this.IsValueInitialisation(birthdate))
                {
                    this.NeedConfirmBeforeReturns = true;
                }

                this.RaiseAndSetIfChanged(ref this.birthdate, value);
            }
        }

        /// <summary>
        /// Gets or sets the birthdate error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtBirthdate", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string BirthdateError
        {
            get { return this.birthdateError; }
            set { this.RaiseAndSetIfChanged(ref this.birthdateError, value); }
        }

        /// <summary>
        /// Android opens the picker from an icon, while iOS opens it from the field itself.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "ivBirthdate")]
        [CommandBinding(Platform = eBindingPlatform.Ios, UIComponentName = "edtBirthdate")]
        public ICommand BirthdateViewCommandClick => this.birthdateViewCommandClick ?? (this.birthdateViewCommandClick = this.BuildCommand(() => {
            this.OpenBirthdayDatePicker();
        }));

        /// <summary>
        /// Opens the date picker on the current birthdate when it parses, and otherwise on
        /// tomorrow's date.
        /// </summary>
        private void OpenBirthdayDatePicker()
        {
            DateTime? currentDate;
            var currentDateStr = Birthdate;
            if (string.IsNullOrWhiteSpace(currentDateStr))
            {
                // An empty field makes the picker start from tomorrow's date.
                currentDate = DateTime.Now.AddDays(1);
            }
            else
            {
                if (DateTime.TryParseExact(currentDateStr, "dd/MM/yyyy", CultureInfo.InvariantCulture,
                                            DateTimeStyles.None, out DateTime dJ))
                {
                    currentDate = dJ;
                }
                else
                {
                    currentDate = DateTime.Now.AddDays(1);
                    // Text that does not parse, for example "31/02/1990", is cleared so that the
                    // field does not keep an unusable value.
                    Birthdate = "";
                }
            }
            // currentDate is never null here because every branch above assigns it.
            Factory.UIHelper.ShowDatePicker(currentDate.Value, this.OnDatePicked, DateTime.Today, null, eDatePickerMode.Date);
        }       

        #endregion

        #region Phone Numbers

        /// <summary>
        /// Gets or sets the home phone number
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtHomePhone", PropertyNameLogic = ePropertyNameLogic.TextFormatted)]
        public string HomePhone
        {
            get { return this.homePhone; }
            set {
                // The TextFormatted binding lets the view format the number; ValidateForm checks
                // the value only when it is not empty.
                if (!this.IsValueInitialisation(homePhone))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.homePhone, value);
            }
        }

        /// <summary>
        /// Gets or sets the HomePhone Error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtHomePhone", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string HomePhoneError
        {
            // ValidateForm sets this when a non-empty home number fails IsValidPhoneNumber.
            get { return this.homePhoneError; }
            set { this.RaiseAndSetIfChanged(ref this.homePhoneError, value); }
        }

        /// <summary>
        /// Gets or sets the portable phone number
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtCellPhone", PropertyNameLogic = ePropertyNameLogic.TextFormatted)]
        public string CellPhone
        {
            get { return this.cellPhone; }
            set
            {
                // Cell numbers are checked with IsValidPortableNumber rather than the general
                // phone check.
                if (!this.IsValueInitialisation(cellPhone))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.cellPhone, value);
            }
        }

        /// <summary>
        /// Gets or sets the CellPhone Error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtCellPhone", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string CellPhoneError
        {
            // ValidateForm sets this when a non-empty cell number fails IsValidPortableNumber.
            get { return this.cellPhoneError; }
            set { this.RaiseAndSetIfChanged(ref this.cellPhoneError, value); }
        }

        /// <summary>
        /// Gets or sets the relative phone number
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtRelativePhone", PropertyNameLogic = ePropertyNameLogic.TextFormatted)]
        public string RelativePhone
        {
            get { return this.relativePhone; }
            set
            {
                // The relative's number is optional and is checked only when filled in.
                if (!this.IsValueInitialisation(relativePhone))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.relativePhone, value);
            }
        }

        /// <summary>
        /// Gets or sets the RelativePhone Error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtRelativePhone", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string RelativePhoneError
        {
            get { return this.relativePhoneError; }
            set { this.RaiseAndSetIfChanged(ref this.relativePhoneError, value); }
        }

        /// <summary>
        /// Gets or sets the doctor phone number
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtDoctorPhone", PropertyNameLogic = ePropertyNameLogic.TextFormatted)]
        public string DoctorPhone
        {
            get { return this.doctorPhone; }
            set
            {
                // The doctor's number is optional and is checked only when filled in.
                if (!this.IsValueInitialisation(doctorPhone))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.doctorPhone, value);
            }
        }

        /// <summary>
        /// Gets or sets the DoctorPhone Error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtDoctorPhone", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string DoctorPhoneError
        {
            get { return this.doctorPhoneError; }
            set { this.RaiseAndSetIfChanged(ref this.doctorPhoneError, value); }
        }
        #endregion

        #region Social Security Number

        /// <summary>
        /// Gets or sets the social security number
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtSocialSecurityNumber")]
        public string SocialSecurityNumber
        {
            get { return this.socialSecurityNumber; }
            set
            {
                // This value takes part in the duplicate check and in VitalInfosEdited, so
                // changing it in edit mode can raise the vital-data warning for group accounts.
                if (!this.IsValueInitialisation(socialSecurityNumber))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.socialSecurityNumber, value);
            }
        }

        /// <summary>
        /// Gets or sets the SocialSecurityNumber Error
        /// </summary>
        [OWPropertyBinding(UIComponentName = "edtSocialSecurityNumber", PropertyNameLogic = ePropertyNameLogic.Error)]
        public string SocialSecurityNumberError
        {
            // ValidateForm sets this for both a missing and an invalid number.
            get { return this.socialSecurityNumberError; }
            set { this.RaiseAndSetIfChanged(ref this.socialSecurityNumberError, value); }
        }
        #endregion

        #region Address

        /// <summary>
        /// Gets or sets the street
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtStreet")]
        public string Street
        {
            get { return this.street; }
            set
            {
                // Geolocation also writes Street, ZipCode and City. ViewModelToEditedPatient
                // compares all four address fields with the stored ones to decide whether the
                // location is recomputed.
                if (!this.IsValueInitialisation(street))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.street, value);
            }
        }

        /// <summary>
        /// Gets or sets the complement
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtComplement")]
        public string Complement
        {
            get { return this.complement; }
            set
            {
                if (!this.IsValueInitialisation(complement))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.complement, value);
            }
        }

        /// <summary>
        /// Gets or sets the ZipCode
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtZipCode")]
        public string ZipCode
        {
            get { return this.zipCode; }
            set
            {
                if (!this.IsValueInitialisation(zipCode))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.zipCode, value);
            }
        }

        /// <summary>
        /// Gets or sets the city
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtCity")]
        public string City
        {
            get { return this.city; }
            set
            {
                if (!this.IsValueInitialisation(city))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.city, value);
            }
        }

        #endregion

        #region Histoire de la maladie et antécédents

        /// <summary>
        /// Gets or sets the diseaseHistory
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtDiseaseHistory")]
        public string DiseaseHistory
        {
            get
            {
                return this.diseaseHistory;
            }
            set
            {
                // Disease history and antecedents are free text that ValidateForm never checks.
                if (!this.IsValueInitialisation(diseaseHistory))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.diseaseHistory, value);
            }
        }

        /// <summary>
        /// Gets or sets the antecedents
        /// </summary>
        [TWPropertyBinding(UIComponentName = "edtAntecedents")]
        public string Antecedents
        {
            get
            {
                return this.antecedents;
            }
            set
            {
                if (!this.IsValueInitialisation(antecedents))
                {
                    this.NeedConfirmBeforeReturns = true;
                }
                this.RaiseAndSetIfChanged(ref this.antecedents, value);
            }
        }

        #endregion

        #region Locate me button
        [OWPropertyBinding(UIComponentName = "btLocateMe", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        [OWPropertyBinding(UIComponentName = "edtStreet", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        [OWPropertyBinding(UIComponentName = "edtComplement", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        [OWPropertyBinding(UIComponentName = "edtZipCode", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        [OWPropertyBinding(UIComponentName = "edtCity", PropertyNameLogic = ePropertyNameLogic.Enabled)]
        public bool IsLocateButtonEnabled
        {
            // The same flag also enables the four address fields, so they cannot be typed into
            // while a lookup is running.
            get => this.isLocateButtonEnabled;
            private set
            {
                // The alpha is updated first so that the button looks dimmed (0.5) whenever it is
                // disabled and fully opaque (1) when it is enabled.
                this.LocateButtonAlpha = value ? 1F : 0.5F;
                this.RaiseAndSetIfChanged(ref this.isLocateButtonEnabled, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "btLocateMe", PropertyNameLogic = ePropertyNameLogic.Alpha)]
        public float LocateButtonAlpha
        {
            get => this.locateButtonAlpha;
            // This is only changed through IsLocateButtonEnabled.
            private set => this.RaiseAndSetIfChanged(ref this.locateButtonAlpha, value);
        }

        /// <summary>
        /// Command used to allow starting of LocateMe
        /// </summary>
        [CommandBinding(UIComponentName = "btLocateMe")]
        public ICommand LocateMeCommand => this.locateMeCommand ?? (this.locateMeCommand = this.BuildCommand(() =>
        {
            this.Geolocate();
        }));

        /// <summary>
        /// Starts an asynchronous device location request; exactly one of the two callbacks is
        /// expected to re-enable the button.
        /// </summary>
        private void Geolocate()
        {
            this.NeedConfirmBeforeReturns = true;
            // The button is disabled before the request so that repeated taps cannot start
            // overlapping lookups.
            this.IsLocateButtonEnabled = false;

            this.Factory.DeviceManager.LocateUser(LocationFound, LocalisationError);
        }

        /// <summary>
        /// Turns the coordinates into an address on the calling thread, then updates the form on
        /// the UI thread.
        /// </summary>
        private void LocationFound(Position coordinates)
        {
            var address = this.Factory.DeviceManager.GetAddressFromCoordinates(new GpsCoordinates(coordinates.Latitude, coordinates.Longitude));

            this.Factory.UIHelper.RunOnUiThread(() =>
            {
                if (address == null)
                {
                    this.ShowGeolocationError();
                }
                else {
                    // Only street, zip code and city are filled; Complement is left as it was.
                    Street = address.Street;
                    ZipCode = address.ZipCode;
                    City = address.City;
                }

                // The button is re-enabled whether or not an address was found.
                this.IsLocateButtonEnabled = true;
            });
        }

        /// <summary>
        /// The failure path also re-enables the button, after the error dialog is shown.
        /// </summary>
        private void LocalisationError()
        {
            this.Factory.UIHelper.RunOnUiThread(() =>
            {
                this.ShowGeolocationError();

                this.IsLocateButtonEnabled = true;
            });
        }

        private void ShowGeolocationError()
        {
            ASUiHelper.ShowErrorDialog("geolocationError".Translate());
        }

        #endregion

        #region Actions
        /// <summary>
        /// This is the public save entry point: it validates first, then runs the duplicate check
        /// and the write under a waiting overlay.
        /// </summary>
        public void SavePatient()
        {
            if (!ValidateForm())
            {
                return;
            }

            Factory.UIHelper.HideKeyboard();

            // Every exit path inside this callback closes the overlay, either here or in
            // SaveAndPop or TrySave.
            Factory.UIHelper.WaitingManager.Show("Sauvegarde", () =>
            {
                // The comparison ignores case, so "Dupont" and "dupont" count as the same; a null
                // field matches only a stored null.
                var nom = Lastname?.ToLower();
                var prenom = Firstname?.ToLower();
                var numSecu = SocialSecurityNumber?.ToLower();
                // This parse cannot fail because ValidateForm already accepted the same string
                // with the same pattern.
                var birthdate = DateTime.ParseExact(Birthdate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Guid.Empty in add mode excludes no one, while in edit mode the patient being
                // edited is left out so that it does not match itself.
                var patientId = IsEditionMode ? editedPatient.PatientId : Guid.Empty;
                // All patients are loaded and filtered in memory; a match needs the same last
                // name, first name, social security number and birthdate.
                if (Factory.DatabaseManager.GetPatients().Where(p => p.Nom?.ToLower() == nom && p.Prenom?.ToLower() == prenom && p.NumeroSecu?.ToLower() == numSecu && p.DateNaissance == birthdate && (patientId == Guid.Empty || p.PatientId != patientId)).Any())
                {
                    // The overlay is closed before the error is shown on the UI thread, and the
                    // form stays open.
                    Factory.UIHelper.WaitingManager.Close();
                    Factory.UIHelper.RunOnUiThread(() =>
                    {
                        ASUiHelper.ShowErrorDialog("Un patient avec le même nom, numéro de sécurité sociale et date de naissance existe déjà.");
                    });
                    return;
                }
                else {
                    SaveAndPop();
                }
            });

        }
        /// <summary>
        /// Writes the patient and pops the view. In edit mode for group accounts a vital-data
        /// change first asks for confirmation, and "save anyway" calls this again with the warning
        /// turned off.
        /// </summary>
        private void SaveAndPop(bool _showWarningIfNeeded = true)
        {
            if (IsEditionMode)
            {
                if (_showWarningIfNeeded && SettingsHelper.LoginType == Selvolia.Medical.Mobile.WebApi.eAppCompteType.Group && VitalInfosEdited())
                {
                    // The overlay is closed before the dialog, so a later "save anyway" runs
                    // without it.
                    Factory.UIHelper.WaitingManager.Close();
                    Factory.UIHelper.ShowDialog(
                        "vitalDataLoss".Translate(),
                        "vitalDataModifiedWarning".Translate(GlobalConsts.LogicielType),
                        new DialogButton("saveAnyway".Translate(), () =>
                        {
                            SaveAndPop(false);
                        }),
                        null,
                        new DialogButton("common_cancel".Translate()),
                        true);

                    return;
                }
                else if (!TrySave(EditPatient))
                {
                    return;
                }
            }
            else if (!TrySave(AddPatient))
            {
                return;
            }

            // The view is popped only after a successful insert or update.
            Factory.UIHelper.WaitingManager.Close();
            Factory.UIHelper.RunOnUiThread(() =>
            {
                this.Factory.Navigator.PopCurrentView(true);
            });
        }

        /// <summary>
        /// Runs a save action and turns any exception into a generic error dialog and a false
        /// result; the details are logged inside SavePatient.
        /// </summary>
        private bool TrySave(Action _save)
        {
            try
            {
                _save();
                return true;
            }
            catch (Exception)
            {
                Factory.UIHelper.WaitingManager.Close();
                Factory.UIHelper.RunOnUiThread(() =>
                {
                    ASUiHelper.ShowErrorDialog("La sauvegarde du patient a échoué.");
                });
                return false;
            }
        }

        /// <summary>
        /// Compares the form's text with the stored values. The birthdate is compared as a
        /// formatted string: a stored DateTime.MinValue becomes "01/01/0001", so any entered date
        /// counts as an edit. The number is compared exactly, so a change of case alone counts too.
        /// </summary>
        private bool VitalInfosEdited() 
        {
            return SocialSecurityNumber != editedPatient.NumeroSecu ||
                Birthdate != editedPatient.DateNaissance.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Validates the form
        /// </summary>
        /// <returns>True if the form is good, false if not</returns>
        private bool ValidateForm()
        {
            // Checks run in a fixed order and stop at the first failure, which sets one message
            // and scrolls to that field, so one error appears per attempt.
            LastnameError = null;
            BirthdateError = null;
            SocialSecurityNumberError = null;

            if (string.IsNullOrEmpty(this.Lastname))
            {
                this.LastnameError = "Le nom du patient n'est pas renseigné";
                Factory.UIHelper.ScrollTo(EdtLastName);
                return false;
            }

            // Birthdate
            if (string.IsNullOrEmpty(this.Birthdate))
            {
                this.BirthdateError = "La date de naissance du patient n'est pas renseignée";
                Factory.UIHelper.ScrollTo(EdtBirthdate);
                return false;
            }
            DateTime birthdateObject;
            if (!DateTime.TryParseExact(this.Birthdate, "dd/MM/yyyy", CultureInfo.InvariantCulture,
                                        DateTimeStyles.None, out birthdateObject))
            {
                this.BirthdateError = "La date de naissance du patient n'est pas valide";
                Factory.UIHelper.ScrollTo(EdtBirthdate);
                return false;
            }
            // The birthdate has no time part, so today's date passes while tomorrow fails.
            if (birthdateObject.CompareTo(DateTime.Now) > 0d)
            {
                this.BirthdateError = "Ce patient est-il vraiment né dans le futur ?!";
                Factory.UIHelper.ScrollTo(EdtBirthdate);
                return false;
            }

            // Social security number
            if (string.IsNullOrEmpty(this.SocialSecurityNumber))
            {
                this.SocialSecurityNumberError = "Le n° de sécurité sociale du patient n'est pas renseigné";
                Factory.UIHelper.ScrollTo(EdtSocialSecurityNumber);
                return false;
            }
            // Starting from false means an exception from the validator counts as an invalid
            // number.
            bool isValid = false;

            try
            {
                isValid = Validator.CheckSocialSecurityNumber(this.SocialSecurityNumber);
            }
            catch (Exception e)
            {
                // trap invalid sec social number exceptions
            }

            if (!isValid)
            {
                this.SocialSecurityNumberError = "Le n° de sécurité sociale du patient n'est pas valide";
                Factory.UIHelper.ScrollTo(EdtSocialSecurityNumber);
                return false;
            }

            // Home phone
            if (!string.IsNullOrEmpty(this.HomePhone) && !this.HomePhone.IsValidPhoneNumber())
            {
                this.HomePhoneError = "phoneNumberNotValid".Translate();
                Factory.UIHelper.ScrollTo(EdtHomePhone);
                return false;
            }

            // Cell phone
            if (!string.IsNullOrEmpty(this.CellPhone) && !this.CellPhone.IsValidPortableNumber())
            {
                this.CellPhoneError = "cellPhoneNumberNotValid".Translate();
                Factory.UIHelper.ScrollTo(EdtCellPhone);
                return false;
            }

            // Relative phone
            if (!string.IsNullOrEmpty(this.RelativePhone) && !this.RelativePhone.IsValidPhoneNumber())
            {
                this.RelativePhoneError = "phoneNumberNotValid".Translate();
                Factory.UIHelper.ScrollTo(EdtRelativePhone);
                return false;
            }

            // Doctor phone
            if (!string.IsNullOrEmpty(this.DoctorPhone) && !this.DoctorPhone.IsValidPhoneNumber())
            {
                this.DoctorPhoneError = "phoneNumberNotValid".Translate();
                Factory.UIHelper.ScrollTo(EdtDoctorPhone);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the form into editedPatient and returns it. SavePatient calls it inside its
        /// transaction, so the Media record created here for a new patient belongs to the same
        /// transaction.
        /// </summary>
        public Patient ViewModelToEditedPatient()
        {
            if (!IsEditionMode)
            {
                // A new patient gets its id only now, when it is saved.
                editedPatient.PatientId = Guid.NewGuid();

                // A picture picked while adding lives only as a file until this point, when it
                // becomes a Media record linked to the patient.
                if (PathHelper.IsUserImagePath(ImgPath))
                {
                    editedPatient.PhotoId = CreatePictureMedia(ImgPath);
                }
            }

            // The address is compared before the fields are overwritten; any difference in the
            // four fields, including null against empty text, triggers UpdateLocalization below.
            var needGeolocation = editedPatient.Rue != Street || editedPatient.Cp != ZipCode || editedPatient.Complement != Complement || editedPatient.Ville != City;
            editedPatient.SyncStatus = eSyncStatus.Entity;
            editedPatient.Prenom = Firstname;
            editedPatient.Nom = Lastname;
            editedPatient.TelFixe = HomePhone;
            editedPatient.TelPortable = CellPhone;
            editedPatient.TelProche = RelativePhone;
            editedPatient.TelMedecin = DoctorPhone;
            editedPatient.NumeroSecu = SocialSecurityNumber;
            editedPatient.Rue = Street;
            editedPatient.Complement = Complement;
            editedPatient.Cp = ZipCode;
            editedPatient.Ville = City;
            editedPatient.HistoireMaladie = DiseaseHistory;
            editedPatient.Antecedents = Antecedents;

            // An empty birthdate leaves the stored date unchanged.
            if(!string.IsNullOrWhiteSpace(Birthdate))
            {
                editedPatient.DateNaissance = DateTime.ParseExact(Birthdate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }

            if(needGeolocation)
            {
                editedPatient.UpdateLocalization();
            }
                
            SavedPatientId = editedPatient.Id;

            return editedPatient;
        }

        /// <summary>
        /// Everything runs in one transaction: building the patient, the practice links and the
        /// insert or update. Errors are logged and rethrown, so the transaction is rolled back and
        /// the view is not popped when the write failed.
        /// </summary>
        private void SavePatient(Action<Patient> _dbAction, bool _isNew)
        {
            // The practice links, the patient write and any photo Media created by
            // ViewModelToEditedPatient all share this one transaction.
            this.Factory.DatabaseManager.RunInTransaction(() =>
            {
                var patient = this.ViewModelToEditedPatient();
                try
                {
                    // Practice links are created only for new patients, only for group accounts
                    // and only when practices are enabled. Each selected id gives one
                    // CabinetPatient row with a new id and the current time, so two selected
                    // practices give two rows.
                    if(_isNew && SettingsHelper.LoginType == Selvolia.Medical.Mobile.WebApi.eAppCompteType.Group && !GlobalConsts.DisableCabinets)
                    {
                        IEnumerable<CabinetPatient> cabinetPatients = SelectedCabinetIds.Select(id => new CabinetPatient()
                        {
                            CabinetId = id,
                            PatientId = patient.PatientId,
                            SyncState = eSyncState.New,
                            State = eCabinetPatientState.UNKNOWN,
                            IsDeleted = false,
                            CabinetPatientId = Guid.NewGuid(),
                            CabinetPatientDt = DateTime.Now
                        });
                        
                        Factory.DatabaseManager.InsertAll(cabinetPatients);
                    }
                    
                    // The insert or update runs after the links are inserted.
                    _dbAction(patient);
                }
                catch (Exception e)
                {
                    this.Factory.LogManager.AddError(e);
                    throw;
                }

                // This is reached only when the write did not throw.
                this.Patient = patient;
            });
        }

        /// <summary>
        /// Inserts the patient, with practice links when they apply; TrySave calls it for add mode.
        /// </summary>
        public void AddPatient()
        {
            SavePatient(p =>
            {
                this.Factory.DatabaseManager.Insert(p);
            }, true);
        }

        /// <summary>
        /// Updates the stored patient and never creates practice links; TrySave calls it for edit
        /// mode.
        /// </summary>
        public void EditPatient()
        {
            SavePatient(p =>
            {
                this.Factory.DatabaseManager.Update(p);
            }, false);
        }
        #endregion

        /// <summary>
        /// Date Picker click callback
        /// </summary>
        /// <param name="pickedDate">Picked date</param>
        protected void OnDatePicked(DateTime pickedDate)
        {
            // The date is stored as text in the same "dd/MM/yyyy" pattern that validation and
            // saving parse, for example "07/11/1975".
            Birthdate = pickedDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Records a picture file as a new Media row by the current user and returns its Id for the
        /// patient's PhotoId. It is called from OnReload in edit mode and from
        /// ViewModelToEditedPatient in add mode, both inside a transaction.
        /// </summary>
        private Guid CreatePictureMedia(string picturePath)
        {
            var picture = new Media()
            {
                MediaId = Guid.NewGuid(),
                Path = picturePath,
                Type = eMediaType.Picture,
                SyncStatus = eSyncStatus.Entity,
                AuteurId = SettingsHelper.UserId
            };

            this.Factory.DatabaseManager.Insert(picture);

            return picture.Id;
        }


    }
}
