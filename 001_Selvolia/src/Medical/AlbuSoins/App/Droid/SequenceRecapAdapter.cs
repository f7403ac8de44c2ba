/*
 * Timeline adapter for the sequence recap view model; both overrides only call TimelineAdapter, so
 * binding and row creation behave exactly as in the base.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class SequenceRecapAdapter : TimelineAdapter<SequenceRecapViewModel>
    {
        public SequenceRecapAdapter(LayoutInflater _inflater, System.Collections.IList _items, SequenceRecapViewModel _vm) : base(_inflater, _items, _vm)
        {
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
        {
            base.OnBindViewHolder(_holder, _position);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
        {
            return base.OnCreateViewHolder(_parent, _viewType);
        }
    }
}
