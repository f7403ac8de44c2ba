/*
 * Memo screen for MemoViewModel: FindActivityViews takes an image view, a FrameLayout, an
 * AppButton and an AppEditText from the a_memo layout, and a toolbar item with a fixed French
 * title leads OnOptionsItemSelected to ViewModel.SaveMemo. AppButton and AppEditText come from the
 * Selvolia.Mobile.Common.Droid namespace, and the ManageReturnActivity base reads
 * BackMessageDetails.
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
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using AndroidX.AppCompat.Widget;
    using Fragment = AndroidX.Fragment.App.Fragment;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class MemoActivity : ManageReturnActivity<MemoActivity, MemoViewModel>
    {
        public AppCompatImageView btRecordMemo;

        public FrameLayout flRecordMemo;

        public AppButton buttonMemoNewRecord;

        public AppEditText edtMemoDescription;

        /// <summary>
        /// Phrase read by the ManageReturnActivity base through this override.
        /// </summary>
        override protected string BackMessageDetails => "ce mémo";

        private const int MENU_SAVE = 1;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var menuItem = menu.Add(0, MENU_SAVE, 0, "Sauvegarder mémo");
            menuItem.SetIcon(Resource.Drawable.ic_action_done);
            menuItem.SetShowAsActionFlags(ShowAsAction.IfRoom);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId.Equals(MENU_SAVE))
            {
                // After saving, the event goes on to the base handler and its result is returned.
                ViewModel.SaveMemo();
            }

            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Only forwards to the base; any setup beyond that lives in ManageReturnActivity.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }
        protected override void FindActivityViews()
        {
            btRecordMemo = FindViewById<AppCompatImageView>(Resource.Id.btRecordMemo);
            flRecordMemo = FindViewById<FrameLayout>(Resource.Id.flRecordMemo);
            buttonMemoNewRecord = FindViewById<AppButton>(Resource.Id.buttonMemoNewRecord);
            edtMemoDescription = FindViewById<AppEditText>(Resource.Id.edtMemoDescription);
        }

        protected override int LayoutRessourceId => Resource.Layout.a_memo;
    }
}
