/*
 * Shows selectable chart icons, drawing selected ones fully opaque and the rest at half opacity.
 * Click handling is left to ClickableViewHolder, which receives the adapter's OnItemClicked
 * callback at creation. This adapter therefore only binds the icon and its alpha.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SelectChartAdapter : BaseRecyclerViewAdapter<SelectChartItem, ConstanteChartViewModel>
    {
        public SelectChartAdapter(LayoutInflater _inflater, System.Collections.IList _items, ConstanteChartViewModel _vm) : base(_inflater, _items, _vm)
        {
            
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            
            // The holder is cast before the null check; only SelectChartVH holders are created, so
            // the cast holds.
            var vh = (SelectChartVH)holder!;
            var item = this.GetItem(position);
            
            if (item != null)
            {
                vh.Icon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
                // SetAlpha takes 0 to 255, so 128 draws unselected icons at about half opacity.
                vh.Icon.SetAlpha(item.Selected ? 255 : 128);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Inflater.Inflate(Resource.Layout.i_select_chart, parent, false);
            return new SelectChartVH(view, this.OnItemClicked);
        }
    }

    public class SelectChartVH : ClickableViewHolder
    {
        public ImageView Icon { get; set; }

        public SelectChartVH(View itemView, Action<int> onItemClick) : base(itemView, onItemClick)
        {
            Icon = itemView.FindViewById<ImageView>(Resource.Id.ivIcon)!;
        }
    }
}
