using Android.App;
using Android.Graphics;
using Android.Views;

using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Content;
using Com.Nostra13.Universalimageloader.Core.Display;
using Com.Nostra13.Universalimageloader.Core.Download;

using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;

using System.Collections;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Adapter de l'aperçu photo.
    /// </summary>
    public class PhotoPickerAdapter : BasePhotoPickerAdapter<PhotoPickerViewModel>
    {
        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="_inflater">Inflater Android.</param>
        /// <param name="_items">Items liés à l'adapter.</param>
        /// <param name="_vm">View model</param>
        public PhotoPickerAdapter(LayoutInflater _inflater, IList _items, PhotoPickerViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        /// <summary>
        /// Layout caméra.
        /// </summary>
        protected override int LayoutCamera => Resource.Layout.i_photo_picker_camera;

        /// <summary>
        /// Layout images.
        /// </summary>
        protected override int LayoutImage => Resource.Layout.i_photo_picker_image;

        /// <summary>
        /// Layout caméra non autorisée.
        /// </summary>
        protected override int LayoutNoCamera => Resource.Layout.i_photo_picker_camera_btn;

        /// <summary>
        /// Paramètres par défaut pour l'imageloader.
        /// </summary>
        /// <returns>Paramètres par défaut pour l'imageloader.</returns>
        protected override DisplayImageOptions GetUILDefaultOptions()
        {
            // Unlike the list adapters, the picker uses the default image loader config without
            // enabling disk caching.
            return DisplayImageOptionsHelper.GetDefaultConfig();
        }

        /// <summary>
        /// Activité.
        /// </summary>
        protected override Activity CurrentActivity => Factory.Singleton.Navigator.GetCurrentView<Activity>();
    }
}
