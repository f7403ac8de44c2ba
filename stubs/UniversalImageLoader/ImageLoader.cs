// Stand-in for Universal Image Loader (Com.Nostra13.Universalimageloader), which no registry
// serves. ImageLoader really loads: file:// paths from disk, drawable:// as a blank image, http(s):// URIs through the
// configured downloader (BaseImageDownloader uses HttpClient); the
// bytes become the ImageView's bitmap on the UI queue and the listener is told. Memory and disk
// caches are dictionaries keyed by URI (the disk cache writes files under the temp folder).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Cache.Disc;
using Com.Nostra13.Universalimageloader.Cache.Memory;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Display;
using Com.Nostra13.Universalimageloader.Core.Download;
using Com.Nostra13.Universalimageloader.Core.Listener;

namespace Com.Nostra13.Universalimageloader.Cache.Memory
{
    /// <summary>
    /// Loads images for ImageViews by URI. Init must come first. DisplayImage runs Load on a
    /// Task.Run worker, which tries the memory cache, then the temp-folder disk cache, then the
    /// configured downloader, and posts the bitmap and listener calls through AndroidHost.Post.
    /// Unlike UIL, no displayer, placeholder, scaling, delay, EXIF or thread-pool setting takes
    /// effect here, and the disk cache is this fixed folder whatever the configuration.
    /// </summary>
    public interface IMemoryCache : Android.Runtime.IJavaObject
    {
        Bitmap Get(string key);
        bool Put(string key, Bitmap value);
        Bitmap Remove(string key);
        ICollection<string> Keys();
        void Clear();
    }
}

namespace Com.Nostra13.Universalimageloader.Cache.Memory.Impl
{
    public class WeakMemoryCache : Java.Lang.Object, IMemoryCache
    {
        /// <summary>
        /// Keeps strong references, so bitmaps stay until removed or cleared, unlike UIL's
        /// WeakMemoryCache, which holds weak references that let them be collected.
        /// </summary>
        readonly ConcurrentDictionary<string, Bitmap> map = new ConcurrentDictionary<string, Bitmap>();
        public Bitmap Get(string key) => map.TryGetValue(key, out var b) ? b : null;
        public bool Put(string key, Bitmap value) { map[key] = value; return true; }
        public Bitmap Remove(string key) => map.TryRemove(key, out var b) ? b : null;
        public ICollection<string> Keys() => map.Keys.ToList();
        public void Clear() => map.Clear();
    }
}

namespace Com.Nostra13.Universalimageloader.Cache.Disc
{
    public interface IDiskCache : Android.Runtime.IJavaObject
    {
        Java.IO.File Get(string imageUri);
        bool Save(string imageUri, byte[] bytes);
        bool Remove(string imageUri);
        void Clear();
    }

    /// <summary>Files under the temp folder, one per URI.</summary>
    public class FolderDiskCache : Java.Lang.Object, IDiskCache
    {
        readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-standin", "uil-cache");
        string PathOf(string uri) => System.IO.Path.Combine(folder, Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(uri))));
        public Java.IO.File Get(string imageUri) => File.Exists(PathOf(imageUri)) ? new Java.IO.File(PathOf(imageUri)) : null;
        public bool Save(string imageUri, byte[] bytes) { Directory.CreateDirectory(folder); File.WriteAllBytes(PathOf(imageUri), bytes); return true; }
        public bool Remove(string imageUri) { var p = PathOf(imageUri); if (!File.Exists(p)) return false; File.Delete(p); return true; }
        public void Clear() { if (Directory.Exists(folder)) Directory.Delete(folder, true); }
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Assist
{
    public sealed class ImageScaleType : Java.Lang.Object
    {
        ImageScaleType(string name) { Name = name; }
        public string Name { get; }
        public static ImageScaleType NoneSafe { get; } = new ImageScaleType("NONE_SAFE");
        public static ImageScaleType Exactly { get; } = new ImageScaleType("EXACTLY");
    }

    public class ImageSize : Java.Lang.Object
    {
        public ImageSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public class FailReason : Java.Lang.Object
    {
        public FailReason(FailType type, Exception cause) { Type = type; Cause = cause; }
        public FailType Type { get; }
        public Exception Cause { get; }
        public enum FailType { IoError, DecodingError, NetworkDenied, OutOfMemory, Unknown }
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Display
{
    public interface IBitmapDisplayer : Android.Runtime.IJavaObject { }
    public class FadeInBitmapDisplayer : Java.Lang.Object, IBitmapDisplayer { public FadeInBitmapDisplayer(int durationMillis) { } }
    public class SimpleBitmapDisplayer : Java.Lang.Object, IBitmapDisplayer { }
}

namespace Com.Nostra13.Universalimageloader.Core.Listener
{
    public interface IImageLoadingListener : Android.Runtime.IJavaObject
    {
        void OnLoadingStarted(string imageUri, View view);
        void OnLoadingFailed(string imageUri, View view, FailReason failReason);
        void OnLoadingComplete(string imageUri, View view, Bitmap loadedImage);
        void OnLoadingCancelled(string imageUri, View view);
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Download
{
    public interface IImageDownloader : Android.Runtime.IJavaObject
    {
        Stream GetStream(string imageUri, Java.Lang.Object extra);
    }

    /// <summary>Reads an image by URI scheme: http(s) from the network, file from disk; subclasses change how the network is asked.</summary>
    public class BaseImageDownloader : Java.Lang.Object, IImageDownloader
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        public BaseImageDownloader(Context context) { Context = context; }
        /// <summary>
        /// Both timeouts are ignored here, and every request uses the shared 20-second HttpClient,
        /// where UIL applies them to each connection.
        /// </summary>
        public BaseImageDownloader(Context context, int connectTimeout, int readTimeout) : this(context) { }
        protected Context Context { get; }

        public virtual Stream GetStream(string imageUri, Java.Lang.Object extra)
        {
            var scheme = imageUri.Contains("://") ? imageUri.Substring(0, imageUri.IndexOf("://", StringComparison.Ordinal)) : "file";
            switch (scheme)
            {
                case "http": case "https": return GetStreamFromNetwork(imageUri, extra);
                case "file": return GetStreamFromFile(imageUri, extra);
                case "drawable": return DrawableStream();
                default: return GetStreamFromOtherSource(imageUri, extra);
            }
        }

        protected virtual Stream GetStreamFromNetwork(string imageUri, Java.Lang.Object extra) => client.GetStreamAsync(imageUri).GetAwaiter().GetResult();
        protected virtual Stream GetStreamFromFile(string imageUri, Java.Lang.Object extra) => File.OpenRead(imageUri.StartsWith("file://") ? imageUri.Substring(7) : imageUri);
        /// <summary>A drawable resource: there is no art here, so a one-pixel image.</summary>
        static Stream DrawableStream()
        {
            var stream = new MemoryStream();
            Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888).Compress(Bitmap.CompressFormat.Png, 100, stream);
            stream.Position = 0;
            return stream;
        }

        protected virtual Stream GetStreamFromOtherSource(string imageUri, Java.Lang.Object extra) => throw new NotSupportedException("UIL doesn't support scheme of " + imageUri);
    }
}

namespace Com.Nostra13.Universalimageloader.Core.Content
{
    /// <summary>The app imports this namespace; it uses no member of it.</summary>
    public class ContentPlaceholder : Java.Lang.Object { }
}

namespace Com.Nostra13.Universalimageloader.Core
{
    public class DisplayImageOptions : Java.Lang.Object
    {
        public bool CacheInMemory { get; internal set; }
        public bool CacheOnDisk { get; internal set; }
        public bool ConsiderExifParams { get; internal set; }
        public int DelayBeforeLoading { get; internal set; }
        public ImageScaleType ImageScaleType { get; internal set; }
        public Bitmap.Config BitmapConfig { get; internal set; }
        public IBitmapDisplayer Displayer { get; internal set; }
        public static DisplayImageOptions CreateSimple() => new DisplayImageOptions();

        public class Builder : Java.Lang.Object
        {
            readonly DisplayImageOptions o = new DisplayImageOptions();
            public Builder ImageScaleType(ImageScaleType value) { o.ImageScaleType = value; return this; }
            public Builder ConsiderExifParams(bool value) { o.ConsiderExifParams = value; return this; }
            public Builder CacheInMemory(bool value) { o.CacheInMemory = value; return this; }
            public Builder CacheOnDisk(bool value) { o.CacheOnDisk = value; return this; }
            public Builder BitmapConfig(Bitmap.Config value) { o.BitmapConfig = value; return this; }
            public Builder Displayer(IBitmapDisplayer value) { o.Displayer = value; return this; }
            public Builder DelayBeforeLoading(int value) { o.DelayBeforeLoading = value; return this; }
            /// <summary>
            /// These placeholder and reset settings are dropped in this stub, where UIL shows those
            /// drawables.
            /// </summary>
            public Builder ShowImageOnLoading(int resId) => this;
            public Builder ShowImageOnFail(int resId) => this;
            public Builder ShowImageForEmptyUri(int resId) => this;
            public Builder ResetViewBeforeLoading(bool value) => this;
            public DisplayImageOptions Build() => new DisplayImageOptions
            {
                CacheInMemory = o.CacheInMemory, CacheOnDisk = o.CacheOnDisk, ConsiderExifParams = o.ConsiderExifParams,
                DelayBeforeLoading = o.DelayBeforeLoading, ImageScaleType = o.ImageScaleType, BitmapConfig = o.BitmapConfig, Displayer = o.Displayer,
            };
        }
    }

    public class ImageLoaderConfiguration : Java.Lang.Object
    {
        internal IMemoryCache MemoryCache { get; set; }
        internal IImageDownloader Downloader { get; set; }
        internal int ThreadPoolSize { get; set; } = 3;

        public class Builder : Java.Lang.Object
        {
            readonly ImageLoaderConfiguration c = new ImageLoaderConfiguration();
            readonly Context context;
            public Builder(Context context) { this.context = context; }
            public Builder ThreadPoolSize(int size) { c.ThreadPoolSize = size; return this; }
            public Builder ThreadPriority(int priority) => this;
            public Builder MemoryCache(IMemoryCache cache) { c.MemoryCache = cache; return this; }
            public Builder ImageDownloader(IImageDownloader downloader) { c.Downloader = downloader; return this; }
            public Builder DenyCacheImageMultipleSizesInMemory() => this;
            public ImageLoaderConfiguration Build()
            {
                c.MemoryCache ??= new Com.Nostra13.Universalimageloader.Cache.Memory.Impl.WeakMemoryCache();
                c.Downloader ??= new BaseImageDownloader(context);
                return c;
            }
        }
    }

    public class ImageLoader : Java.Lang.Object
    {
        ImageLoaderConfiguration configuration;
        readonly FolderDiskCache diskCache = new FolderDiskCache();

        public static ImageLoader Instance { get; } = new ImageLoader();
        public bool IsInited => configuration != null;
        public IMemoryCache MemoryCache => Configuration.MemoryCache;
        public IDiskCache DiskCache => diskCache;

        ImageLoaderConfiguration Configuration => configuration ?? throw new InvalidOperationException("ImageLoader must be init with configuration before using");

        public void Init(ImageLoaderConfiguration config) { if (configuration == null) configuration = config; }
        public void ClearMemoryCache() => Configuration.MemoryCache.Clear();
        public void ClearDiskCache() => diskCache.Clear();

        public void DisplayImage(string uri, ImageView imageView) => DisplayImage(uri, imageView, null, null);
        public void DisplayImage(string uri, ImageView imageView, DisplayImageOptions options) => DisplayImage(uri, imageView, options, null);

        /// <summary>Loads in the background; on the UI queue the bitmap is set on the view and the listener told.</summary>
        public void DisplayImage(string uri, ImageView imageView, DisplayImageOptions options, IImageLoadingListener listener)
        {
            var config = Configuration;
            listener?.OnLoadingStarted(uri, imageView);
            if (string.IsNullOrEmpty(uri))
            {
                imageView?.SetImageBitmap(null);
                // UIL reports an empty URI through OnLoadingComplete with a null bitmap, while
                // this stub reports a failure instead.
                listener?.OnLoadingFailed(uri, imageView, new FailReason(FailReason.FailType.Unknown, null));
                return;
            }
            Task.Run(() =>
            {
                try { return (Bitmap: Load(uri, options), Error: (Exception)null); }
                catch (Exception e) { return (Bitmap: null, Error: e); }
            }).ContinueWith(t =>
            {
                var (bitmap, error) = t.Result;
                AndroidHost.Post(() =>
                {
                    // Every exception, decoding errors included, is reported here as IoError,
                    // unlike UIL, which separates the fail types.
                    if (error != null) { listener?.OnLoadingFailed(uri, imageView, new FailReason(FailReason.FailType.IoError, error)); return; }
                    imageView?.SetImageBitmap(bitmap);
                    listener?.OnLoadingComplete(uri, imageView, bitmap);
                });
            });
        }

        public Bitmap LoadImageSync(string uri, DisplayImageOptions options) => Load(uri, options);
        /// <summary>
        /// targetSize is ignored here, unlike UIL, which decodes to that size.
        /// </summary>
        public Bitmap LoadImageSync(string uri, ImageSize targetSize, DisplayImageOptions options) => Load(uri, options);

        Bitmap Load(string uri, DisplayImageOptions options)
        {
            var config = Configuration;
            // Entries are cached under the bare URI, whereas UIL keys memory entries as the URI
            // plus "_" and the width x height. The prefix match in MemoryCacheUtils finds both
            // forms.
            var cached = config.MemoryCache.Get(uri);
            if (cached != null) return cached;
            byte[] bytes;
            var file = diskCache.Get(uri);
            if (file != null) bytes = File.ReadAllBytes(file.Path);
            else
            {
                using (var stream = config.Downloader.GetStream(uri, null))
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    bytes = memory.ToArray();
                }
                if (options?.CacheOnDisk == true) diskCache.Save(uri, bytes);
            }
            var bitmap = new Bitmap(1, 1, bytes);
            if (options?.CacheInMemory == true) config.MemoryCache.Put(uri, bitmap);
            return bitmap;
        }
    }
}

namespace Com.Nostra13.Universalimageloader.Utils
{
    public class DiskCacheUtils : Java.Lang.Object
    {
        public static Java.IO.File FindInCache(string imageUri, IDiskCache diskCache) => diskCache.Get(imageUri);
        public static bool RemoveFromCache(string imageUri, IDiskCache diskCache) => diskCache.Remove(imageUri);
    }

    public class MemoryCacheUtils : Java.Lang.Object
    {
        public static void RemoveFromCache(string imageUri, IMemoryCache memoryCache) { foreach (var k in FindCacheKeysForImageUri(imageUri, memoryCache)) memoryCache.Remove(k); }
        public static IList<string> FindCacheKeysForImageUri(string imageUri, IMemoryCache memoryCache) => memoryCache.Keys().Where(k => k == imageUri || k.StartsWith(imageUri + "_")).ToList();
    }
}
