/*
 * Adds no members to StructuredEntityCore; it narrows the constraint on T to StructuredEntity
 * subclasses.
 */
namespace Selvolia.Medical.Objects
{
    public abstract class StructuredEntity<T> : StructuredEntityCore<T> where T : StructuredEntity<T>
    {
        
    }
}
