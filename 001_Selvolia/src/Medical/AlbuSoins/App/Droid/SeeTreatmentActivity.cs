/*
 * Read-only screen showing a treatment's name, dosage, days, note and the periods selected. An
 * edit item on the action bar sends taps to the view model's OnEditClicked. Apart from that item,
 * the activity only names its layout and looks up views in FindActivityViews.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using I18NPortable;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [global::Android.App.Activity(ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden))]
    public class SeeTreatmentActivity : NotMainActivity<SeeTreatmentActivity, SeeTreatmentViewModel>
    {
        /// <summary>
        /// Id of the edit item, matched in OnOptionsItemSelected.
        /// </summary>
        private const int MENU_EDIT = 1;

        public AppCompatTextView tvTreatmentName;
        public AppCompatTextView tvTreatmentDosage;
        public AppCompatTextView tvTreatmentDays;
        public AppCompatTextView tvTreatmentNote;
        public FrameLayout flTreatmentNoteContainer;
        public FrameLayout flTreatmentNote;
        public AppCompatTextView vMorningSelected;
        public AppCompatTextView vNoonSelected;
        public AppCompatTextView vEveningSelected;
        public LinearLayout llTreatmentPeriod;

        protected override int LayoutRessourceId => Resource.Layout.a_treatment_see;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            IMenuItem itemEdit = menu.Add(0, MENU_EDIT, 0, "edit".Translate());
            itemEdit.SetIcon(Resource.Drawable.ic_action_image_edit);
            // IfRoom shows the edit icon on the action bar only when there is space; otherwise the
            // item goes to the overflow menu.
            itemEdit.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Equals on the int id works the same as ==.
            if (item.ItemId.Equals(MENU_EDIT))
            {
                this.ViewModel.OnEditClicked();
            }

            // An edit tap reaches this line too, because the branch above does not return. The
            // base handler's result is returned in either case.
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            tvTreatmentName = FindViewById<AppCompatTextView>(Resource.Id.tvTreatmentName);
            tvTreatmentDosage = FindViewById<AppCompatTextView>(Resource.Id.tvTreatmentDosage);
            tvTreatmentDays = FindViewById<AppCompatTextView>(Resource.Id.tvTreatmentDays);
            tvTreatmentNote = FindViewById<AppCompatTextView>(Resource.Id.tvTreatmentNote);
            // Both flTreatmentNoteContainer and flTreatmentNote refer to the single FrameLayout
            // with id flTreatmentNote.
            flTreatmentNoteContainer = FindViewById<FrameLayout>(Resource.Id.flTreatmentNote);
            flTreatmentNote = flTreatmentNoteContainer;
            // In this layout the period indicators are text views, unlike the plain Views in
            // NewTreatmentActivity.
            vMorningSelected = FindViewById<AppCompatTextView>(Resource.Id.vMorningSelected);
            vNoonSelected = FindViewById<AppCompatTextView>(Resource.Id.vNoonSelected);
            vEveningSelected = FindViewById<AppCompatTextView>(Resource.Id.vEveningSelected);
            llTreatmentPeriod = FindViewById<LinearLayout>(Resource.Id.llTreatmentPeriod);
        }
    }
}
