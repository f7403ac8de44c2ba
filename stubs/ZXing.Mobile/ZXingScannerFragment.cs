// Stand-in for ZXing.Net.Mobile's Android scanner (ZXing.Mobile), which no registry serves.
// There is no camera: the fragment shows its overlay, StartScanning keeps the handler and the
// options, and Scan stands for a QR code held before the camera (the host's `scan <text>`): while
// scanning, the handler gets its text. The private fields the app reaches by reflection
// (scanner, _cameraAnalyzer, _cameraController) exist; the camera is null.
using System;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace ZXing.Mobile.CameraAccess
{
    public class CameraController
    {
        public Android.Hardware.Camera Camera => null;
    }

    public class CameraAnalyzer
    {
        readonly CameraController _cameraController = new CameraController();
        internal CameraController Controller => _cameraController;
    }
}

namespace ZXing.Mobile
{
    public class SurfaceViewPlaceholder : Android.Views.View
    {
        public SurfaceViewPlaceholder(Android.Content.Context context) : base(context) { }
    }

    public class ZXingSurfaceView : SurfaceViewPlaceholder
    {
        readonly CameraAccess.CameraAnalyzer _cameraAnalyzer = new CameraAccess.CameraAnalyzer();
        public ZXingSurfaceView(Android.Content.Context context) : base(context) { }
        internal CameraAccess.CameraAnalyzer Analyzer => _cameraAnalyzer;
    }

    public class ZXingScannerFragment : AndroidX.Fragment.App.Fragment
    {
        ZXingSurfaceView scanner;

        public bool UseCustomOverlayView { get; set; }
        public Android.Views.View CustomOverlayView { get; set; }
        public bool IsScanning { get; private set; }
        public bool IsTorchOn { get; private set; }
        public Action<Result> ResultHandler { get; private set; }
        public ZXing.Common.DecodingOptions ScanningOptions { get; private set; }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var frame = new FrameLayout(inflater.Context);
            scanner = new ZXingSurfaceView(inflater.Context);
            frame.AddView(scanner);
            if (UseCustomOverlayView && CustomOverlayView != null)
            {
                (CustomOverlayView.Parent as ViewGroup)?.RemoveView(CustomOverlayView);
                frame.AddView(CustomOverlayView);
            }
            return frame;
        }

        /// <summary>Starts the (absent) camera: the handler is kept for Scan.</summary>
        public void StartScanning(Action<Result> scanResultHandler, ZXing.Common.DecodingOptions options = null)
        {
            scanner ??= new ZXingSurfaceView(Context);
            ResultHandler = scanResultHandler;
            ScanningOptions = options;
            IsScanning = true;
        }

        /// <summary>The camera sees a QR code holding the text; false when not scanning.</summary>
        public bool Scan(string text)
        {
            if (!IsScanning || ResultHandler == null)
                return false;
            ResultHandler(new Result(text, null, null, BarcodeFormat.QR_CODE));
            return true;
        }

        public void StopScanning() => IsScanning = false;
        public void ToggleTorch() => IsTorchOn = !IsTorchOn;
    }
}
