/*
 * Callback that receives a RecyclerView and its scroll deltas as floats.
 */
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public interface Subscriber
    {
        void Update(RecyclerView rv, float dx, float dy);
    }
}
