/*
 * A TimePicker that switches to 24-hour display in every constructor through Init. Init is public,
 * so calling it again only reapplies the 24-hour mode. The DrawableHotspotChanged override only
 * forwards to the base class.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using TimePicker = Android.Widget.TimePicker;

namespace Selvolia.Mobile.Common.Droid
{
    public class TimePicker24Hours : Android.Widget.TimePicker
    {
        #region Constructors

        public TimePicker24Hours(Context context) : base(context) { Init(); }

        public TimePicker24Hours(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }

        public TimePicker24Hours(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Init(); }

        #endregion

        public void Init()
        {
            this.SetIs24HourView(new Java.Lang.Boolean(true));
        }

        public override void DrawableHotspotChanged(float x, float y)
        {
            base.DrawableHotspotChanged(x, y);
        }
    }
}
