/*
 * Notify sends a message; completion messages are pushed and popped separately.
 */
namespace Selvolia.Tracer {
    public interface INotifier {
        void Notify(string _message);

        void PushCompletionMessage(string _message);
        string PopCompletionMessage();
    }
}
