/*
 * Parent selection modes: None 0, AlmostOneChildSelected 1.
 */
namespace Selvolia {
    public enum eEnumParentSelectionMode {
        None = 0,
        AlmostOneChildSelected,
    }
}
