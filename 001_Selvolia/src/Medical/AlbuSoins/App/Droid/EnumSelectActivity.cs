/*
 * Binds add-element items to rows showing their text and an optional icon, hiding the icon view
 * when an item has no icon path. The whole row is the click target and forwards its current
 * adapter position to the item list's click handler, while the holder caches the text and icon
 * views.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Data.Entity;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{ 
    public class AddElementAdapter : BaseRecyclerViewAdapter<AddElementItem, ViewModel>
    {
        public AddElementAdapter(LayoutInflater _inflater, System.Collections.IList _items, ViewModel _vm) : base(_inflater, _items, _vm)
        {
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            AddElementItem item = GetItem(position);
            if (item != null)
            {
                AddElementVH vh = (AddElementVH)holder;
                vh.TvName.Text = item.Text;
                // Clearing the drawable and hiding the view keeps a recycled row from showing
                // another item's icon and removes the icon's space.
                if (string.IsNullOrEmpty(item.IconPath))
                {
                    vh.IvIcon.SetImageDrawable(null);
                    vh.IvIcon.Visibility = ViewStates.Gone;
                }
                else
                {
                    vh.IvIcon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
                    vh.IvIcon.Visibility = ViewStates.Visible;
                }
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            AddElementVH holder = new AddElementVH(Inflater.Inflate(Resource.Layout.i_add_element, parent, false));
            // The position is read at click time, so the handler stays correct after the holder is
            // rebound.
            holder.VClickable.Click += (sender, e) =>
            {
                (Items as IAppReactiveList).OnItemClicked(holder.AdapterPosition);
            };
            return holder;
        }
    }
    public class AddElementVH : RecyclerView.ViewHolder
    {
        public TextView TvName { get; set; }
        public ImageView IvIcon { get; set; }
        public View VClickable { get; set; }

        public AddElementVH(View itemView) : base(itemView)
        {
            TvName = itemView.FindViewById<TextView>(Resource.Id.tvwElementName);
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivwIcon);
            // The entire row is the click target.
            VClickable = itemView;
        }
    }
}
