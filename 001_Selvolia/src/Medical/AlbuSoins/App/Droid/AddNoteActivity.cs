/*
 * Note screen for AddNoteViewModel: FindActivityViews binds edtNote from the a_add_note layout,
 * OnCreate puts the caret at the end of the note in sequence mode, and the toolbar item built in
 * OnCreateOptionsMenu makes OnOptionsItemSelected call ViewModel.SaveNote. It derives from
 * ManageReturnActivity, which reads BackMessageDetails through the override below.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

using I18NPortable;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using AndroidX.AppCompat.Widget;
    using Fragment = AndroidX.Fragment.App.Fragment;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddNoteActivity : ManageReturnActivity<AddNoteActivity, AddNoteViewModel>
    {
        private const int MENU_SAVE = 1;

        public AppCompatEditText edtNote;

        protected override int LayoutRessourceId => Resource.Layout.a_add_note;

        /// <summary>
        /// French phrase supplied to the ManageReturnActivity base; this class never reads it
        /// itself.
        /// </summary>
        protected override string BackMessageDetails => "cette note";

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // edtNote is read after base.OnCreate, so it must be bound by then;
            // SetSelection(Text.Length) moves the caret past the existing text, e.g. a 5-character
            // note gives position 5.
            if (ViewModel.ModeSequence)
            {
                edtNote.SetSelection(edtNote.Text.Length);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The title always comes from GetRightBarButtonText; only the check-mark icon depends
            // on sequence mode.
            var menuItem = menu.Add(0, MENU_SAVE, 0, ViewModel.GetRightBarButtonText());
            if (!ViewModel.ModeSequence)
            {
                menuItem.SetIcon(Resource.Drawable.ic_action_done);
            }
            menuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_SAVE))
            {
                // After SaveNote the event still reaches the base handler, and its result is
                // returned.
                ViewModel.SaveNote();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void FindActivityViews()
        {
            edtNote = FindViewById<AppCompatEditText>(Resource.Id.edtNote);
        }
    }
}
