/*
 * Lists stored error logs, each row showing a short-formatted date and the message, with tap and
 * delete actions. As an IStickyIndexAdapter it also supplies per-position text for sticky section
 * headers and the fast-scroll bubble. Both are built by GetStickyText from the log's ErrorDt in
 * the ErrorLogSticky format. Taps go to the item list's OnItemClicked, and delete passes the bound
 * item to the view model's OnDeleteItem.
 */
using Android.Runtime;
using Android.Service.QuickSettings;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DisplayLogsAdapter : BaseRecyclerViewAdapter<DisplayLogsItem, DisplayLogsViewModel>, IStickyIndexAdapter
    {
        public DisplayLogsAdapter(LayoutInflater _inflater, System.Collections.IList _items, DisplayLogsViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        public string GetSectionText(int pos)
        {
            return GetStickyText(pos);
        }

        public string GetFastScrollBubleText(int pos)
        {
            // The bubble text is the sticky text padded with one space on each side, so a
            // 5-character date becomes 7 characters, and a missing item gives two spaces.
            return " " + GetStickyText(pos) + " ";
        }

        /// <summary>
        /// Returns an empty string when no item exists at pos, so neither caller receives null from
        /// it.
        /// </summary>
        private string GetStickyText(int pos)
        {
            var item = GetItem(pos);

            if (item != null)
            {
                return item.ErrorLog.ErrorDt.ToString(DateFormat.ErrorLogSticky) ?? "";
            }

            return "";
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = this.GetItem(position);

            if (item != null)
            {
                var vh = ((holder as DisplayLogsVH))!;

                vh.TvDate.Text = item.ErrorLog.ErrorDt.ToString(DateFormat.ErrorLogShort);
                vh.TvMessage.Text = item.ErrorLog.ErrorMsg;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Inflater.Inflate(Resource.Layout.i_display_logs_item, parent, false);
            var vh = new DisplayLogsVH(view);
            // Both handlers look up the position when they fire, since holders are reused for
            // other positions, and delete is skipped when no item is found there.
            vh.VClickable.Click += (sender, e) =>
            {
                (this.Items as IAppReactiveList)!.OnItemClicked(vh.AdapterPosition);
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

    public class DisplayLogsVH : RecyclerView.ViewHolder
    {
        public TextView TvDate { get; set; }
        public TextView TvMessage { get; set; }

        public View VDelete { get; set; }
        public View VClickable { get; set; }

        public DisplayLogsVH(View itemView) : base(itemView)
        {
            TvDate = itemView.FindViewById<TextView>(Resource.Id.tvLogDate)!;
            TvMessage = itemView.FindViewById<TextView>(Resource.Id.tvLogMessage)!;
            VClickable = itemView.FindViewById(Resource.Id.flErrorLog)!;
            VDelete = itemView.FindViewById(Resource.Id.flErrorLogDelete)!;
        }
    }
}
