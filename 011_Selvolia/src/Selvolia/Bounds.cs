/*
 * Holds a fixed Min/Max pair of any type, or an empty marker.
 */
namespace Selvolia
{
    public class Bounds<T>
    {
        private Bounds()
        {
        }

        public Bounds(T _min, T _max)
        {
            Min = _min;
            Max = _max;
        }

        public static Bounds<T> Empty
        {
            // Each call builds a new instance whose Min and Max stay default(T).
            get { return new Bounds<T>{IsEmpty = true}; }
        }

        public T Min { get; }
        
        public T Max { get; }
        
        public bool IsEmpty { get; private set; }
    }
}
