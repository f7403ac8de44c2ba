/*
 * Builds file-system paths for the app: the documents folder, a per-factory temporary picture
 * folder under external storage, and file names with invalid characters replaced.
 */
using System;
using System.IO;


namespace Selvolia.Mobile.Common.Core {
	public class PathHelper {
		/// <summary>
		/// Mutable and shared: changing it alters every later GetTempPicturePath result.
		/// </summary>
		public static string TempPictureFileName = "TempPicture.jpg";

		public static string GetDocumentsPath() {
			return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		}

		public static string GetTempPicturePath<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>(Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _factory)
		where TFactory       : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>
		where TViewKind      : struct, IComparable, IFormattable, IConvertible
		where TDatabaseManager   : IDatabaseManager
		where TLogManager    : ILogManager {
			return Path.Combine(GetTempPictureFolder(_factory), TempPictureFileName);
		}

		public static string GetTempPictureFolder<TFactory, TViewKind, TDatabaseManager, TLogManager, TId>(Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> _factory) where TFactory : Factory<TFactory, TViewKind, TDatabaseManager, TLogManager, TId> where TViewKind : struct, IComparable, IFormattable, IConvertible where TDatabaseManager : IDatabaseManager where TLogManager : ILogManager {
			// The path is external storage, then "Temp", then TempFolderName; the folder is
			// created on demand, so callers can write into it directly.
			string folderPath = Path.Combine(_factory.DeviceManager.GetExternalStorageDirectory(), "Temp", _factory.TempFolderName);

			if (!Directory.Exists(folderPath)) {
				Directory.CreateDirectory(folderPath);

				// On Android a .nomedia file keeps the media scanner from indexing the temporary
				// pictures; it is only added when the folder is first created here.
				if (_factory.DeviceManager.Platform == eMobilePlatform.Android) {
					File.Create(Path.Combine(folderPath, ".nomedia"));
				}
			}

			return folderPath;
		}
	
		public static string GetSafeFileName(string filename) {
			var sb = new System.Text.StringBuilder(filename);
			foreach (char character in Path.GetInvalidFileNameChars()) {
				// Each invalid character becomes '_', so "a/b.txt" gives "a_b.txt".
				sb = sb.Replace(character, '_');
			}
			return sb.ToString();
		}

	}
}
