using System.Collections;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A spinner adapter over a list: one row per item, showing the item's text; subclasses give
    /// their own row views.
    /// </summary>
    public class BaseSpinnerAdapter : BaseAdapter
    {
        public BaseSpinnerAdapter(LayoutInflater inflater, IList items)
        {
            Inflater = inflater;
            Items = items;
        }

        protected LayoutInflater Inflater { get; }
        protected IList Items { get; }

        public override int Count => Items?.Count ?? 0;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromNetValue(Items[position]);
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView ?? new AppCompatTextView(Inflater.Context);
            view.Text = Items[position]?.ToString() ?? "";
            return view;
        }
    }
}
