/*
 * Lists cabinets with a check icon that marks the selected ones. Each row is created once with a
 * tap handler that reports the row's current position to the item list. That list is cast to
 * IAppReactiveList and must implement it. Binding then sets the name and swaps between the
 * selected and unselected done icon based on item.Selected.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class CabinetsAdapter : BaseRecyclerViewAdapter<CabinetListItem, ViewModel>
    {
        public CabinetsAdapter(LayoutInflater _inflater, System.Collections.IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            
            var item = this.GetItem(position);

            if (item != null)
            {
                // Only CabinetViewHolder instances are created below, so the cast holds. A null
                // item leaves the recycled row showing its previous name and icon.
                var viewHolder = ((CabinetViewHolder)holder)!;
                viewHolder.TvName.Text = item.Name;
                viewHolder.IvCheck.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Inflater.Inflate(Resource.Layout.i_cabinet, parent, false);
            var vh = new CabinetViewHolder(view);
            vh.VClickable.Click += (sender, e) =>
            {
                (this.Items as IAppReactiveList)!.OnItemClicked(vh.AdapterPosition);
            };

            return vh;
        }
    }

    public class CabinetViewHolder : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public View VClickable { get; set; }
        public ImageView IvCheck { get; set; }

        /// <summary>
        /// The three ids must exist in i_cabinet, since the ! operator only silences the compiler
        /// and a missing view stays null.
        /// </summary>
        public CabinetViewHolder(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.fullName)!;
            VClickable = itemView.FindViewById(Resource.Id.flSharePatient)!;
            IvCheck = itemView.FindViewById<ImageView>(Resource.Id.ivwCheck)!;
        }
    }
}
