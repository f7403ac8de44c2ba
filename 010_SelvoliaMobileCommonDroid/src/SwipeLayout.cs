using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A list row that a swipe slides open to show the actions behind it (edit, delete...). Toggle
    /// opens a closed row and closes an open one, when swiping is enabled. AddBorder outlines the
    /// row (pinned items); RemoveBorder takes the outline away.
    /// </summary>
    public class SwipeLayout : FrameLayout
    {
        bool swipeEnabled = true;
        bool isOpen;

        public SwipeLayout(Context context) : base(context) { }
        public SwipeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwipeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public event EventHandler<bool> OpenChanged;

        public bool SwipeEnabled
        {
            get => swipeEnabled;
            set
            {
                if (!SetField(ref swipeEnabled, value)) return;
                if (!value) SetOpen(false);
            }
        }

        public bool IsOpen => isOpen;

        /// <summary>The outline colour, or null without a border.</summary>
        public Color? BorderColor { get; private set; }

        public void Toggle() => Toggle(true);

        public void Toggle(bool animated)
        {
            if (SwipeEnabled || isOpen) SetOpen(!isOpen);
        }

        void SetOpen(bool open)
        {
            if (!SetField(ref isOpen, open, nameof(IsOpen))) return;
            OpenChanged?.Invoke(this, open);
        }

        public void AddBorder(Color color)
        {
            BorderColor = color;
            Invalidate();
        }

        public void RemoveBorder()
        {
            BorderColor = null;
            Invalidate();
        }
    }
}
