/*
 * A ViewPager that neither intercepts nor handles touch events, so users cannot swipe between
 * pages. Pages change only when set from code.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public class ViewPagerNoTouch : ViewPager
    {
        public ViewPagerNoTouch(Context context) : base(context) { }
        public ViewPagerNoTouch(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }
    }
}
