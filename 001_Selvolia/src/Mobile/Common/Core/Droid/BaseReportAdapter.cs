/*
 * Base adapter for report lists in which each ReportItem shows as one of three kinds: a section
 * header, an action button, or a title and detail row. Every row uses the i_report layout. Binding
 * fills all four views and then shows only those that fit the kind. Section rows double as sticky
 * headers through IsSticky. Button clicks go to the list's OnItemClicked.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Droid;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core.Droid
{
    public abstract class BaseReportAdapter<TVm> : BaseRecyclerViewAdapter<ReportItem, TVm>, Selvolia.Mobile.Common.Droid.IStickyHeaderHandler
    {
        public BaseReportAdapter(LayoutInflater _inflater, System.Collections.IList _items, TVm _vm) : base(_inflater, _items, _vm) { }

        /// <summary>
        /// Only section items are sticky; a null or unreadable item is not.
        /// </summary>
        public bool IsSticky(int pos)
        {
            var item = GetItem(pos);
            return item != null && item.IsSection;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            var vh = (ReportVH)holder;
            var item = GetItem(position);
            if (item != null)
            {
                // All texts are written before visibility is set, so hidden views still carry this
                // item's values. The button reuses CellTitle as its label.
                vh.TvSection.Text = item.SectionTitle;
                vh.TvTitle.Text = item.CellTitle;
                vh.TvDetail.Text = item.DetailText;
                vh.BtAction.Text = item.CellTitle;
                // IsSection is checked first, so an item flagged as both section and button shows
                // as a section.
                if (item.IsSection)
                {
                    vh.TvSection.Visibility = ViewStates.Visible;
                    vh.TvTitle.Visibility = ViewStates.Gone;
                    vh.TvDetail.Visibility = ViewStates.Gone;
                    vh.BtAction.Visibility = ViewStates.Gone;
                } 
                else if(item.IsButton)
                {
                    vh.TvSection.Visibility = ViewStates.Gone;
                    vh.TvTitle.Visibility = ViewStates.Gone;
                    vh.TvDetail.Visibility = ViewStates.Gone;
                    vh.BtAction.Visibility = ViewStates.Visible;
                } 
                else
                {
                    vh.TvSection.Visibility = ViewStates.Gone;
                    vh.TvTitle.Visibility = ViewStates.Visible;
                    vh.TvDetail.Visibility = ViewStates.Visible;
                    vh.BtAction.Visibility = ViewStates.Gone;
                }
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is ignored; every row inflates the same layout and differs only in which
            // views are visible.
            var vh = new ReportVH(Inflater.Inflate(Resource.Layout.i_report, parent, false));

            // The handler is attached once per holder. It reads AdapterPosition when clicked, so a
            // recycled holder reports the position it is bound to at that moment.
            vh.BtAction.Click += (object sender, System.EventArgs e) => {
                (this.Items as IAppReactiveList).OnItemClicked(vh.AdapterPosition);
            };

            return vh;
        }
    }
    public class ReportVH : RecyclerView.ViewHolder
    {
        public TextView TvSection { get; set; }
        public TextView TvTitle { get; set; }
        public TextView TvDetail { get; set; }

        public Button BtAction { get; set; }
        public ReportVH(View itemView) : base(itemView) {
            TvSection = itemView.FindViewById<TextView>(Resource.Id.tvSection);
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
            TvDetail = itemView.FindViewById<TextView>(Resource.Id.tvDetail);
            
            BtAction = itemView.FindViewById<Button>(Resource.Id.btAction);
        }
    }
}
