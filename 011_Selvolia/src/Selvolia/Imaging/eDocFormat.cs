/*
 * Formats numbered implicitly from zero, Jpg 0 through M4a 5.
 */
namespace Selvolia.Imaging {
    public enum eDocFormat {
        Jpg,
        Png,
        Pdf,
        Bmp,
        Tiff,
        M4a //MP4 audio
    }
}
