using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Lets the user take a picture or pick one of the device's pictures; the chosen picture is
    /// copied to the temporary picture path, then the screen's action runs.
    /// </summary>
    public abstract class PhotoPickerViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        Action onPicked;
        int maxWidthOrHeight;
        AppReactiveList<PhotoItem> photos;

        protected PhotoPickerViewModel(TFactory _factory)
            : base(_factory)
        {
        }

        /// <summary>
        /// The camera tile, then the device's pictures.
        /// </summary>
        [ListBinding(UIComponentName = "rvPhotoPicker")]
        public AppReactiveList<PhotoItem> Photos
        {
            get { return photos; }
            private set { this.RaiseAndSetIfChanged(ref photos, value); }
        }

        /// <summary>
        /// _maxWidthOrHeight bounds the saved picture; 0 keeps its size.
        /// </summary>
        protected void Init(Action _onPicked, int _maxWidthOrHeight)
        {
            onPicked = _onPicked;
            maxWidthOrHeight = _maxWidthOrHeight;
            Photos = Factory.Binder.BuildReactiveList(new[] { new PhotoItem(eAddPhotoRowtype.Camera) }, OnItemClicked);
            Factory.DeviceManager.GetAllImagesPath(paths => Factory.UIHelper.RunOnUiThread(() =>
                Photos.AddRange(paths.Select(p => new PhotoItem(eAddPhotoRowtype.Photo, p)))));
        }

        void OnItemClicked(PhotoItem _item)
        {
            if (_item.Type == eAddPhotoRowtype.Camera)
                Factory.DeviceManager.TakePicture();
            else
                SaveTempPicture(_item.Path);
        }

        /// <summary>
        /// Copies the picture at _path to the temporary picture path and runs the screen's action.
        /// </summary>
        public void SaveTempPicture(string _path)
        {
            byte[] picture = Factory.DeviceManager.LoadPictureFromPath(_path, maxWidthOrHeight);
            string tempPath = PathHelper.GetTempPicturePath(Factory);
            Directory.CreateDirectory(Path.GetDirectoryName(tempPath));
            File.WriteAllBytes(tempPath, picture);
            onPicked?.Invoke();
        }
    }

    /// <summary>
    /// Scans a QR code with the camera and hands the result to the screen.
    /// </summary>
    public abstract class QRCodeScannerViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        : ViewModel<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        protected QRCodeScannerViewModelBase(TFactory _factory)
            : base(_factory)
        {
        }

        /// <summary>
        /// The scanner looks for QR codes only.
        /// </summary>
        public ZXing.Common.DecodingOptions DefaultOptions => new ZXing.Common.DecodingOptions { PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.QR_CODE } };

        /// <summary>
        /// Called by the view with what the camera read; nothing read closes the scanner.
        /// </summary>
        public void ScanComplete(ZXing.Result _result)
        {
            if (_result == null)
                Factory.Navigator.PopCurrentView(false);
            else
                OnScanComplete(_result);
        }

        protected abstract void OnScanComplete(ZXing.Result _scanResult);
    }
}
