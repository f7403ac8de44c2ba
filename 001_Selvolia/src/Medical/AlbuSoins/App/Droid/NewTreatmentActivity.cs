/*
 * Form for entering a treatment: name, dosage, quantity, form, note, the morning, noon and evening
 * periods, and weekdays. OnCreate binds each period flag to a selection indicator, which
 * AnimateButton reveals or hides. It also binds each day's image path to that day's icon. The save
 * menu item calls ViewModel.Save. OnResume and OnPause toggle ActivityResumed, so indicators
 * animate only while the screen is in the foreground.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using I18NPortable;
using AndroidX.AppCompat.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using Android.Graphics;
using Android.Animation;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [global::Android.App.Activity(ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden))]
    public class NewTreatmentActivity : ManageReturnActivity<NewTreatmentActivity, NewTreatmentViewModel>
    {
        /// <summary>
        /// Id of the only menu item this activity adds; OnOptionsItemSelected compares against it.
        /// </summary>
        private const int MENU_SAVE = 1;

        /// <summary>
        /// Set true in OnResume and false in OnPause. AnimateButton reads it to decide between
        /// animating and setting visibility directly.
        /// </summary>
        bool ActivityResumed;

        //Témoin du jours selectionné
        View vMorningSelected;
        View vNoonSelected;
        View vEveningSelected;

        /// <summary>
        /// Day icons whose drawables are replaced whenever the matching ImagePath property changes.
        /// </summary>
        ImageView ivMonday;
        ImageView ivTuesday;
        ImageView ivWednesday;
        ImageView ivThursday;
        ImageView ivFriday;
        ImageView ivSaturday;
        ImageView ivSunday;

        public AppCompatEditText etName;
        public AppCompatEditText etDosage;
        public AppCompatEditText etQuantity;
        public AppCompatEditText etForme;
        public AppCompatEditText etNote;
        public FrameLayout vMorning;
        public FrameLayout vNoon;
        public FrameLayout vEvening;
        public FrameLayout flMonday;
        public FrameLayout flTuesday;
        public FrameLayout flWednesday;
        public FrameLayout flThursday;
        public FrameLayout flFriday;
        public FrameLayout flSaturday;
        public FrameLayout flSunday;
        public AppTextView tvAllDays;

        protected override string BackMessageDetails => "ce traitement";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            // The Morning, Noon and Evening flags each drive their own indicator view. Changes
            // that arrive before OnResume, such as during OnCreate, are applied without animation.
            this.BuildBinding<bool>(x => x.Morning, b => AnimateButton(vMorningSelected, b));
            this.BuildBinding<bool>(x => x.Noon, b => AnimateButton(vNoonSelected, b));
            this.BuildBinding<bool>(x => x.Evening, b => AnimateButton(vEveningSelected, b));

            //Bindings
            this.BuildBinding<string>(x => x.MondayImagePath, res => ivMonday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            // The remaining days follow the Monday pattern: the path is resolved to a drawable id
            // and set on that day's icon. Each binding carries a res != null predicate that covers
            // null paths.
            this.BuildBinding<string>(x => x.TuesdayImagePath, res => ivTuesday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            this.BuildBinding<string>(x => x.WednesdayImagePath, res => ivWednesday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            this.BuildBinding<string>(x => x.ThursdayImagePath, res => ivThursday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            this.BuildBinding<string>(x => x.FridayImagePath, res => ivFriday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            this.BuildBinding<string>(x => x.SaturdayImagePath, res => ivSaturday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
            this.BuildBinding<string>(x => x.SundayImagePath, res => ivSunday.SetImageResourceSafe(Resource.Drawable.Resolve(res)), res => res != null);
        }
        protected override int LayoutRessourceId => Resource.Layout.a_treatment_new;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is translated through I18NPortable. IfRoom shows the done icon on the
            // action bar only when space allows; otherwise the item goes to the overflow menu.
            IMenuItem itemSave = menu.Add(0, MENU_SAVE, 0, "save".Translate());
            itemSave.SetIcon(Resource.Drawable.ic_action_done);
            itemSave.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == MENU_SAVE)
            {
                // Returning true after Save keeps the base handler from also processing this tap.
                this.ViewModel.Save();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This flag is set after base.OnResume, so only binding changes that happen after
            // resuming are animated.
            ActivityResumed = true;
        }
        
        protected override void OnPause()
        {
            base.OnPause();
            ActivityResumed = false;
        }

        /// <summary>
        /// Shows or hides a selection indicator by growing or shrinking a circle from the view's
        /// centre. In both directions the view is made visible first so that the animation can be
        /// seen. The end handler then sets the final visibility.
        /// </summary>
        private void AnimateButton(View button, bool selected)
        {
            // CreateCircularReveal exists only from API 21. Older devices, and a paused screen,
            // take the direct branch instead.
            if (ActivityResumed && (int)Build.VERSION.SdkInt >= 21)
            {
                button.Visibility = ViewStates.Visible;
                // For a 40-pixel-wide view the centre x is 20. Selecting grows the radius from 0
                // to 20, and deselecting shrinks it from 20 to 0. Because of integer division, an
                // odd width of 41 also gives 20.
                Animator anim = ViewAnimationUtils.CreateCircularReveal(button, button.Width / 2, button.Height / 2, selected ? 0 : button.Width / 2, selected ? button.Width / 2 : 0);
                anim.SetDuration(100);
                // When deselecting, the view is hidden only at the end, after the shrink has
                // played. Invisible keeps its space in the layout, unlike Gone.
                anim.AnimationEnd += (s, e) => { button.Visibility = selected ? ViewStates.Visible : ViewStates.Invisible ; };
                anim.Start();
            }
            else
            {
               // No animation here: the final visibility is applied immediately.
               button.Visibility = selected ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        protected override void FindActivityViews()
        {
            etName = FindViewById<AppCompatEditText>(Resource.Id.etName);
            etDosage = FindViewById<AppCompatEditText>(Resource.Id.etDosage);
            etQuantity = FindViewById<AppCompatEditText>(Resource.Id.etQuantity);
            etForme = FindViewById<AppCompatEditText>(Resource.Id.etForme);
            etNote = FindViewById<AppCompatEditText>(Resource.Id.etNote);
            vMorning = FindViewById<FrameLayout>(Resource.Id.vMorning);
            vNoon = FindViewById<FrameLayout>(Resource.Id.vNoon);
            vEvening = FindViewById<FrameLayout>(Resource.Id.vEvening);
            flMonday = FindViewById<FrameLayout>(Resource.Id.flMonday);
            flTuesday = FindViewById<FrameLayout>(Resource.Id.flTuesday);
            flWednesday = FindViewById<FrameLayout>(Resource.Id.flWednesday);
            flThursday = FindViewById<FrameLayout>(Resource.Id.flThursday);
            flFriday = FindViewById<FrameLayout>(Resource.Id.flFriday);
            flSaturday = FindViewById<FrameLayout>(Resource.Id.flSaturday);
            flSunday = FindViewById<FrameLayout>(Resource.Id.flSunday);
            tvAllDays = FindViewById<AppTextView>(Resource.Id.tvAllDays);

            

            //Témoin du jours selectionné
            vMorningSelected = FindViewById(Resource.Id.vMorningSelected);
            vNoonSelected = FindViewById(Resource.Id.vNoonSelected);
            vEveningSelected = FindViewById(Resource.Id.vEveningSelected);

            ivMonday = FindViewById<ImageView>(Resource.Id.ivMonday);
            ivTuesday = FindViewById<ImageView>(Resource.Id.ivTuesday);
            ivWednesday = FindViewById<ImageView>(Resource.Id.ivWednesday);
            ivThursday = FindViewById<ImageView>(Resource.Id.ivThursday);
            ivFriday = FindViewById<ImageView>(Resource.Id.ivFriday);
            ivSaturday = FindViewById<ImageView>(Resource.Id.ivSaturday);
            ivSunday = FindViewById<ImageView>(Resource.Id.ivSunday);
        }
    }
}
