using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>A Java runnable that runs an action.</summary>
    public class Runnable : Java.Lang.Object, Java.Lang.IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public void Run() => action?.Invoke();
    }

    /// <summary>A text watcher made of actions; any of them may be null.</summary>
    public class TextWatcher : Java.Lang.Object, ITextWatcher
    {
        readonly Action<Java.Lang.ICharSequence, int, int, int> onTextChanged;
        readonly Action<Java.Lang.ICharSequence, int, int, int> beforeTextChanged;
        readonly Action<IEditable> afterTextChanged;

        public TextWatcher(Action<Java.Lang.ICharSequence, int, int, int> onTextChanged, Action<Java.Lang.ICharSequence, int, int, int> beforeTextChanged, Action<IEditable> afterTextChanged)
        {
            this.onTextChanged = onTextChanged;
            this.beforeTextChanged = beforeTextChanged;
            this.afterTextChanged = afterTextChanged;
        }

        public void AfterTextChanged(IEditable s) => afterTextChanged?.Invoke(s);
        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) => beforeTextChanged?.Invoke(s, start, count, after);
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count) => onTextChanged?.Invoke(s, start, before, count);
    }

    /// <summary>Runs an action once, at the view's next layout pass, then stops listening.</summary>
    public class GlobalLayoutObserver : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        readonly View view;
        readonly Action action;

        public GlobalLayoutObserver(View view, Action action)
        {
            this.view = view;
            this.action = action;
        }

        public void OnGlobalLayout()
        {
            view.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            action?.Invoke();
        }
    }

    /// <summary>A broadcast receiver that runs an action.</summary>
    public class BroadcastReceiverAction : BroadcastReceiver
    {
        readonly Action<Context, Intent> action;
        public BroadcastReceiverAction(Action<Context, Intent> action) { this.action = action; }
        public override void OnReceive(Context context, Intent intent) => action?.Invoke(context, intent);
    }

    /// <summary>An image-loading listener made of actions; any of them may be null.</summary>
    public class ImageLoadingListener : Java.Lang.Object, IImageLoadingListener
    {
        readonly Action<string, View> started, cancelled;
        readonly Action<string, View, FailReason> failed;
        readonly Action<string, View, Bitmap> complete;

        public ImageLoadingListener(Action<string, View> onStarted, Action<string, View> onCancelled, Action<string, View, FailReason> onFailed, Action<string, View, Bitmap> onComplete)
        {
            started = onStarted; cancelled = onCancelled; failed = onFailed; complete = onComplete;
        }

        public void OnLoadingStarted(string imageUri, View view) => started?.Invoke(imageUri, view);
        public void OnLoadingCancelled(string imageUri, View view) => cancelled?.Invoke(imageUri, view);
        public void OnLoadingFailed(string imageUri, View view, FailReason failReason) => failed?.Invoke(imageUri, view, failReason);
        public void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage) => complete?.Invoke(imageUri, view, loadedImage);
    }

    public static class DimensionHelper
    {
        /// <summary>Density-independent pixels to pixels on this screen.</summary>
        public static int DpToPx(int dp) => (int)Math.Round(dp * Android.Content.Res.Resources.System.DisplayMetrics.Density);
    }

    public static class AndroidHelper
    {
        /// <summary>The configuration changes activities handle themselves (they are not recreated).</summary>
        public const ConfigChanges ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize;
    }

    public static class HtmlHelper
    {
        public static ISpanned Format(string html) => Html.FromHtml(html ?? "", FromHtmlOptions.ModeLegacy);
    }

    /// <summary>The camera preview the app may hold; Release lets the camera go.</summary>
    public static class CameraPreview
    {
        public static Android.Hardware.Camera Camera { get; set; }
        public static void Release() => Camera = null;
    }

    /// <summary>Runs work in the background, then an action on the UI thread.</summary>
    public class Async
    {
        readonly Action background, ui;

        public Async(Action background, Action ui)
        {
            this.background = background;
            this.ui = ui;
        }

        public Task Execute() => Task.Run(() => background?.Invoke()).ContinueWith(_ => new Handler(Looper.MainLooper).Post(() => ui?.Invoke()));
    }

    public static class BindingHelper
    {
        /// <summary>Runs the action when the view takes focus, and when it is tapped while focused (date fields open their picker so).</summary>
        public static void BindFocusEvent(int viewId, Activity activity, Action action)
        {
            var view = activity.FindViewById(viewId);
            if (view == null) return;
            view.FocusChange += (s, e) => { if (e.HasFocus) action(); };
            view.Click += (s, e) => action();
        }
    }

    public static class ViewExtensions
    {
        /// <summary>Shows a drawable resource; 0 clears the image.</summary>
        public static void SetImageResourceSafe(this ImageView view, int resId)
        {
            if (view == null) return;
            try { view.SetImageResource(resId); }
            catch (OutOfMemoryException) { view.SetImageDrawable(null); }
        }

        /// <summary>Shows a drawable resource left of the text; 0 removes it.</summary>
        public static void SetImageResourceSafe(this TextView view, int resId) => view?.SetCompoundDrawablesWithIntrinsicBounds(resId, 0, 0, 0);

        /// <summary>The view's background colour, white when it has none.</summary>
        public static Color GetBackgroundColorOrWhite(this View view) => (view?.Background as ColorDrawable)?.Color ?? Color.White;
    }
}
