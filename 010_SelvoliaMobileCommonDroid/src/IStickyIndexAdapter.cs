/*
 * Supplies the section label and fast-scroll bubble text for each position, plus the item count.
 */
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public interface IStickyIndexAdapter
    {
        string GetSectionText(int pos);

        string GetFastScrollBubleText(int pos);

        int ItemCount { get; }
    }

}
