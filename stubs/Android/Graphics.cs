// Stand-in for the Android API: Android.Graphics (+ .Drawables), Android.Animation, Android.Text
// (+ .Style) and Html. Colours are ARGB values; bitmaps and drawables carry their size or colour
// only (nothing is drawn); animators end at once; Html.FromHtml strips the tags; spannable text
// keeps its plain text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(255, r, g, b) { }
        public Color(int a, int r, int g, int b) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Transparent => new Color(0);
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Gray => new Color(unchecked((int)0xFF888888));

        /// <summary>"#RRGGBB" or "#AARRGGBB", or a few colour names.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only these five names are accepted; any other name throws here, whereas Android's
            // parseColor also accepts names such as blue, green, cyan or yellow.
            if (string.IsNullOrEmpty(colorString)) throw new ArgumentException("Unknown color");
            if (colorString[0] == '#')
            {
                var hex = colorString.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                    return new Color(unchecked((int)(hex.Length == 6 ? 0xFF000000 | v : v)));
                throw new ArgumentException("Unknown color");
            }
            return colorString.ToLowerInvariant() switch
            {
                "white" => White, "black" => Black, "red" => Red, "gray" or "grey" => Gray, "transparent" => Transparent,
                _ => throw new ArgumentException("Unknown color"),
            };
        }

        public static implicit operator int(Color c) => c.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && Equals(c);
        public override int GetHashCode() => argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public override string ToString() => "#" + argb.ToString("X8");
    }

    /// <summary>A bitmap: its size, its ARGB pixels when made from pixels, or its encoded bytes when decoded from a file. Compress writes PNG.</summary>
    public class Bitmap : Java.Lang.Object
    {
        readonly int[] pixels;

        public Bitmap(int width, int height, byte[] bytes = null) { Width = width; Height = height; Bytes = bytes; }
        Bitmap(int width, int height, int[] pixels) { Width = width; Height = height; this.pixels = pixels; }
        public int Width { get; }
        public int Height { get; }
        /// <summary>The encoded image this bitmap was decoded from (null for one made from pixels).</summary>
        public byte[] Bytes { get; }
        public bool IsRecycled { get; private set; }
        public void Recycle() => IsRecycled = true;

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            var p = new int[width * height];
            // Every pixel starts as opaque white here, while Android starts a new bitmap as
            // all-zero transparent pixels; the config is ignored.
            Array.Fill(p, unchecked((int)0xFFFFFFFF));
            return new Bitmap(width, height, p);
        }

        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config) => new Bitmap(width, height, (int[])colors.Clone());
        public int GetPixel(int x, int y) => pixels?[y * Width + x] ?? 0;
        /// <summary>
        /// This writes to any bitmap made from pixels and silently does nothing on a decoded one,
        /// while Android throws IllegalStateException when setting a pixel on an immutable bitmap.
        /// </summary>
        public void SetPixel(int x, int y, int color) { if (pixels != null) pixels[y * Width + x] = color; }

        /// <summary>Writes the image: as PNG for a bitmap made from pixels (whatever the format: no JPEG encoder here), else the bytes it was decoded from.</summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            var bytes = pixels != null ? PngWriter.Encode(pixels, Width, Height) : Bytes ?? PngWriter.Encode(new[] { unchecked((int)0xFFFFFFFF) }, 1, 1);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat(string name) { Name = name; }
            public string Name { get; }
            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");
            public static CompressFormat Png { get; } = new CompressFormat("PNG");
        }

        public sealed class Config : Java.Lang.Object
        {
            Config(string name) { Name = name; }
            public string Name { get; }
            public static Config Rgb565 { get; } = new Config("RGB_565");
            public static Config Argb8888 { get; } = new Config("ARGB_8888");
        }
    }

    /// <summary>A minimal PNG encoder (8-bit RGBA, zlib from System.IO.Compression).</summary>
    internal static class PngWriter
    {
        public static byte[] Encode(int[] argb, int width, int height)
        {
            var raw = new System.IO.MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    var c = argb[y * width + x];
                    raw.WriteByte((byte)(c >> 16)); raw.WriteByte((byte)(c >> 8)); raw.WriteByte((byte)c); raw.WriteByte((byte)(c >> 24));
                }
            }
            var compressed = new System.IO.MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(compressed, System.IO.Compression.CompressionLevel.Optimal, leaveOpen: true)) raw.WriteTo(z);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", compressed.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            var len = new byte[4]; BigEndian(len, 0, data.Length); s.Write(len);
            var typed = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
            data.CopyTo(typed, 4);
            s.Write(typed);
            var crc = new byte[4]; BigEndian(crc, 0, (int)Crc32(typed)); s.Write(crc);
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var d in data)
            {
                crc ^= d;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// The bitmap is always 1 by 1 and holds the raw file bytes, while Android decodes the
        /// image and gives its real size; a missing file gives null.
        /// </summary>
        public static Bitmap DecodeFile(string pathName) => System.IO.File.Exists(pathName) ? new Bitmap(1, 1, System.IO.File.ReadAllBytes(pathName)) : null;
        /// <summary>
        /// The offset and length are ignored and the whole array is kept, while Android decodes
        /// only that slice of the array.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => new Bitmap(1, 1, data);
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// This always reports true, while Android returns false when the resulting clip is empty.
        /// </summary>
        public bool ClipRect(int left, int top, int right, int bottom) => true;
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { SrcIn = 5, SrcAtop = 9, Multiply = 13 }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface DefaultBold { get; } = new Typeface();
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface();
        /// <summary>
        /// No asset is read, so a missing path still gives a typeface, while Android throws when
        /// the asset cannot be loaded.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface();
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object { }
}

namespace Android.Graphics.Drawables
{
    using Android.Graphics;
    public abstract class Drawable : Java.Lang.Object
    {
        public Color? ColorFilter { get; private set; }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
        public void SetBounds(int left, int top, int right, int bottom) { }
        /// <summary>
        /// This stub reports 0, while Android's base Drawable reports -1 when it has no intrinsic
        /// size.
        /// </summary>
        public virtual int IntrinsicWidth => 0;
        public virtual int IntrinsicHeight => 0;
        public Drawable Mutate() => this;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) : this(bitmap) { }
        public Bitmap Bitmap { get; }
    }

    /// <summary>A drawable resource, named by its id (there is no art here: its bitmap is one white pixel).</summary>
    public class ResourceDrawable : BitmapDrawable
    {
        public ResourceDrawable(int resId) : base(Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888)) { ResourceId = resId; }
        public int ResourceId { get; }
        public string Name => Android.Content.Res.ResourceTable.NameOf("drawable", ResourceId);
    }

    public class AnimationDrawable : Drawable
    {
        public bool OneShot { get; set; }
        public List<(Drawable Frame, int Duration)> Frames { get; } = new List<(Drawable, int)>();
        public bool IsRunning { get; private set; }
        public void AddFrame(Drawable frame, int duration) => Frames.Add((frame, duration));
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
    }
}

namespace Android.Animation
{
    public interface ITypeEvaluator : IJavaObject { }

    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator { }

    public class LayoutTransition : Java.Lang.Object { }

    /// <summary>An animation that ends at once when started: AnimationEnd is raised on the UI queue.</summary>
    public abstract class Animator : Java.Lang.Object
    {
        public bool IsRunning { get; private set; }
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationStart;
        public virtual Animator SetDuration(long duration) => this;
        public virtual void Start()
        {
            IsRunning = true;
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Android.App.AndroidHost.Post(() => { if (!IsRunning) return; IsRunning = false; ApplyEnd(); AnimationEnd?.Invoke(this, EventArgs.Empty); });
        }
        public virtual void Cancel() { if (IsRunning) { IsRunning = false; AnimationEnd?.Invoke(this, EventArgs.Empty); } }
        protected virtual void ApplyEnd() { }
    }

    public class ValueAnimator : Animator
    {
        public new ValueAnimator SetDuration(long duration) => this;
    }

    /// <summary>Animates a property: at the end the target's property gets the last value.</summary>
    public class ObjectAnimator : ValueAnimator
    {
        object target;
        string property;
        object[] values;

        public static ObjectAnimator OfObject(Java.Lang.Object target, string propertyName, ITypeEvaluator evaluator, params Java.Lang.Object[] values) =>
            new ObjectAnimator { target = target, property = propertyName, values = values };

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) =>
            new ObjectAnimator { target = target, property = propertyName, values = Array.ConvertAll(values, v => (object)v) };

        protected override void ApplyEnd()
        {
            if (values == null || values.Length == 0 || target == null) return;
            var last = values[values.Length - 1] is Java.Lang.Object jo ? jo.ToNetValue() : values[values.Length - 1];
            if (property == "backgroundColor" && target is Android.Views.View v && last is int argb)
                v.SetBackgroundColor(new Android.Graphics.Color(argb));
            else
            {
                var pi = target.GetType().GetProperty(char.ToUpperInvariant(property[0]) + property.Substring(1));
                if (pi != null && pi.CanWrite) pi.SetValue(target, Convert.ChangeType(last, pi.PropertyType, CultureInfo.InvariantCulture));
            }
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextVariationEmailAddress = 32, TextVariationUri = 16, TextVariationPassword = 128,
        NumberFlagDecimal = 8192, NumberFlagSigned = 4096, TextFlagCapSentences = 16384, TextFlagMultiLine = 131072
    }

    public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18 }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface ISpannable : ISpanned { }
    public interface IEditable : ISpannable { }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public Java.Lang.ICharSequence Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    /// <summary>Text with spans: keeps its text; spans are kept as objects but not rendered.</summary>
    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        readonly System.Text.StringBuilder text;
        public SpannableStringBuilder() { text = new System.Text.StringBuilder(); }
        public SpannableStringBuilder(string text) { this.text = new System.Text.StringBuilder(text ?? ""); }
        public SpannableStringBuilder(Java.Lang.ICharSequence text) : this(text?.ToString()) { }
        public List<(Java.Lang.Object Span, int Start, int End)> Spans { get; } = new List<(Java.Lang.Object, int, int)>();
        /// <summary>
        /// The flags are ignored and the range is not checked, while Android throws
        /// IndexOutOfBoundsException when start is greater than end or end is past the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
        public SpannableStringBuilder Append(string s) { text.Append(s); return this; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public override string ToString() => text.ToString();
        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal sealed class PlainEditable : Java.Lang.Object, IEditable
    {
        readonly string text;
        public PlainEditable(string text) { this.text = text ?? ""; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public override string ToString() => text;
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>HTML to text: line breaks become newlines, other tags are dropped, entities decoded.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<\s*br\s*/?\s*>|</\s*p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return new SpannableStringBuilder(System.Net.WebUtility.HtmlDecode(text));
        }
    }
}

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(Android.Graphics.TypefaceStyle style) { Style = style; }
        public Android.Graphics.TypefaceStyle Style { get; }
    }

    public class ImageSpan : Java.Lang.Object
    {
        public ImageSpan(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; }
        public Android.Graphics.Drawables.Drawable Drawable { get; }
    }
}

namespace Android.Text.Method
{
    public class PasswordTransformationMethod : Java.Lang.Object
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace Android.Graphics.Pdf
{
    /// <summary>The app imports this namespace; it uses no member of it.</summary>
    public class PdfDocument : Java.Lang.Object { }
}
