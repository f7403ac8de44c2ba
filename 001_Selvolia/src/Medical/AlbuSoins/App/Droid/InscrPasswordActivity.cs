/*
 * Credentials step of the Inscr flow. It exposes email, password and confirmation edit fields, and
 * adds a translated "finish" done action that calls SaveAccount on InscrPasswordViewModel. The
 * view model receives no arguments from this screen, only the public fields.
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
    public class InscrPasswordActivity : InscrActivityBase<InscrPasswordActivity, InscrPasswordViewModel>
    {
        public AppCompatEditText edtEmail;
        public AppCompatEditText edtPassword;
        public AppCompatEditText edtPasswordconfirm;

        const int MENU_NEXT = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title comes from the "finish" translation key. With ShowAsAction.IfRoom, the
            // item drops into the overflow menu when the toolbar is full.
            IMenuItem doneItem = menu.Add(0, MENU_NEXT, 0, "finish".Translate());
            doneItem.SetIcon(Resource.Drawable.ic_action_done);
            doneItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // SaveAccount runs, then the event still reaches the base, whose return value is
            // returned. Any validation or navigation happens inside the view model.
            if(item.ItemId.Equals(MENU_NEXT)) this.ViewModel.SaveAccount();
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtEmail = FindViewById<AppCompatEditText>(Resource.Id.edtEmail);
            edtPassword = FindViewById<AppCompatEditText>(Resource.Id.edtPassword);
            edtPasswordconfirm = FindViewById<AppCompatEditText>(Resource.Id.edtPasswordconfirm);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_inscr_password;
    }
}
