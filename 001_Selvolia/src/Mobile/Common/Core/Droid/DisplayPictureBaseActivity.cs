/*
 * Picture viewer built on ActivityBase whose view model exposes PicturePath. OnCreate attaches a
 * zoomable PhotoViewAttacher to the image view and binds PicturePath, so each new path calls
 * RefreshPhoto. RefreshPhoto loads the picture through Universal Image Loader or as a drawable
 * resource. After each display, OnImageDisplayed keeps the user's zoom, position and rotation and
 * hides the progress bar.
 */
using Android.Content;
using Android.OS;
using Android.Provider;
using AndroidX.AppCompat.Widget;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Utils;
using ImageViews.Photo;
using Selvolia.Mobile.Common.Droid;
using System;
using System.Linq.Expressions;


namespace Selvolia.Mobile.Common.Core.Droid
{
	public abstract class DisplayPictureBaseActivity<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : DisplayPictureViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind : struct, IConvertible, IComparable, IFormattable
		where TDatabaseManager : IDatabaseManager
		where TLogManager : ILogManager
	{
		private Android.Widget.ImageView IvPhotoView;
		protected abstract Android.Widget.ImageView GetIvPhotoView();

		/// <summary>
		/// Last angle given to SetImageRotation; 0 means none, and OnImageDisplayed reapplies any
		/// other value.
		/// </summary>
		private int Rotation = 0;
		
		protected ImageViews.Photo.PhotoViewAttacher IvAttacher;

		public AndroidX.AppCompat.Widget.AppCompatTextView tvPictureComments;

		private Android.Widget.ProgressBar ProgressBar;
		protected abstract Android.Widget.ProgressBar GetProgressBar();

        protected abstract AndroidX.AppCompat.Widget.AppCompatTextView GetTvPictureComments();

		protected abstract int ResolveDrawableResource(string _path);

		protected override void OnCreate(Bundle bundle)
		{
			// The base call creates the view model, so it must run before BuildBinding below.
			base.OnCreate(bundle);

			IvPhotoView = GetIvPhotoView();
			ProgressBar = GetProgressBar();
			IvAttacher = new PhotoViewAttacher(IvPhotoView);
            // 6 is the normal zoom limit; OnImageDisplayed raises it to 7 only while restoring a
            // zoom.
            IvAttacher.MaximumScale = 6;

            Expression<Func<TViewModel, string>> expr = (vm) => vm.PicturePath;
            BuildBinding(expr, (string path) => { RefreshPhoto(path); });
		}

        /// <summary>
        /// Defaults for the load options: honour EXIF orientation, skip the memory cache, use the
        /// disk cache.
        /// </summary>
        protected virtual bool ConsiderExifParams => true;
        protected virtual bool CacheInMemory => false;
        protected virtual bool CacheOnDisk => true;
		private void RefreshPhoto(string path)
		{
			// A null or empty path leaves the current picture and progress bar as they are.
			if (!string.IsNullOrEmpty(path))
			{
                // Captured now so the failure callback can tell whether another screen became
                // current meanwhile.
                var currentView = Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.Singleton.Navigator.GetCurrentView<IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>>();

				ProgressBar.Visibility = Android.Views.ViewStates.Visible;

                var options = new DisplayImageOptions.Builder()
                    .ImageScaleType(Com.Nostra13.Universalimageloader.Core.Assist.ImageScaleType.NoneSafe)
                    .ConsiderExifParams(ConsiderExifParams)
                    .CacheInMemory(CacheInMemory)
                    .CacheOnDisk(CacheOnDisk)
					.Build();

				if (DroidPathHelper.RequiresUIL(path))
				{
					//on vérifie si c'est un Uri (photo proto DAD) ou si c'est un path sur le server
					if (path.StartsWith("/"))
					{
						//PATH SUR LE SERVEUR
						ImageLoader.Instance.DisplayImage(
							DroidPathHelper.GetImageUri(path),
							IvPhotoView,
							options,
							new Selvolia.Mobile.Common.Droid.ImageLoadingListener(null, null, null,
							(image, view, bmp) => 
							{ 
								OnImageDisplayed(); 
							}));
					}
					else
					{
						//URI
						var thumbnailUrl = GetThumbnailUrl(path);
                        // When this URI's thumbnail is already in the disk cache, it is shown
                        // synchronously first and the full image then loads into the same view.
                        // OnImageDisplayed therefore runs twice, and the second run keeps any zoom
                        // chosen on the thumbnail.
                        if (!string.IsNullOrWhiteSpace(thumbnailUrl) && DiskCacheUtils.FindInCache(thumbnailUrl, ImageLoader.Instance.DiskCache) != null)
						{
                            IvPhotoView.SetImageBitmap(ImageLoader.Instance.LoadImageSync(thumbnailUrl, options));
                            OnImageDisplayed();
                            ImageLoader.Instance.DisplayImage(
								path,
								IvPhotoView,
								options,
								new Selvolia.Mobile.Common.Droid.ImageLoadingListener(null, null, null,
								(url, img, bmp) =>
								{
									OnImageDisplayed();
								}));
						}
						else
						{
							ImageLoader.Instance.DisplayImage(
								path,
								IvPhotoView,
								options,
								new Selvolia.Mobile.Common.Droid.ImageLoadingListener(null, null,
								(url, img, failReason) =>
								{
                                    //ne fait rien si la photo cette view a été fermée dans la ms sec qui précède
                                    var displayedView = Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.Singleton.Navigator.GetCurrentView<IView<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>>();
                                    if(currentView == displayedView)
                                    {
                                        // The retry action reruns RefreshPhoto with the same path.
                                        Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>.Singleton.UIHelper.ShowInfoNotModal("Impossible de charger la photo", "Réessayer", () => { RefreshPhoto(path); }, false);
                                    }
									
								},
								(image, view, bmp) =>
								{
									OnImageDisplayed();
								}));
						}
					}
				}
				else
				{
					//RESOURCE
					IvPhotoView.SetImageResourceSafe(ResolveDrawableResource(path));
					OnImageDisplayed();
				}
			}
		}

        protected abstract string GetThumbnailUrl(string _originalPath);

		/// <summary>
		/// Stored so the rotation can be reapplied after the next image load.
		/// </summary>
		protected void SetImageRotation(int _rotation)
		{
			Rotation = _rotation;
            if (IvAttacher != null)
			    IvAttacher.SetRotationTo(_rotation);
		}

        private void OnImageDisplayed()
		{
            // Does nothing after OnDestroy has nulled IvAttacher, so late loader callbacks are
            // harmless.
            if (IvAttacher != null && IvPhotoView != null)
            {
                //sert à mémoriser le zoom et le drag qui sont sinon perdus au prochain image.setbitmap
                var oldScale = IvAttacher.Scale > 1;
                var oldOrientation = Rotation != 0;
                if (oldScale)
                {
                    //permet de faire un zoom suffisant sur les images de petite taille
                    IvAttacher.MaximumScale = 7;
                }
                var desiredScale = IvAttacher.Scale;
                var oldRect = IvAttacher.DisplayRect;
                // Example: view 1000 px wide, old display rect left at -500, so centerX is 1000.
                // If the new rect's left is -300 after Update and SetScale, newCenterX is 800, and
                // OnDrag(-200) shifts the image so the same point returns to the view's centre.
                var centerX = (IvPhotoView.Width / 2f) - oldRect.Left;
                var centerY = (IvPhotoView.Height / 2f) - oldRect.Top;

                IvAttacher.Update();
                if (oldScale)
                {
                    IvAttacher.SetScale(desiredScale, false);

                    var newRect = IvAttacher.DisplayRect;
                    var newCenterX = (IvPhotoView.Width / 2f) - newRect.Left;
                    var newCenterY = (IvPhotoView.Height / 2f) - newRect.Top;

                    IvAttacher.OnDrag(newCenterX - centerX, newCenterY - centerY);

                    // The limit returns to 6 once the scale is restored.
                    IvAttacher.MaximumScale = 6;
                }
                if (oldOrientation)
                {
                    IvAttacher.SetRotationTo(Rotation);
                }
                if (ProgressBar != null)
                {
                    ProgressBar.Visibility = Android.Views.ViewStates.Gone;
                }
            }
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Nulled after cleanup so OnImageDisplayed stops touching it.
			IvAttacher.Cleanup();
			IvAttacher = null;
			IvPhotoView.SetImageBitmap(null); //null simple : pas besoin de retirer d'UIL
		}

		protected override void FindActivityViews()
		{
			// Called from ActivityBase.OnCreate, before IvPhotoView and ProgressBar are assigned
			// in this class's OnCreate.
			tvPictureComments = GetTvPictureComments();
		}
    }
}
