using System;

namespace Selvolia.IO
{
    /// <summary>
    /// Provide utility methods for the file extention that are supported.
    /// </summary>
    public static class FileExtensionHelper
    {
        /// <summary>
        /// Contains all the extensions supported.
        /// </summary>
        public class Extensions
        {
			/// <summary>
			/// Represents the PDF extenion.
			/// </summary>
			public const String PDF = "pdf";
			
			/// <summary>
			/// Represents the PDF extenion.
			/// </summary>
			public const String DOT_PDF = ".pdf";

			/// <summary>
			/// Represents the PNG extenion.
			/// </summary>
			public const String PNG = "png";
			
			/// <summary>
			/// Represents the PNG extenion.
			/// </summary>
			public const String DOT_PNG = ".png";

			/// <summary>
			/// Represents the JPG extention.
			/// </summary>
			public const String JPG = "jpg";
			
			/// <summary>
			/// Represents the JPG extention.
			/// </summary>
			public const String DOT_JPG = ".jpg";

			/// <summary>
			/// Represents the JPEG extention.
			/// </summary>
			public const String JPEG = "jpeg";
			
			/// <summary>
			/// Represents the JPEG extention.
			/// </summary>
			public const String DOT_JPEG = ".jpeg";
			
			/// <summary>
			/// Represents the TIFF extention.
			/// </summary>
			public const String TIFF = "tiff";
			
			/// <summary>
			/// Represents the TIFF extention.
			/// </summary>
			public const String DOT_TIFF = ".tiff";
			
			/// <summary>
			/// Represents the TIF extention.
			/// </summary>
			public const String TIF = "tif";
			
			/// <summary>
			/// Represents the TIF extention.
			/// </summary>
			public const String DOT_TIF = ".tif";
			
			/// <summary>
			/// Represents the BMP extention.
			/// </summary>
			public const String BMP = "bmp";
			
			/// <summary>
			/// Represents the BMP extention.
			/// </summary>
			public const String DOT_BMP = ".bmp";
			
			/// <summary>
			/// Represents the M4A extention.
			/// </summary>
			public const String M4A = "m4a";
			
			/// <summary>
			/// Represents the M4A extention.
			/// </summary>
			public const String DOT_M4A = ".m4a";
        }

        /// <summary>
        /// Validate if the given string is an acceptable JPG extension.
        /// </summary>
        /// <param name="_ext">Extension to validate.</param>
        /// <returns><c>true</c>The extension is one of the supported extension, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <c>_ext</c> is empty, spaces or <c>null</c>.
        /// </exception>
        /// <seealso cref="Extensions.JPEG" />
        /// <seealso cref="Extensions.JPG" />
        /// <seealso cref="Extensions.DOT_JPEG" />
        /// <seealso cref="Extensions.DOT_JPG" />
        public static Boolean IsJpg(String _ext)
        {
            _ext.ThrowIfNullOrWhiteSpace("_ext");
            _ext = _ext.Trim().ToLower();
            // Trimming and lower-casing make " .JPG " match. ToLower follows the current culture.
            return (_ext == Extensions.JPG || _ext == Extensions.JPEG || _ext == Extensions.DOT_JPEG || _ext == Extensions.DOT_JPG);
        }

        /// <summary>
        /// Validate if the given string is an acceptable PNG extension.
        /// </summary>
        /// <param name="_ext">Extension to validate.</param>
        /// <returns><c>true</c>The extension is one of the supported extension, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <c>_ext</c> is empty, spaces or <c>null</c>.
        /// </exception>
        /// <seealso cref="Extensions.PNG" />
        /// <seealso cref="Extensions.DOT_PNG" />
        public static Boolean IsPng(String _ext)
        {
            _ext.ThrowIfNullOrWhiteSpace("_ext");
            _ext = _ext.Trim().ToLower();
            // Both bare and dotted forms are accepted: "png" and ".png".
            return (_ext == Extensions.PNG || _ext == Extensions.DOT_PNG);
        }

        /// <summary>
        /// Validate if the given string is an acceptable BMP extension.
        /// </summary>
        /// <param name="_ext">Extension to validate.</param>
        /// <returns><c>true</c>The extension is one of the supported extension, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <c>_ext</c> is empty, spaces or <c>null</c>.
        /// </exception>
        /// <seealso cref="Extensions.BMP" />
        /// <seealso cref="Extensions.DOT_BMP" />
        public static Boolean IsBmp(String _ext)
        {
            _ext.ThrowIfNullOrWhiteSpace("_ext");
            _ext = _ext.Trim().ToLower();
            return (_ext == Extensions.BMP || _ext == Extensions.DOT_BMP);
        }

        /// <summary>
        /// Validate if the given string is an acceptable Pdf extension.
        /// </summary>
        /// <param name="_ext">Extension to validate.</param>
        /// <returns><c>true</c>The extension is one of the supported extension, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <c>_ext</c> is empty, spaces or <c>null</c>.
        /// </exception>
        /// <seealso cref="Extensions.PDF" />
        /// <seealso cref="Extensions.DOT_PDF" />
        public static Boolean IsPdf(String _ext)
        {
            _ext.ThrowIfNullOrWhiteSpace("_ext");
            _ext = _ext.Trim().ToLower();
            return (_ext == Extensions.PDF || _ext == Extensions.DOT_PDF);
        }

        /// <summary>
        /// Validate if the given string is an acceptable Tiff extension.
        /// </summary>
        /// <param name="_ext">Extension to validate.</param>
        /// <returns><c>true</c>The extension is one of the supported extension, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <c>_ext</c> is empty, spaces or <c>null</c>.
        /// </exception>
        /// <seealso cref="Extensions.TIF" />
        /// <seealso cref="Extensions.TIFF" />
        /// <seealso cref="Extensions.DOT_TIF" />
        /// <seealso cref="Extensions.DOT_TIFF" />
        public static Boolean IsTiff(String _ext)
        {
            _ext.ThrowIfNullOrWhiteSpace("_ext");
            _ext = _ext.Trim().ToLower();
            // Both the four- and three-letter spellings match, so "tif" and "tiff" are the same
            // format.
            return (_ext == Extensions.TIFF || _ext == Extensions.TIF || _ext == Extensions.DOT_TIFF || _ext == Extensions.DOT_TIF);
        }

        /// <summary>
        /// Validate if the given string is an acceptable M4A extension.
        /// </summary>
        /// <param name="_ext">Extension to validate.</param>
        /// <returns><c>true</c>The extension is one of the supported extension, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <c>_ext</c> is empty, spaces or <c>null</c>.
        /// </exception>
        /// <seealso cref="Extensions.M4A" />
        /// <seealso cref="Extensions.DOT_M4A" />
        public static Boolean IsM4a(String _ext)
        {
            _ext.ThrowIfNullOrWhiteSpace("_ext");
            _ext = _ext.Trim().ToLower();
            return ((_ext == Extensions.M4A || _ext == Extensions.DOT_M4A));
        }
    }
}
