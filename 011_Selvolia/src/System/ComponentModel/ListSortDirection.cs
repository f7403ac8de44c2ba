/*
 * Sort direction; GenericComparer negates its result unless this is Ascending.
 */
namespace System.ComponentModel {
    public enum ListSortDirection {
        Ascending = 0,
        Descending = 1
    }
}
