/*
 * Returns the view holder to draw for a given header position.
 */
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public interface IViewRetriever
    {
        RecyclerView.ViewHolder GetViewHolderForPosition(int headerPositionToShow);
    }
}
