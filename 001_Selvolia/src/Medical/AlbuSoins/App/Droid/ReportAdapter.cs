/*
 * Report list adapter that adds nothing of its own to BaseReportAdapter, only fixing
 * ReportViewModel as its view model.
 */
using Android.Graphics;
using Android.Views;
using Selvolia.Mobile.Common.Core.Droid;
using System.Collections;
using Android.Widget;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class ReportAdapter : BaseReportAdapter<ReportViewModel>
    {
        public ReportAdapter(LayoutInflater _inflater, System.Collections.IList _items, ReportViewModel _vm) : base(_inflater, _items, _vm)
        {
        }
    }
}
