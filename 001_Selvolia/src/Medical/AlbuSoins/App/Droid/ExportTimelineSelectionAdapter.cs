/*
 * Adapts the shared timeline list for picking events to export. It reuses TimelineAdapter's
 * binding but overrides the right-icon, star, swipe-icon, edit-marker, pin-border and DisableSwipe
 * hooks with empty bodies. Only the animated left icon remains. Selection is shown by a light gray
 * row background. Taps on export rows go to the item list's OnItemClicked, so toggling selection
 * is handled there rather than in this adapter.
 */
using System;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;
using ArrayList = System.Collections.ArrayList;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class ExportTimelineSelectionAdapter : TimelineAdapter<ExportTimelineSelectionViewModel>
    {
        public ExportTimelineSelectionAdapter(LayoutInflater _inflater, System.Collections.IList _items, ExportTimelineSelectionViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
            base.OnBindViewHolder(_holder, _position);

            var item = GetItem(_position);

            // The pattern match skips section headers and any row type the base adapter creates,
            // so only ExportTimelineRowVH rows get the selection background, and unselected ones
            // are reset to white on rebind.
            if (item != null && _holder is ExportTimelineRowVH vh)
            {
                (vh.VClickable!).SetBackgroundResource(item.Selected ? Resource.Color.lightergray : Resource.Color.white);
            }
        }

        // ----------------------
        //  ICON
        // ----------------------

        protected override void SetLeftIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
            // The left icon keeps the base animation; it is the only icon hook not emptied here.
            AnimateLeftIcon(_position, _item, _vh);
        }

        protected override void SetRightIcon(int _position, TimelineItem _item, TimelineRowVH _vh)
        {
        }

        protected override void SetEventStarIcon(TimelineItem _item, TimelineRowVH _vh)
        {
        }

        protected override void SetSectionStarIcon(TimelineItem _item, TimelineSectionVH _vh)
        {
        }

        // ----------------------
        //  SWIPE EVENT
        // ----------------------
        protected override void SetSwipeIcons(TimelineItem _item, TimelineRowVH _vh)
        {

        }


        // ----------------------
        //  EVENT EDIT
        // ----------------------
        protected override void SetEventEditedIcon(TimelineItem _item, TimelineRowVH _vh)
        {

        }

        // ----------------------
        //  BACKGROUND ROW
        // ----------------------
        protected override void SetBorderOnPinCell(TimelineItem _item, TimelineRowVH _vh, int _position)
        {
        }

        protected override void DisableSwipe(TimelineItem _item, TimelineRowVH _vh)
        {
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            // View type 1 gets the export row layout with its own tap handler; every other type
            // falls back to the base adapter's holders.
            if (_viewType == 1)
            {
                var view = Inflater.Inflate(Resource.Layout.i_timeline_export_row, _parent, false);
                var vh = new ExportTimelineRowVH(view);

                vh.VClickable!.Click += (sender, e) =>
                {
                    (this.Items as IAppReactiveList)!.OnItemClicked(vh.AdapterPosition);
                };

                return vh;
            }

            return base.OnCreateViewHolder(_parent, _viewType);
        }
    }

    /// <summary>
    /// Pairs a selection flag with a stable id; the parameterless constructor leaves Selected false
    /// and StableId zero.
    /// </summary>
    class ImageTag : Java.Lang.Object
    {
        public bool Selected { get; set; } = false;
        public long StableId { get; set; }

        public ImageTag()
        {
        }

        public ImageTag(bool _selected, long _stableId)
        {
            Selected = _selected;
            StableId = _stableId;
        }
    }

    /// <summary>
    /// Adds nothing to TimelineRowVH; it exists as a distinct type so OnBindViewHolder can tell
    /// export rows apart by type.
    /// </summary>
    public class ExportTimelineRowVH : TimelineRowVH
    {
        // @formatter:off

        public ExportTimelineRowVH(View _itemView) : base(_itemView)
        {
        }

        // @formatter:on
    }
}
