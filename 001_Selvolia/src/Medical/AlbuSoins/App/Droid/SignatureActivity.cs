/*
 * Captures a drawn signature in AppSignatureView. Once the view model exists, the explanation
 * label is filled from it. The always-visible save action passes the signature view itself to
 * SaveAndClose.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = AndroidHelper.ConfigurationChanges)]
    public class SignatureActivity : NotMainActivity<SignatureActivity, SignatureViewModel>
    {
        protected override int LayoutRessourceId => Resource.Layout.a_signature;

        public AppSignatureView signatureView;
        public TextView tvSignatureExplanation;

        public const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            IMenuItem doneItem = menu.Add(0, MENU_SAVE, 0, "Sauvegarder signature");
            doneItem.SetIcon(Resource.Drawable.ic_action_done);
            doneItem.SetShowAsActionFlags(ShowAsAction.Always);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Needs tvSignatureExplanation to be looked up before this hook runs; if the field is
        /// still null, setting Text throws.
        /// </summary>
        protected override void OnViewModelInstanciated(Bundle bundle)
        {
            base.OnViewModelInstanciated(bundle);
            tvSignatureExplanation.Text = ViewModel.GetSignatureExplanation();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The whole signature view is passed rather than extracted data. The event still
            // reaches the base afterwards, and its return value is returned.
            if (item.ItemId.Equals(MENU_SAVE)) this.ViewModel.SaveAndClose(signatureView);
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            signatureView = FindViewById<AppSignatureView>(Resource.Id.signatureView);
            tvSignatureExplanation = FindViewById<TextView>(Resource.Id.tvSignatureExplanation);
        }
    }
}
