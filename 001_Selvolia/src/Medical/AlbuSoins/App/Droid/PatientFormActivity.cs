/*
 * Patient creation and editing form, bound to PatientFormViewModel. The toolbar save item and the
 * SaveAction override both route to SavePatient on the view model. FindActivityViews locates the
 * plain inputs by id. The birthdate and cabinet fields are instead taken from inside composite row
 * widgets, and the cabinet row's delete button is hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using I18NPortable;
using Selvolia.Mobile.Common.Droid;
using System;
using Xamarin.Essentials;
using static Android.Content.Res.Resources;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class PatientFormActivity : BackingResultActivity<PatientFormActivity, PatientFormViewModel>
    {
        /// <summary>
        /// This is the id given to the save menu item and matched in OnOptionsItemSelected.
        /// </summary>
        private const int MENU_SAVE = 1;

        /// <summary>
        /// This is called from the save menu item below, which maps it to the view model's save.
        /// </summary>
        protected override void SaveAction()
        {
            ViewModel.SavePatient();
        }
        /// <summary>
        /// This is a fixed French phrase handed to the base class as is, not passed through
        /// Translate.
        /// </summary>
        protected override string BackMessageDetails => "ce patient";
        protected override int LayoutRessourceId => Resource.Layout.a_patient_form;

        public ImageView ivwPhoto;

        public LinearLayout btLocateMe;

        public AppCompatEditText edtAntecedents;

        /// <summary>
        /// This is not found by its own id. It is the inner edit text of the birthdate row widget,
        /// assigned in FindActivityViews.
        /// </summary>
        public Selvolia.Mobile.Common.Droid.AppEditText edtBirthdate;

        public Selvolia.Mobile.Common.Droid.SpacedEditText edtCellPhone;

        public AppCompatEditText edtCity;

        public AppCompatEditText edtComplement;

        public AppCompatEditText edtDiseaseHistory;

        public Selvolia.Mobile.Common.Droid.SpacedEditText edtDoctorPhone;

        public AppCompatEditText edtFirstname;

        public Selvolia.Mobile.Common.Droid.SpacedEditText edtHomePhone;

        public AppCompatEditText edtLastname;

        public Selvolia.Mobile.Common.Droid.SpacedEditText edtRelativePhone;

        public Selvolia.Mobile.Common.Droid.AppEditText edtSocialSecurityNumber;

        public AppCompatEditText edtStreet;

        public AppCompatEditText edtZipCode;

        public FrameLayout flPhoto;

        /// <summary>
        /// This is the right-hand button of the same birthdate row widget.
        /// </summary>
        public AppCompatImageView ivBirthdate;

        /// <summary>
        /// This is the inner edit text of the cabinet selection widget, not a standalone view.
        /// </summary>
        public Selvolia.Mobile.Common.Droid.AppEditText edtCabinets;

        /// <summary>
        /// This is the selection icon of the cabinet selection widget.
        /// </summary>
        public AppCompatImageView ivSelectionCabinet;

        public LinearLayout llCabinetsContainer;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is hard-coded French. IfRoom shows the done icon in the toolbar when space
            // allows and otherwise moves the item into the overflow menu.
            var doneMenu = menu.Add(0, MENU_SAVE, 0, "Sauvegarder patient");
            doneMenu.SetIcon(Resource.Drawable.ic_action_done);
            doneMenu.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Equals on an int compares by value, so this behaves like ==.
            if (item.ItemId.Equals(MENU_SAVE))
            {
                SaveAction();
            }

            // Every item still reaches the base handler, the save item included, so base handling
            // such as the home button keeps working.
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            this.ivwPhoto = this.FindViewById<ImageView>(Resource.Id.ivwPhoto);
            this.btLocateMe = this.FindViewById<LinearLayout>(Resource.Id.btLocateMe);
            this.edtAntecedents = this.FindViewById<AppCompatEditText>(Resource.Id.edtAntecedents);
            this.edtCellPhone = this.FindViewById<Selvolia.Mobile.Common.Droid.SpacedEditText>(Resource.Id.edtCellPhone);
            this.edtCity = this.FindViewById<AppCompatEditText>(Resource.Id.edtCity);
            this.edtComplement = this.FindViewById<AppCompatEditText>(Resource.Id.edtComplement);
            this.edtDiseaseHistory = this.FindViewById<AppCompatEditText>(Resource.Id.edtDiseaseHistory);
            this.edtDoctorPhone = this.FindViewById<Selvolia.Mobile.Common.Droid.SpacedEditText>(Resource.Id.edtDoctorPhone);
            this.edtFirstname = this.FindViewById<AppCompatEditText>(Resource.Id.edtFirstname);
            this.edtHomePhone = this.FindViewById<Selvolia.Mobile.Common.Droid.SpacedEditText>(Resource.Id.edtHomePhone);
            this.edtLastname = this.FindViewById<AppCompatEditText>(Resource.Id.edtLastname);
            this.edtRelativePhone = this.FindViewById<Selvolia.Mobile.Common.Droid.SpacedEditText>(Resource.Id.edtRelativePhone);
            this.edtSocialSecurityNumber = this.FindViewById<Selvolia.Mobile.Common.Droid.AppEditText>(Resource.Id.edtSocialSecurityNumber);
            this.edtStreet = this.FindViewById<AppCompatEditText>(Resource.Id.edtStreet);
            this.edtZipCode = this.FindViewById<AppCompatEditText>(Resource.Id.edtZipCode);
            this.flPhoto = this.FindViewById<FrameLayout>(Resource.Id.flPhoto);
            this.llCabinetsContainer = this.FindViewById<LinearLayout>(Resource.Id.llCabinetsContainer);
                        
            // The birthdate fields point at children of this composite. If the id is missing from
            // the layout, dotBirthdate is null and the next line throws.
            var dotBirthdate = FindViewById<DateOrTimeRowEditText>(Resource.Id.dotPatientBirthdate);
            this.edtBirthdate = dotBirthdate.EditText;
            this.ivBirthdate = dotBirthdate.IvRightButton;

            var setCabinet = FindViewById<SelectionEditText>(Resource.Id.setCabinets);
            // The delete button is hidden, which leaves only the edit text and the selection icon
            // usable for picking a cabinet.
            setCabinet.DeleteImageView.Visibility = ViewStates.Gone;
            this.edtCabinets = setCabinet.EditText;
            this.ivSelectionCabinet = setCabinet.SelectionImageView;
            
        }
    }
}
