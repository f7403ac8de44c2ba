/*
 * Activity base for photo picking that takes the picker RecyclerView from the subclass and handles
 * the camera result.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class PhotoPickerBaseActivity<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : PhotoPickerViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, System.IConvertible, System.IComparable, System.IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        /// <summary>
        /// Request code matched in OnActivityResult; a camera request must be started with it to be
        /// handled here.
        /// </summary>
        private const int GetCameraPhotoRequestCode = 1550;

        protected abstract RecyclerView GetRecyclerView();

        public RecyclerView rvPhotoPicker;

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The result Intent is not read. The view model is handed the temp picture path built
            // from the factory.
            if(resultCode == Result.Ok && requestCode == GetCameraPhotoRequestCode)
            {
                ViewModel.SaveTempPicture(PathHelper.GetTempPicturePath(this.Factory));
            }
            else
            {
                // Results with other codes, or not Ok, go to the base activity.
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        protected override void FindActivityViews()
        {
            // The subclass supplies the view; it is stored when the activity looks up its views.
            rvPhotoPicker = GetRecyclerView();
        }
    }
}
