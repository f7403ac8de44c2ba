/*
 * Exception whose message names an unsupported value and its enum type.
 */
using System;

namespace Selvolia
{
    [Serializable]
    public class InvalidEnumException<T> : Exception
    {
        public InvalidEnumException(T _t)
            : base(string.Format("La valeur {0} de l'enum {1} n'est pas supportée", _t, typeof(T).Name))
        {
            // A non-enum T makes construction itself throw NotSupportedException.
            if (!typeof(T).IsEnum)
                throw new NotSupportedException(string.Format("Le type {0} n'est pas supporté", typeof(T).Name));
        }
    }
}
