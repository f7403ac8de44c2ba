using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using System;
using System.IO;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class PathHelper : Selvolia.Mobile.Common.Core.PathHelper {

		public static Boolean IsUserImagePath(String _path) {
			// The match is case-insensitive and succeeds if the user id appears anywhere in the
			// path.
			return !String.IsNullOrWhiteSpace(_path) && _path.ToLower().Contains(SettingsHelper.UserId.ToString().ToLower());
		}

		/// <summary>
		/// Gets the path to the documents directory for the logged user
		/// Create the directory if neccessary
		/// </summary>
		public static String GetUserDocumentsPath() {
			String userId = SettingsHelper.UserId.ToString();
			// An empty user id means no user is set yet, so no per-user folder can be built.
			if (userId == Guid.Empty.ToString()) {
				throw new InvalidOperationException("UserId n'est pas encore initialisé");
			}
			String userDocPath = Path.Combine(GetDocumentsPath(), userId);
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(userDocPath);

			return userDocPath;
		}

		/// <summary>
		/// Gets the path of a media file, that has been downloaded or its download address otherwise
		/// </summary>
		public static String GetMediaPath(Guid _eventId, Guid? _mediaId, Boolean _isPhoto) {
			var medias = Factory.Singleton.DatabaseManager.GetMediaPaths(_eventId);
			// The first locally stored path for the event wins. Otherwise a server download URL is
			// built, using DownloadImage for photos and Download for anything else.
			if (medias.Count > 0) {
				return medias[0].Path;
			}
			return NetworkHelper.GetServerAddress()+ String.Format("Media/Download{0}?id=", _isPhoto ? "Image" : "") + _mediaId;
		}

		/// <summary>
		/// Gets the path of a picture
		/// </summary>
		public static String GetPhotoPath(Guid _mediaId) {
			var media = Factory.Singleton.DatabaseManager.Find<Media>(_mediaId);
			// Without a local record, the image is fetched from the server by media id.
			if (media != null) {
				return media.Path;
			}

			return NetworkHelper.GetServerAddress() + "Media/DownloadImage?id=" + _mediaId;
		}
	}
}
