/*
 * Android screen for entering a value through AddConstanteViewModel, built on the a_add_constante
 * layout with two paired edit fields, one single edit field, an image view and three text views.
 * FindActivityViews fills the view fields, OnCreate uses them once base.OnCreate has returned, and
 * the toolbar item built in OnCreateOptionsMenu leads OnOptionsItemSelected to
 * ViewModel.SaveValue. ViewModel.ModeSequence changes both how that item looks and where the caret
 * starts.
 */
using System;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using I18NPortable;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using AndroidX.AppCompat.Widget;
    using Fragment = AndroidX.Fragment.App.Fragment;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddConstanteActivity : NotMainActivity<AddConstanteActivity, AddConstanteViewModel>
    {
        /// <summary>
        /// Public view references assigned in FindActivityViews from the ids of the same name; they
        /// hold null until that method has run.
        /// </summary>
        public AppCompatEditText edtMultipleValues1;

        public AppCompatEditText edtMultipleValues2;

        public AppCompatEditText edtSingleValue;

        public AppCompatImageView ivwIcon;

        public AppCompatTextView tvwPreviousValue;

        public AppCompatTextView tvwPreviousValueDate;

        public AppCompatTextView tvwPreviousValueTitle;

        /// <summary>
        /// Item id of the toolbar save action, matched again in OnOptionsItemSelected.
        /// </summary>
        private const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // In sequence mode the title comes from ViewModel.GetRightBarButtonText, otherwise
            // from the translated "save" key; group and order are both 0.
            var menuItem = menu.Add(0, MENU_SAVE, 0, ViewModel.ModeSequence ? ViewModel.GetRightBarButtonText() : "save".Translate());
            // The check-mark icon is set only outside sequence mode, so in sequence mode the item
            // carries just its text title.
            if (!ViewModel.ModeSequence)
            {
                menuItem.SetIcon(Resource.Drawable.ic_action_done);
            }
            // IfRoom puts the item in the toolbar when there is space and in the overflow menu
            // otherwise.
            menuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // These reads come after base.OnCreate, so the edit fields must already be assigned by
            // then or the calls fail on null.
            if (ViewModel.ModeSequence)
            {
                // With IsTensionArterielle only the first of the paired fields gets the caret,
                // otherwise the single field does; SetSelection(Text.Length) puts it after the
                // existing text, e.g. "120" gives position 3 so typing appends, and an empty field
                // gives 0.
                if (ViewModel.IsTensionArterielle)
                {
                    edtMultipleValues1.SetSelection(edtMultipleValues1.Text.Length);
                }
                else
                {
                    edtSingleValue.SetSelection(edtSingleValue.Text.Length);
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_SAVE))
            {
                // SaveValue runs and the event still goes on to the base handler, whose result is
                // returned.
                ViewModel.SaveValue();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtMultipleValues1 = FindViewById<AppCompatEditText>(Resource.Id.edtMultipleValues1);
            edtMultipleValues2 = FindViewById<AppCompatEditText>(Resource.Id.edtMultipleValues2);
            edtSingleValue = FindViewById<AppCompatEditText>(Resource.Id.edtSingleValue);
            ivwIcon = FindViewById<AppCompatImageView>(Resource.Id.ivwIcon);
            tvwPreviousValue = FindViewById<AppCompatTextView>(Resource.Id.tvwPreviousValue);
            tvwPreviousValueDate = FindViewById<AppCompatTextView>(Resource.Id.tvwPreviousValueDate);
            tvwPreviousValueTitle = FindViewById<AppCompatTextView>(Resource.Id.tvwPreviousValueTitle);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_add_constante;
    }
}
