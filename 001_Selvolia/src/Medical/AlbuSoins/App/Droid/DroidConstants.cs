using System;
using System.IO;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    /// <summary>
    /// Request codes of the screens started for a result.
    /// </summary>
    public enum RequestCodes
    {
        Patient_Add = 1
    }

    /// <summary>
    /// Ids of the menu items the activities add themselves.
    /// </summary>
    public enum MenuItems
    {
        TO_HOME = 601
    }

    /// <summary>
    /// Which button saved a new element: the plain save.
    /// </summary>
    public static class SaveAndDispenseType
    {
        public const int None = 0;
    }

    /// <summary>
    /// The kind of new element a type screen saves.
    /// </summary>
    public static class Nomenclature
    {
        public const int eTypeConstante = 0;
    }

    public static class ASFileHelper
    {
        /// <summary>
        /// A voice memo is an MPEG-4 audio file named by its media id in the user's documents.
        /// </summary>
        public static string GetMemoFilePath(Guid _memoId)
        {
            return Path.Combine(PathHelper.GetUserDocumentsPath(), _memoId + ".m4a");
        }
    }

    public static class ASSignatureHelper
    {
        /// <summary>
        /// Writes a drawn signature as a PNG named by a new id in the user's documents; gives the id.
        /// </summary>
        public static Guid? SaveSignature(Stream _png)
        {
            Guid id = Guid.NewGuid();
            using (FileStream file = File.Create(Path.Combine(PathHelper.GetUserDocumentsPath(), id + ".png")))
                _png.CopyTo(file);
            return id;
        }
    }
}
