/*
 * Shows a list of named items with icons whose rows can be swiped open to reveal a delete action.
 * OnCreateViewHolder wires each row once. A tap sends the row position to the item list's click
 * handler, a long press toggles the swipe, and the delete button passes the bound item to the view
 * model's OnDeleteItem. OnBindViewHolder then only fills in the text and icon for the current
 * position.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class AddElementDeletableAdapter : BaseRecyclerViewAdapter<AddElementItem, IDeletableViewModel>
    {
        public AddElementDeletableAdapter(LayoutInflater _inflater, System.Collections.IList _items, IDeletableViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = this.GetItem(position);

            if (item != null)
            {
                // The cast assumes every holder came from OnCreateViewHolder below, which only
                // creates AddElementDeletableVH.
                var vh = (AddElementDeletableVH)holder!;
                vh.TvName.Text = item.Text;
                vh.IvIcon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Inflater.Inflate(Resource.Layout.i_add_element_deletable, parent, false);
            var vh = new AddElementDeletableVH(view);
            // Handlers read vh.AdapterPosition when they fire rather than capturing a position
            // now, because the same holder is rebound to other positions as the list scrolls.
            vh.VClickable.Click += (sender, e) =>
            {
                (this.Items as IAppReactiveList)!.OnItemClicked(vh.AdapterPosition);
            };

            // The layout's root view must be a SwipeLayout, or the as-cast yields null and Toggle
            // throws.
            vh.VClickable.LongClick += (sender, e) =>
            {
                (vh.ItemView as SwipeLayout)!.Toggle();
            };

            vh.VDelete.Click += (sender, e) =>
            {
                var item = this.GetItem(vh.AdapterPosition);
                if (item != null)
                {
                    ViewModel.OnDeleteItem(item);
                }
            };

            return vh;
        }
    }

    public class AddElementDeletableVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public ImageView IvIcon { get; set; }

        public View VClickable { get; set; }
        public View VDelete { get; set; }

        public AddElementDeletableVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.tvText)!;
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivIcon)!;
            VClickable = itemView.FindViewById(Resource.Id.flElement)!;
            VDelete = ItemView.FindViewById(Resource.Id.flElementDelete)!;
        }
    }
}
