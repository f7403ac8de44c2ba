/*
 * Writes the given bytes to the user documents folder as the media id plus ".png", replacing any
 * existing file, and returns that full path.
 */
using System;
using System.IO;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class MediaHelper
	{
        public static string SaveOnDisk(Guid _mediaId, byte[] _bytes)
        {
            string resultPath = Path.Combine(PathHelper.GetUserDocumentsPath(), _mediaId.ToString()) + ".png";
            File.WriteAllBytes(resultPath, _bytes);
            return resultPath;
        }
	}
}
