using System;
using System.Collections.Generic;
using System.Reflection;

namespace Selvolia.Data.Entity
{
    /// <summary>
    /// An entity with a row version and links to the entities it holds: collections and single
    /// navigation properties.
    /// </summary>
    public interface IStructuredEntity
    {
        byte[] TimeStampDatas { get; set; }

        IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get; }

        IEnumerable<NavigationProperty> NavigationProperties { get; }

        void InitNullStringProperty(PropertyInfo _pi);
    }

    /// <summary>
    /// One single-entity link: how to read it, how to set it, and how to set the foreign key that
    /// goes with it.
    /// </summary>
    public class NavigationProperty
    {
        readonly Action<IStructuredEntity> setter;
        readonly Func<IStructuredEntity> getter;
        readonly Action<Guid> keyUpdater;

        public NavigationProperty(Action<IStructuredEntity> _setter, Func<IStructuredEntity> _getter, Action<Guid> _keyUpdater)
        {
            setter = _setter;
            getter = _getter;
            keyUpdater = _keyUpdater;
        }

        /// <summary>
        /// Setting a linked entity also sets the foreign key to its Id.
        /// </summary>
        public IStructuredEntity Value
        {
            get { return getter(); }
            set
            {
                setter(value);
                if (value is IItem item)
                    keyUpdater(item.Id);
            }
        }
    }

    /// <summary>
    /// Marks a property whose change the storage layer tracks (or not) when it saves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EFChangePropertyAttribute : Attribute
    {
        public EFChangePropertyAttribute(bool _tracked)
        {
            Tracked = _tracked;
        }

        public bool Tracked { get; }
    }

    public static class IStructuredEntityExtensions
    {
        /// <summary>
        /// A null string property becomes the empty string.
        /// </summary>
        public static void DefaultInitNullStringProperty(this IStructuredEntity _this, PropertyInfo _pi)
        {
            _pi.ThrowIfNull(nameof(_pi));
            if (_pi.PropertyType == typeof(string) && _pi.CanWrite && _pi.GetValue(_this) == null)
                _pi.SetValue(_this, string.Empty);
        }
    }
}
