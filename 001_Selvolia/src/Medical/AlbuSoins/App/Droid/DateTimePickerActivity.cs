/*
 * Sets the time picker from the view model's current date and time, then writes each picker change
 * back onto that date. The check mark in the action bar asks the view model to validate.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using I18NPortable;
using AndroidX.AppCompat.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Re-dates a timeline event: the date from its field's picker, the time from the time picker;
    /// the check mark validates.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class DateTimePickerActivity : NotMainActivity<DateTimePickerActivity, DateTimePickerViewModel>
    {
        /// <summary>
        /// Id of the check mark item, matched in OnOptionsItemSelected.
        /// </summary>
        const int MENU_SAVE = 1;

        public AppCompatTextView tvOldDate;
        public AppEditText etNewDate;
        public TimePicker24Hours tpTime;

        protected override int LayoutRessourceId => Resource.Layout.a_date_time_picker;

        protected override void FindActivityViews()
        {
            tvOldDate = FindViewById<AppCompatTextView>(Resource.Id.tvOldDate);
            etNewDate = FindViewById<AppEditText>(Resource.Id.etNewDate);
            tpTime = FindViewById<TimePicker24Hours>(Resource.Id.tpTime);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The picker is set before TimeChanged is subscribed, so these two assignments don't
            // write back to the view model.
            tpTime.Hour = ViewModel.CurrentDateTime.Hour;
            tpTime.Minute = ViewModel.CurrentDateTime.Minute;
            // Date drops the old time before the picker's is added, so hours never accumulate:
            // 14/03 09:30 with the picker at 17:05 gives 14/03 17:05.
            tpTime.TimeChanged += (sender, e) => ViewModel.CurrentDateTime = ViewModel.CurrentDateTime.Date.AddHours(tpTime.Hour).AddMinutes(tpTime.Minute);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, MENU_SAVE, 0, "validate".Translate()).SetIcon(Resource.Drawable.ic_action_done).SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Other items, such as Home, fall through to the base handling.
            if (item.ItemId == MENU_SAVE)
                ViewModel.ValidateInputs();
            return base.OnOptionsItemSelected(item);
        }
    }
}
