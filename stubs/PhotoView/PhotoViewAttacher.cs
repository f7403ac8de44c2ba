// Stand-in for PhotoView (ImageViews.Photo), which no registry serves: the zoom and rotation of
// an ImageView are kept as numbers (there is no touch screen); the display rectangle is the
// view's size scaled about its centre and moved by drags.
using Android.Graphics;
using Android.Widget;

namespace ImageViews.Photo
{
    public class PhotoViewAttacher : Java.Lang.Object
    {
        readonly ImageView view;
        float dx, dy;

        public PhotoViewAttacher(ImageView imageView) { view = imageView; }

        public float MaximumScale { get; set; } = 3f;
        public float MinimumScale { get; set; } = 1f;
        public float Scale { get; private set; } = 1f;
        public float Rotation { get; private set; }
        public bool IsCleanedUp { get; private set; }

        public RectF DisplayRect
        {
            get
            {
                float w = view.Width * Scale, h = view.Height * Scale;
                float left = (view.Width - w) / 2 + dx, top = (view.Height - h) / 2 + dy;
                return new RectF(left, top, left + w, top + h);
            }
        }

        public void SetRotationTo(float degrees) => Rotation = degrees;
        public void SetScale(float scale, bool animate) => Scale = System.Math.Max(MinimumScale, System.Math.Min(MaximumScale, scale));
        public void OnDrag(float x, float y) { dx += x; dy += y; }
        /// <summary>A new image resets the zoom, drag and rotation.</summary>
        public void Update() { Scale = 1f; dx = dy = 0; Rotation = 0; }
        public void Cleanup() => IsCleanedUp = true;
    }
}
