/*
 * Exposes the item count and which positions act as sticky headers.
 */
using Android.Content;
using Android.Views;

namespace Selvolia.Mobile.Common.Droid
{
    public interface IStickyHeaderHandler
    {
        int ItemCount { get; }

        bool IsSticky(int pos);
    }

}
