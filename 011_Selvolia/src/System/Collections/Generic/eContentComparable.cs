/*
 * Content comparison outcomes, Equal through OtherContainsAll, numbered 0 to 3.
 */
using Selvolia.Collections;

namespace System.Collections.Generic {
    public enum eContentComparable {
        Equal,
        Different,
        ContainsAll,
        OtherContainsAll
    }
}
