/*
 * Activity base that hosts a ZXing scanner fragment with a custom overlay and passes each scan
 * result to the view model. Scanning starts on every resume and stops on pause or after a result.
 * UpdateZoom reaches the camera through private ZXing fields and caches it after the first lookup.
 * ToggleFlash switches the fragment's torch.
 */
using System;
using System.Reflection;
using Android.Hardware;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using ZXing;
using ZXing.Mobile;
using ZXing.Mobile.CameraAccess;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class QRCodeScannerBaseActivity<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId> 
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewModel : QRCodeScannerViewModelBase<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>, new()
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, System.IConvertible, System.IComparable, System.IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        private Camera camera;

        protected abstract int GetFragmentContainerId();

        protected ZXingScannerFragment ScannerFragment { get; set; }

        protected abstract View GetOverlay();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The fragment and overlay are set up before base.OnCreate, so GetOverlay runs before
            // the base activity's own creation steps.
            ScannerFragment = new ZXingScannerFragment();
            ScannerFragment.UseCustomOverlayView = true;
            ScannerFragment.CustomOverlayView = GetOverlay();
            base.OnCreate(savedInstanceState);

            // Replace puts the scanner in the subclass's container, replacing whatever is there,
            // under the tag "ZXINGFRAGMENT".
            this.SupportFragmentManager.BeginTransaction()
                .Replace(GetFragmentContainerId(), ScannerFragment, "ZXINGFRAGMENT")
                .Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Scanning stops inside the callback, so each resume delivers at most one result to
            // ScanComplete.
            ScannerFragment.StartScanning(result =>
            {
                ScannerFragment.StopScanning();
                this.ViewModel.ScanComplete(result);
            }, this.ViewModel.DefaultOptions);
        }

        protected override void OnPause()
        {
            base.OnPause();
            ScannerFragment.StopScanning();
        }

        protected void UpdateZoom(float _percent)
        {
            // The lookup runs only while no camera is cached.
            if(camera == null)
            {
                // bypass zxing visibility and grab the camera from the view

                var scanner = typeof(ZXingScannerFragment).GetField("scanner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ScannerFragment) as ZXingSurfaceView;

                // Each step reads a private field with reflection and casts it with as.
                var cameraAnalyzer = typeof(ZXingSurfaceView).GetField("_cameraAnalyzer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scanner) as CameraAnalyzer;

                var cameraController = typeof(CameraAnalyzer).GetField("_cameraController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cameraAnalyzer) as CameraController;

                camera = cameraController.Camera;
            }
            // Example: MaxZoom 30 and _percent 0.5 give zoom 15; _percent 0 gives 0, which is
            // raised to 1.
            try
            {
                // The camera can still be null here if the controller has none yet, and then
                // nothing changes.
                if (camera != null)
                {
					var parameters = camera.GetParameters();
					var zoom = (int)(parameters.MaxZoom * _percent);
					if(zoom < 1) {
						zoom = 1;
					}
					parameters.Zoom = zoom;
					camera.SetParameters(parameters);
                }
            }
            catch(Java.Lang.RuntimeException)
            {

            }
         }

        protected void ToggleFlash()
        {
            ScannerFragment.ToggleTorch();
        }
    }
}
