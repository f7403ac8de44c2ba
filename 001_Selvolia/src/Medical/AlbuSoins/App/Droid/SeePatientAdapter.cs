/*
 * Binds patient detail items into one row layout that is either a section header or a detail
 * entry, switching between them by visibility. Detail entries show a title, a subtext shown only
 * when the item asks for details, and an optional icon. Every row, headers included, forwards its
 * current adapter position to the item list's click handler when tapped.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SeePatientAdapter : BaseRecyclerViewAdapter<SeePatientItem, SeePatientViewModel>
    {
        public SeePatientAdapter(LayoutInflater _inflater, System.Collections.IList _items, SeePatientViewModel _vm) : base(_inflater, _items, _vm)
        {
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var item = GetItem(position);
            if (item != null)
            {
                SeePatientVH vh = holder as SeePatientVH;
                // Both parts are set on every bind because a recycled holder can move between
                // header and detail items.
                if (item.IsSection)
                {
                    vh.TvSection.Visibility = ViewStates.Visible;
                    vh.VDetailContainer.Visibility = ViewStates.Gone;
                    vh.TvSection.Text = item.CellTitle;
                }
                else
                {
                    vh.TvSection.Visibility = ViewStates.Gone;
                    vh.VDetailContainer.Visibility = ViewStates.Visible;

                    // The subtext is filled even when hidden, so its content is already current if
                    // ShowDetails later turns on.
                    vh.TvSubtext.Visibility = item.ShowDetails ? ViewStates.Visible : ViewStates.Gone;
                    vh.TvText.Text = item.CellTitle;
                    vh.TvSubtext.Text = item.DetailText;
                    if (string.IsNullOrEmpty(item.IconPath))
                    {
                        // Clearing the image keeps a recycled row from showing another item's
                        // icon.
                        vh.IvIcon.SetImageDrawable(null);
                    }
                    else
                    {
                        vh.IvIcon.SetImageResourceSafe(Resource.Drawable.Resolve(item.IconPath));
                    }
                }
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            SeePatientVH holder = new SeePatientVH(Inflater.Inflate(Resource.Layout.i_see_patient, parent, false));
            // VClickable is the whole row, so taps on section headers are forwarded as well.
            holder.VClickable.Click += (sender, e) =>
            {
                (Items as IAppReactiveList).OnItemClicked(holder.AdapterPosition);
            };
            return holder;
        }
    }
    public class SeePatientVH : RecyclerView.ViewHolder
    {
        public TextView TvSection { get; set; }
        public View VDetailContainer { get; set; }
        public ImageView IvIcon { get; set; }
        public TextView TvText { get; set; }
        public TextView TvSubtext { get; set; }
        public View VClickable { get; set; }

        public SeePatientVH(View itemView) : base(itemView)
        {
            TvSection = itemView.FindViewById<TextView>(Resource.Id.tvwSeePatientSection);
            VDetailContainer = itemView.FindViewById(Resource.Id.llSeePatientItem);
            IvIcon = itemView.FindViewById<ImageView>(Resource.Id.ivwSeePatientIcon);
            TvText = itemView.FindViewById<TextView>(Resource.Id.tvwSeePatientMainText);
            TvSubtext = itemView.FindViewById<TextView>(Resource.Id.tvwSeePatientDetails);
            VClickable = itemView;
        }
    }
}
