/*
 * Values are set explicitly, so declaration order differs from numeric order.
 */
namespace Selvolia {
    public enum eMessageBoxIcon {
        None = 0,
        Information = 64,
        Question = 32,
        Warning = 48,
        Error = 16,
        ErrorWithGif = 8
    }
}
