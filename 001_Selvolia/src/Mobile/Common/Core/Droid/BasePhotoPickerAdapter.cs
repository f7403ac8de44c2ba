/*
 * Base RecyclerView adapter for a photo picker grid holding two row kinds: a camera button and
 * photo thumbnails. GetItemViewType maps each PhotoItem's Type to a RowType constant.
 * OnCreateViewHolder uses that constant to pick the layout, and for camera rows it also checks the
 * camera permission. OnBindViewHolder loads the image for photo rows through the shared
 * ImageLoader, using options taken from the subclass once at construction. Derived classes supply
 * the layouts, the image options and the activity used for the permission check.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core.Droid
{
public abstract class BasePhotoPickerAdapter<TVm> : BaseRecyclerViewAdapter<PhotoItem, TVm>
    {
        /// <summary>
        /// View type ids returned by GetItemViewType and checked in OnCreateViewHolder; the two
        /// must stay in step.
        /// </summary>
        private static class RowType 
		{
            public const int CameraBtn = 0;
            public const int Photo = 1;
        }

        DisplayImageOptions _options;

        protected abstract DisplayImageOptions GetUILDefaultOptions();

        protected abstract int LayoutImage { get; }
        protected abstract int LayoutNoCamera { get; }
        protected abstract int LayoutCamera { get; }

	    protected abstract Activity CurrentActivity { get; }


        public BasePhotoPickerAdapter(LayoutInflater _inflater, System.Collections.IList _items, TVm _vm) : base(_inflater, _items, _vm)
        {
            // GetUILDefaultOptions runs inside the base constructor, before any derived
            // constructor body, so an override must not depend on state that body sets.
            _options = GetUILDefaultOptions();
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var vh = (PhotoPickerVH)holder;
            var item = GetItem(position);
            if (item != null)
            {
                if (item.Type == eAddPhotoRowtype.Photo)
                {
                    // Clears the image left on a recycled holder, so an old photo does not show
                    // while the new one loads.
                    vh.ivPhoto.SetImageBitmap(null);
                    // A height of 0 means the view has not been laid out yet, so the load waits
                    // for a global layout pass; otherwise it loads at once.
                    if(vh.ivPhoto.Height != 0)
                    {
                        ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(item.Path), vh.ivPhoto, _options);
                    } 
                    else
                    {
                        vh.ivPhoto.ViewTreeObserver.AddOnGlobalLayoutListener(new GlobalLayoutObserver(vh.ivPhoto, () => {
                           ImageLoader.Instance.DisplayImage(DroidPathHelper.GetImageUri(item.Path), vh.ivPhoto, _options); 
                        }));
                    }

                }
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == RowType.CameraBtn)
            {
                // The permission is checked when the holder is created, not on each bind, so a
                // reused holder keeps the layout it was created with.
                bool isCameraAvailable = DroidPermissionManager.Instance.HasPermissions(this.CurrentActivity, Android.Manifest.Permission.Camera);
                var layout = isCameraAvailable ? LayoutCamera : LayoutNoCamera;

                var vh = new PhotoPickerVH(Inflater.Inflate(layout, parent, false), OnItemClicked);
                return vh;
            }
            if (viewType == RowType.Photo)
            {
                var vh = new PhotoPickerVH(Inflater.Inflate(LayoutImage, parent, false), OnItemClicked);
               return vh;
            }
            // Any viewType other than the two RowType values ends here.
            throw new ArgumentException($"Aucun correspondance pour le viewType ({viewType}).");
        }

        /// <summary>
        /// A null item, including any position GetItem cannot read, counts as a photo row; any
        /// non-null item whose Type is not Photo becomes the camera button.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (GetItem(position) != null) {
                if (GetItem(position).Type == eAddPhotoRowtype.Photo) {
                    return RowType.Photo;
                }
                return RowType.CameraBtn;
            }
            return RowType.Photo;
        }
    }
    public class PhotoPickerVH : ClickableViewHolder
    {
        public DynamicHeightImageView ivPhoto { get; set; }
        public PhotoPickerVH(View itemView, Action<int> onItemClick) : base(itemView, onItemClick)
        {
            ivPhoto = itemView.FindViewById<DynamicHeightImageView>(Resource.Id.ivPhoto);
        }
    }
}
