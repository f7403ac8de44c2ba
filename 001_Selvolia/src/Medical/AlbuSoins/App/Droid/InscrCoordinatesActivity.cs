/*
 * Collects first name, last name and phone number in public edit fields that
 * InscrCoordinatesViewModel can read. It also adds a done action to the toolbar whose tap calls
 * SaveCoordinates. The welcomeExplanation block is exposed as well, so the view model can reach
 * it.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using I18NPortable;
using Selvolia.Mobile.Common.Droid;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class InscrCoordinatesActivity : InscrActivityBase<InscrCoordinatesActivity, InscrCoordinatesViewModel>
    {
        public AppCompatEditText edtFirstname;
        public AppCompatEditText edtLastname;
        public AppCompatEditText edtPhone;
        public LinearLayout welcomeExplanation;

        const int MENU_NEXT = 1;

        protected override int LayoutRessourceId => Resource.Layout.a_inscr_coordinates;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title is a fixed literal rather than a Translate() key, so it does not follow
            // the app language. The done icon shows in the toolbar only when there is room.
            IMenuItem doneItem = menu.Add(0, MENU_NEXT, 0, "Suivant");
            doneItem.SetIcon(Resource.Drawable.ic_action_done);
            doneItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // SaveCoordinates takes no arguments. The event is not consumed: the base still
            // handles it, and its return value is what this method returns.
            if (item.ItemId.Equals(MENU_NEXT)) this.ViewModel.SaveCoordinates();
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtFirstname = FindViewById<AppCompatEditText>(Resource.Id.edtFirstname);
            edtLastname = FindViewById<AppCompatEditText>(Resource.Id.edtLastname);
            edtPhone = FindViewById<AppCompatEditText>(Resource.Id.edtPhone);
            welcomeExplanation = FindViewById<LinearLayout>(Resource.Id.welcomeExplanation);
        }
    }
}
