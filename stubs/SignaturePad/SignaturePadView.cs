// Stand-in for the SignaturePad control (Xamarin.Controls.SignaturePadView), an Android view.
// There is no touch screen: strokes are given with LoadStrokes (a host draws with it), Clear
// forgets them, and GetImageStreamAsync renders them as a PNG image (Bitmap.Compress) (stroke colour on the
// fill colour).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Xamarin.Controls
{
    public enum SignatureImageFormat { Png, Jpeg }

    public class SignaturePadView : RelativeLayout
    {
        readonly List<System.Drawing.PointF[]> strokes = new List<System.Drawing.PointF[]>();

        public SignaturePadView(Context context) : base(context) { }
        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SignaturePadView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public bool IsBlank => strokes.Count == 0;
        public System.Drawing.PointF[][] Strokes => strokes.ToArray();
        public float StrokeWidth { get; set; } = 2f;
        public event EventHandler StrokeCompleted;
        public event EventHandler Cleared;

        public void LoadStrokes(System.Drawing.PointF[][] newStrokes)
        {
            strokes.Clear();
            strokes.AddRange(newStrokes.Where(s => s != null && s.Length > 0));
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            strokes.Clear();
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The strokes drawn in a PNG (also for Jpeg: no JPEG encoder here), sized to the strokes plus a margin.</summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, Android.Graphics.Color strokeColor, Android.Graphics.Color fillColor)
        {
            var points = strokes.SelectMany(s => s).ToList();
            int width = Math.Max(1, (int)Math.Ceiling(points.Select(p => p.X).DefaultIfEmpty(0).Max()) + 4);
            int height = Math.Max(1, (int)Math.Ceiling(points.Select(p => p.Y).DefaultIfEmpty(0).Max()) + 4);
            var pixels = new int[width * height];
            Array.Fill(pixels, fillColor.ToArgb());
            foreach (var stroke in strokes)
                for (int i = 0; i < stroke.Length; i++)
                    Line(pixels, width, height, stroke[i], stroke[Math.Min(i + 1, stroke.Length - 1)], strokeColor.ToArgb());
            var stream = new MemoryStream();
            Android.Graphics.Bitmap.CreateBitmap(pixels, width, height, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            stream.Position = 0;
            return Task.FromResult<Stream>(stream);
        }

        static void Line(int[] pixels, int width, int height, System.Drawing.PointF a, System.Drawing.PointF b, int color)
        {
            int steps = (int)Math.Max(1, Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y)));
            for (int s = 0; s <= steps; s++)
            {
                int x = (int)Math.Round(a.X + (b.X - a.X) * s / steps), y = (int)Math.Round(a.Y + (b.Y - a.Y) * s / steps);
                if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
            }
        }
    }
}
