using System.Collections.Generic;

namespace Selvolia.Serialization {
    /// <summary>
    /// When IsOnlySerialization is set, serialization works from the pairs returned by
    /// GetSerialisation.
    /// </summary>
    public interface ISpecificSerialisation {
        void InitSerialization();

        IEnumerable<KeyValuePair<string, object>> GetSerialisation();

        void AddSerialisation(string _propertyName, object _value);

        bool IsOnlySerialization { get; set; }
    }

    /// <summary>
    /// Serialisation of an object of type T; the expression extensions take its property paths.
    /// </summary>
    public interface ISpecificSerialisation<T> : ISpecificSerialisation {
    }
}
