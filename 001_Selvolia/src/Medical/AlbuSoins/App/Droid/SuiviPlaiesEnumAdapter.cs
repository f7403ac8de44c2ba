/*
 * Lists SuiviPlaiesEnumItem options, each a title with a check mark shown when selected. The
 * holder receives the adapter's OnItemClicked callback through ClickableViewHolder, so taps need
 * no wiring here. Binding only sets the title and swaps between the selected and unselected done
 * icon.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SuiviPlaiesEnumAdapter : BaseRecyclerViewAdapter<SuiviPlaiesEnumItem, ViewModel>
    {
        public SuiviPlaiesEnumAdapter(LayoutInflater _inflater, System.Collections.IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
        {
            
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            
            // The cast precedes the null check; a null item leaves the recycled row's previous
            // title and icon in place.
            var vh = (SuiviPlaiesEnumVH)holder!;
            var item = this.GetItem(position);

            if (item != null)
            {
                vh.TvTitle.Text = item.CellTitle;
                vh.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Inflater.Inflate(Resource.Layout.i_suivi_plaies_state_check, parent, false);
            return new SuiviPlaiesEnumVH(view, this.OnItemClicked);
        }
    }

    public class SuiviPlaiesEnumVH : ClickableViewHolder
    {
        public TextView TvTitle { get; set; }
        public ImageView IvCheck { get; set; }

        public SuiviPlaiesEnumVH(View itemView, global::System.Action<int> onItemClick) : base(itemView, onItemClick)
        {
            // Both ids must exist in i_suivi_plaies_state_check, since the ! operator only
            // silences the compiler and a missing view stays null.
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvStateText)!;
            IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck)!;
        }
    }
}
