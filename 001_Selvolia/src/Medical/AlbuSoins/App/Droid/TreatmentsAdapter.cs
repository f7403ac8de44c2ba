/*
 * Lists treatments to pick from, each row showing a title, a subtitle and a check mark when
 * selected, with the title bold for treatments planned for today. Rows are swipeable: a long press
 * toggles the swipe to reveal the see and delete buttons. Those buttons pass the bound item to the
 * view model's OnSeeItem and OnDeleteItem. A plain tap reports the position to the item list's
 * OnItemClicked.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class TreatmentsAdapter : BaseRecyclerViewAdapter<TreatmentItem, SelectTreatmentViewModel>
    {
        public TreatmentsAdapter(LayoutInflater _inflater, System.Collections.IList _items, SelectTreatmentViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            
            var vh = (TreatmentsVH)holder!;
            var item = this.GetItem(position);

            if (item != null)
            {
                vh.TvTitle.Text = item.Title;
                // Passing a null typeface keeps the default family and only switches the style, so
                // rebinding a recycled row resets bold to normal when needed.
                vh.TvTitle.SetTypeface(null, item.PlannedForToday ? TypefaceStyle.Bold : TypefaceStyle.Normal);
                
                vh.TvSubtitle.Text = item.Subtitle;
                vh.IvSelected.SetImageResourceSafe(item.Selected ? Resource.Drawable.ic_action_done_selected : Resource.Drawable.ic_action_done);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Inflater.Inflate(Resource.Layout.i_treatment, parent, false);
            var vh = new TreatmentsVH(view);
            // Handlers resolve the item from AdapterPosition when they fire, because this holder
            // is rebound to other rows while scrolling.
            vh.VClickable.Click += (sender, e) =>
            {
               (this.Items as IAppReactiveList)!.OnItemClicked(vh.AdapterPosition);
            };

            // The item root in i_treatment must be a SwipeLayout, or the as-cast gives null and
            // Toggle throws.
            vh.VClickable.LongClick += (sender, e) =>
            {
                (vh.ItemView as SwipeLayout)!.Toggle();
            };

            // See and delete skip the call when no item exists at the current position.
            vh.VSee.Click += (sender, e) => {
                var item = this.GetItem(vh.AdapterPosition);
                if(item != null)
                {
                    ViewModel.OnSeeItem(item);
                }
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

    public class TreatmentsVH : RecyclerView.ViewHolder
    {
        public TextView TvTitle { get; set; }
        public TextView TvSubtitle { get; set; }
        
        public ImageView IvSelected { get; set; }

        public View VClickable { get; set; }
        public View VSee { get; set; }
        public View VDelete { get; set; }

        /// <summary>
        /// All six ids must be present in i_treatment; a missing one leaves its property null
        /// despite the ! operator.
        /// </summary>
        public TreatmentsVH(View itemView) : base(itemView)
        {
            TvTitle = itemView.FindViewById<TextView>(Resource.Id.tvTitle)!;
            TvSubtitle = itemView.FindViewById<TextView>(Resource.Id.tvSubtitle)!;
            IvSelected = itemView.FindViewById<ImageView>(Resource.Id.ivSelected)!;
            VClickable = itemView.FindViewById(Resource.Id.flTreatment)!;
            VSee = itemView.FindViewById(Resource.Id.treatmentSeeButton)!;
            VDelete = itemView.FindViewById(Resource.Id.treatmentDeleteButton)!;
        }
    }
}
