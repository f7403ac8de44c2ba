/*
 * Screen for AddSuiviPlaiesViewModel that shows a RecyclerView from the a_add_suivi_plaies layout
 * and, unless the view model is in read mode, a toolbar save action that calls ViewModel.Save. It
 * also exposes string key constants for enum and exudate results and gives its
 * ManageReturnActivity base a French phrase.
 */
using System.Reactive.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;

using I18NPortable;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using Android.OS;
    using AndroidX.AppCompat.Widget;
    using AndroidX.Core.Content;
    using AndroidX.RecyclerView.Widget;
    using Fragment = AndroidX.Fragment.App.Fragment;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddSuiviPlaiesActivity : ManageReturnActivity<AddSuiviPlaiesActivity, AddSuiviPlaiesViewModel>
    {
        public RecyclerView rvSuiviPlaies;

        /// <summary>
        /// Key names kept as public constants; any code that writes or reads a value under one of
        /// them must use the same text, so they change together.
        /// </summary>
        public const string RESULT_ENUM_VALUE = "result_enum_value";
        public const string RESULT_ENUM_DETAILS = "result_enum_details";

        public const string RESULT_EXUDATE_VALUE = "result_exudate_value";
        public const string RESULT_EXUDATE_DETAILS = "result_exudate_details";
        public const string RESULT_EXUDATE_SMELLING = "result_exudate_smelling";
        public const string RESULT_EXUDATE_BLEEDING = "result_exudate_bleeding";

        protected override int LayoutRessourceId => Resource.Layout.a_add_suivi_plaies;

        private const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // In read mode no item is added, so MENU_SAVE can never be selected and Save cannot be
            // reached from the toolbar.
            if (!ViewModel.ReadMode)
            {
                var menuItem = menu.Add(0, MENU_SAVE, 0, ViewModel.ModeSequence ? ViewModel.GetRightBarButtonText() : "save".Translate());
                if (!ViewModel.ModeSequence)
                {
                    menuItem.SetIcon(Resource.Drawable.ic_action_done);
                }
                // Always keeps the item in the toolbar instead of letting it fall into the
                // overflow menu.
                menuItem.SetShowAsActionFlags(ShowAsAction.Always);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == MENU_SAVE)
            {
                ViewModel.Save();
                // Returning true marks the event handled, so the base handler does not also
                // process the save item.
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            // A plain cast: it throws if the view with this id is not a RecyclerView.
            rvSuiviPlaies = (RecyclerView)FindViewById(Resource.Id.rvSuiviPlaies);
        }

        override protected string BackMessageDetails => "ce suivi de plaie";
    }
}
