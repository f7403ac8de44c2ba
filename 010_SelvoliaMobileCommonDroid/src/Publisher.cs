/*
 * Observer registry that lets Subscriber instances register and unregister, and pushes
 * RecyclerView scroll deltas to them.
 */
using AndroidX.RecyclerView.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    public interface Publisher
    {
        void Register(Subscriber newObserver);

        void Unregister(Subscriber existentObserver);

        void NotifySubscribers(RecyclerView rv, int dx, int dy);
    }

}
