using System;
using Selvolia.IO;

namespace Selvolia.Imaging
{
    /// <summary>
    /// Contient des méthodes d'extensions pour l'énumération <see cref="eDocFormat"/>.
    /// </summary>
    public static class eDocFormatHelper
    {
        /// <summary>
        /// Convertit l'énumération en une extension en chaîne.
        /// </summary>
        /// <exception cref="InvalidEnumException&lt;eDocFormat&gt;">L'énumération est invalide.</exception>
        /// <param name="_rhs">Énumération sur laquelle la méthode d'extension s'applique.</param>
        /// <returns>L'énumération sous forme de chaîne.</returns>
        public static String ToExtension(this eDocFormat _rhs)
        {
            // Jpg and Tiff map to the shorter and the longer spelling respectively, so
            // FromExtension(ToExtension(x)) still gives x because both spellings are accepted.
            switch (_rhs)
            {
                case eDocFormat.Bmp:
                    return FileExtensionHelper.Extensions.BMP;
                case eDocFormat.Tiff:
                    return FileExtensionHelper.Extensions.TIFF;
                case eDocFormat.Png:
                    return FileExtensionHelper.Extensions.PNG;
                case eDocFormat.Jpg:
                    return FileExtensionHelper.Extensions.JPG;
                case eDocFormat.Pdf:
                    return FileExtensionHelper.Extensions.PDF;
                case eDocFormat.M4a:
                    return FileExtensionHelper.Extensions.M4A;
                default:
                    // Reached for values cast from integers that are not mapped members.
                    throw new InvalidEnumException<eDocFormat>(_rhs);
            }
        }
        
        /// <summary>
        /// Convertit l'énumération en une extension en chaîne avec le point en début de chaîne.
        /// </summary>
        /// <exception cref="InvalidEnumException&lt;eDocFormat&gt;">L'énumération est invalide.</exception>
        /// <param name="_rhs">Énumération sur laquelle la méthode d'extension s'applique.</param>
        /// <returns>L'énumération sous forme de chaîne.</returns>
        public static String ToDotExtension(this eDocFormat _rhs)
        {
            // Must stay in step with ToExtension: the same members with a leading dot.
            switch (_rhs)
            {
                case eDocFormat.Png:
                    return FileExtensionHelper.Extensions.DOT_PNG;
                case eDocFormat.Tiff:
                    return FileExtensionHelper.Extensions.DOT_TIFF;
                case eDocFormat.Bmp:
                    return FileExtensionHelper.Extensions.DOT_BMP;
                case eDocFormat.Jpg:
                    return FileExtensionHelper.Extensions.DOT_JPG;
                case eDocFormat.Pdf:
                    return FileExtensionHelper.Extensions.DOT_PDF;
                case eDocFormat.M4a:
                    return FileExtensionHelper.Extensions.DOT_M4A;
                default:
                    throw new InvalidEnumException<eDocFormat>(_rhs);
            }
        }

        /// <summary>
        /// Retourne le type de document correspondant à l'extension donnée.
        /// </summary>
        /// <param name="_ext">Extension du document.</param>
        /// <returns><see cref="eDocFormat"/> correspondant à l'extension donnée.</returns>
        /// <exception cref="System.ArgumentException">Aucun format n'est défini pour l'extension donnée.</exception>
        public static eDocFormat FromExtension(String _ext)
        {
            // Each check throws ArgumentNullException for a null or blank _ext before any match is
            // tried.
            if (FileExtensionHelper.IsPng(_ext)) { return eDocFormat.Png; }
            if (FileExtensionHelper.IsTiff(_ext)) { return eDocFormat.Tiff; }
            if (FileExtensionHelper.IsBmp(_ext)) { return eDocFormat.Bmp; }
            if (FileExtensionHelper.IsJpg(_ext)) { return eDocFormat.Jpg; }
            if (FileExtensionHelper.IsPdf(_ext)) { return eDocFormat.Pdf; }
            if (FileExtensionHelper.IsM4a(_ext)) { return eDocFormat.M4a; }
            // Reached for a non-blank extension that matches no format.
            throw new ArgumentException(String.Format("L'extension {0} n'est pas pris en charge", _ext), "_ext");
        }
    }
}
