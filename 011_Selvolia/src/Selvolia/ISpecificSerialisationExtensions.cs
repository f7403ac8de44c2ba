/*
 * Registers named values for specific serialisation, with overloads that turn a property
 * expression into a key and a deferred getter that reads that property path from an object when it
 * runs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Selvolia.Reflection;
using Selvolia.Serialization;

namespace Selvolia
{
    public static class ISpecificSerialisationExtensions
    {
        public static void AddSerialisation(this ISpecificSerialisation _rhs, String _propertyName, Func<Object> _getter)
        {
            _rhs.AddSerialisation(_propertyName, _getter);
        }

        public static void AddSerialisation<T, TProperty>(this ISpecificSerialisation<T> _rhs, ISpecificSerialisation<T> _obj, Expression<Func<T, TProperty>> _property)
        {
            String path = _property.ExtractPath();
            // The key is the path's last dot-separated segment, so a path like Address.City gives
            // City. The getter reads the whole path from _obj by reflection on each call and
            // returns null if an intermediate value is null.
            _rhs.AddSerialisation(path.Split('.').Last(), () => PropertyReflector.GetValue(path, _obj));
        }

        public static void AddSerialisation<T, TProperty>(this ISpecificSerialisation<T> _rhs, Expression<Func<T, TProperty>> _property)
        {
            // Reads the property from the registering object itself.
            _rhs.AddSerialisation(_rhs, _property);
        }
    }
}
