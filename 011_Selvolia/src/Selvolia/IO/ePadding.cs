/*
 * Byte-backed padding side: None 0, Left 1, Right 2.
 */
namespace Selvolia.IO {
    public enum ePadding : byte {
        None = 0,
        Left,
        Right
    }
}
