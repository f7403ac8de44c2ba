using System;

namespace Selvolia.Data.Entity
{
    /// <summary>
    /// A stored record known by its Guid.
    /// </summary>
    public interface IItem
    {
        Guid Id { get; }
    }

    /// <summary>
    /// A record known by a typed id; its Id hides IItem's, so x.Id stays one member on types that
    /// are both.
    /// </summary>
    public interface IItemId<T> : IItem
    {
        new T Id { get; }
    }
}
