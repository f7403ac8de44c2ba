/*
 * Read-only patient details screen, bound to SeePatientViewModel, showing an avatar and a
 * RecyclerView. An edit item is added to the toolbar only when the view model allows it, and
 * selecting that item calls EditPatient.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using I18NPortable;
using Selvolia.Mobile.Common.Core.Droid;
using System;
using static Android.Content.Res.Resources;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class SeePatientActivity : NotMainActivity<SeePatientActivity, SeePatientViewModel>
    {
        private const int MENU_EDIT = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // This is read when the menu is built, so a later change to ShowBtEdit shows only
            // after the options menu is recreated.
            if (ViewModel.SeePatient.ShowBtEdit)
            {
                var editMenu = menu.Add(0, MENU_EDIT, 0, "editPatient".Translate());
                editMenu.SetIcon(Resource.Drawable.ic_action_image_edit);
                // Always keeps the edit action in the toolbar, never in the overflow menu.
                editMenu.SetShowAsActionFlags(ShowAsAction.Always);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_EDIT))
            {
                ViewModel.EditPatient();
            }

            // The base handler also receives the edit item after EditPatient runs.
            return base.OnOptionsItemSelected(item);
        }

        public ImageView ivwSeePatientAvatar;

        public FrameLayout flSeePatientAvatar;

        public RecyclerView rvPatient;

        protected override int LayoutRessourceId => Resource.Layout.a_see_patient;

        protected override void FindActivityViews()
        {
            ivwSeePatientAvatar = FindViewById<ImageView>(Resource.Id.ivwSeePatientAvatar);
            flSeePatientAvatar = FindViewById<FrameLayout>(Resource.Id.flSeePatientAvatar);
            rvPatient = FindViewById<RecyclerView>(Resource.Id.rvPatient);
        }
    }
}
