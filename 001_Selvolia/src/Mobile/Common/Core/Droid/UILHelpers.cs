using System;
using System.IO;
using System.Net.Http;
using Android.Content;
using Android.Graphics;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Download;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>The size an image is asked for, in pixels (the server scales photos to it).</summary>
    public class UILSize
    {
        public UILSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static UILSize PatientAvatarSmall() => new UILSize(DimensionHelper.DpToPx(48), DimensionHelper.DpToPx(48));
        public static UILSize PatientAvatarMedium() => new UILSize(DimensionHelper.DpToPx(96), DimensionHelper.DpToPx(96));
        public static UILSize PatientAvatarBig() => new UILSize(1024, 1024);
        public static UILSize TimelinePhotoSize() => new UILSize(DimensionHelper.DpToPx(320), DimensionHelper.DpToPx(240));
    }

    public static class DroidPathHelper
    {
        /// <summary>
        /// True for an image the image loader fetches (a file path or a URL); false for the name
        /// of a drawable resource ("ic_avatar"), which has no slash.
        /// </summary>
        public static bool RequiresUIL(string path) => !string.IsNullOrEmpty(path) && (path.Contains('/') || path.Contains('\\'));

        /// <summary>The image loader's URI for a path: a URL as it is, a file path as file://.</summary>
        public static string GetImageUri(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Contains("://")) return path;
            return "file://" + path;
        }
    }

    public static class DisplayImageOptionsHelper
    {
        /// <summary>Cached in memory and on disk, EXIF rotation applied, scaled exactly, 16-bit colour.</summary>
        public static DisplayImageOptions GetDefaultConfig() => GetDefaultConfig(null);

        public static DisplayImageOptions GetDefaultConfig(Action<DisplayImageOptions.Builder> customize)
        {
            var builder = new DisplayImageOptions.Builder()
                .CacheInMemory(true)
                .CacheOnDisk(true)
                .ConsiderExifParams(true)
                .ImageScaleType(ImageScaleType.Exactly)
                .BitmapConfig(Bitmap.Config.Rgb565);
            customize?.Invoke(builder);
            return builder.Build();
        }

        /// <summary>A server image URL asks for this size (width and height parameters); local paths are left as they are.</summary>
        public static string AppendSizeParameters(this string path, UILSize size)
        {
            if (string.IsNullOrEmpty(path) || size == null || !(path.StartsWith("http://") || path.StartsWith("https://")))
                return path;
            return path + (path.Contains('?') ? "&" : "?") + $"width={size.Width}&height={size.Height}";
        }
    }

    /// <summary>Fetches images from the app's server with the remote server's client, so requests carry its authentication.</summary>
    public class UILAuthDownloader<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> : BaseImageDownloader
        where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
        where TViewKind : struct, IConvertible, IComparable, IFormattable
        where TDatabaseManager : IDatabaseManager
        where TLogManager : ILogManager
    {
        readonly RemoteServer<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> server;

        public UILAuthDownloader(Context context, RemoteServer<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> server) : base(context)
        {
            this.server = server;
        }

        protected override Stream GetStreamFromNetwork(string imageUri, Java.Lang.Object extra)
        {
            var response = server.HttpClient.GetAsync(imageUri).GetAwaiter().GetResult();
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
        }
    }

    public static class ImageHelper
    {
        /// <summary>A QR code of the text, black on white, 512 pixels wide.</summary>
        public static Bitmap GenerateQRCode(string text, int size = 512)
        {
            var writer = new ZXing.BarcodeWriterPixelData
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new ZXing.Common.EncodingOptions { Width = size, Height = size, Margin = 1 }
            };
            var data = writer.Write(text ?? "");
            var pixels = new int[data.Width * data.Height];
            for (int i = 0; i < pixels.Length; i++)
            {
                // ZXing writes BGRA bytes.
                int b = data.Pixels[i * 4], g = data.Pixels[i * 4 + 1], r = data.Pixels[i * 4 + 2], a = data.Pixels[i * 4 + 3];
                pixels[i] = a << 24 | r << 16 | g << 8 | b;
            }
            return Bitmap.CreateBitmap(pixels, data.Width, data.Height, Bitmap.Config.Argb8888);
        }

        /// <summary>The image as bytes (PNG for a bitmap made from pixels).</summary>
        public static byte[] BitmapToByteArray(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return stream.ToArray();
            }
        }

        /// <summary>No EXIF reader here: an image is never rotated.</summary>
        public static bool ShouldRotateImage(string path) => false;

        /// <summary>The image file's bytes (already upright: see ShouldRotateImage).</summary>
        public static byte[] GetRotatedImage(string path, int maxHeightOrWidth)
        {
            var file = path != null && path.StartsWith("file://") ? path.Substring(7) : path;
            return File.ReadAllBytes(file);
        }
    }
}
