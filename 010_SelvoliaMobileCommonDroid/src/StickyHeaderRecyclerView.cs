/*
 * A RecyclerView that can skip drawing its children inside a band at its top. UpdateMaskBounds
 * sets the height of that band, and DispatchDraw clips the canvas below it whenever the height is
 * positive.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Pdf;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public class StickyHeaderRecyclerView : RecyclerView
    {
        private int ClipTop = 0;

        public StickyHeaderRecyclerView(Context context) : base(context) { }
        public StickyHeaderRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public StickyHeaderRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }


        protected override void DispatchDraw(Canvas canvas)
        {
            if (ClipTop > 0)
            {
                canvas.ClipRect(0, ClipTop, Width, Height);
            }
            base.DispatchDraw(canvas);
        }

        public void UpdateMaskBounds(int headerHeight, float headerOffset)
        {
            // The sum is truncated. For example, a height of 48 with an offset of -10.5 gives 37.
            // A total of zero or less turns clipping off.
            ClipTop = (int)(headerHeight + headerOffset);
        }
    }
}
