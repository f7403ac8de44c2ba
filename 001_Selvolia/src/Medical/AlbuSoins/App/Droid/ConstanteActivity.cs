/*
 * Two activities add a new type from a one-field form. Each inflates its own layout, finds the
 * name edit text, adds a save action to the toolbar and, on save, asks its view model to save a
 * new type. Both pass the same Nomenclature value, eTypeConstante, so they differ only in layout,
 * view model and menu title.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddNewSoinActivity : BackingResultActivity<AddNewSoinActivity, AddNewSoinViewModel>
    {
        protected override int LayoutRessourceId => Resource.Layout.a_add_new_soin;

        public AppCompatEditText edtConstanteName;

        /// <summary>
        /// Menu id of the save action. The same value is defined separately in the second activity
        /// below.
        /// </summary>
        const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var item0 = menu.Add(0, MENU_SAVE, 0, "Sauvegarder soin");
            item0.SetIcon(Resource.Drawable.ic_action_done);
            // IfRoom shows the done icon in the toolbar when space allows and moves it to the
            // overflow menu otherwise.
            item0.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handle presses on the save soin button.  
            if (item.ItemId.Equals(MENU_SAVE))
            {
                // The event is not consumed here, so after saving it still goes on to
                // BackingResultActivity's handler.
                SaveAction();
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtConstanteName = FindViewById<AppCompatEditText>(Resource.Id.edtConstanteName);
        }

        protected override void SaveAction()
        {
            ViewModel.SaveNewType(Nomenclature.eTypeConstante);
        }
    }

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddNewConstanteActivity : BackingResultActivity<AddNewConstanteActivity, AddNewConstanteViewModel>
    {
        protected override int LayoutRessourceId => Resource.Layout.a_add_new_constante;

        public AppCompatEditText edtConstanteName;

        const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var item0 = menu.Add(0, MENU_SAVE, 0, "Sauvegarder constante");
            item0.SetIcon(Resource.Drawable.ic_action_done);
            item0.SetShowAsActionFlags(ShowAsAction.IfRoom);

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handle presses on the saved constante button.  
            if (item.ItemId.Equals(MENU_SAVE))
            {
                // As in the first activity, the save does not end handling, and the base handler
                // still receives the item.
                SaveAction();
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtConstanteName = FindViewById<AppCompatEditText>(Resource.Id.edtConstanteName);
        }

        protected override void SaveAction()
        {
            ViewModel.SaveNewType(Nomenclature.eTypeConstante);
        }
    }
}
