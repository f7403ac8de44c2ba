/*
 * Binds the main timeline list, reusing the shared TimelineAdapter for layout and forwarding its
 * pin, edit and delete hooks straight to the TimelineViewModel's OnPinClicked, OnEditItem and
 * OnDeleteItem, so every decision about those actions lives in the view model.
 */
using Android.Views;
using Selvolia.Mobile.Common.Core;
using Selvolia.Mobile.Common.Core.Droid;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class TimelineAdapter : TimelineAdapter<TimelineViewModel>
    {
        public TimelineAdapter(LayoutInflater _inflater, System.Collections.IList _items, TimelineViewModel _vm) : base(_inflater, _items, _vm)
        {
        }

        protected override void OnPinClicked(TimelineItem _item)
        {
            ViewModel.OnPinClicked(_item);
        }

        protected override void OnEditClicked(TimelineItem _item)
        {
            ViewModel.OnEditItem(_item);
        }

        protected override void OnDeleteClicked(TimelineItem _item)
        {
            ViewModel.OnDeleteItem(_item);
        }
    }
}
