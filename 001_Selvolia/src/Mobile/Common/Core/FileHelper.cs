using System;
using System.IO;

namespace Selvolia.Mobile.Common.Core {
	public class FileHelper {
		/// <summary>
		/// Copie un fichier de manière sécurisé en traitant les problèmes de déplacement de fichier
		/// </summary>
		public static void CopySafe(string _sourcePath, string _destPath, bool _overwrite = false) {

			try {
				// This attempt ignores _overwrite, so an existing destination throws and falls
				// back to the manual copy, which then honours the flag.
				File.Copy(_sourcePath, _destPath);
			}
			catch (Exception) {
				ReadWriteFile(_sourcePath, _destPath, _overwrite);
			}

		}


		/// <summary>
		/// Déplace un fichier de manière sécurisé en traitant les problèmes de déplacement de fichier
		/// </summary>
		public static void MoveSafe(string _sourcePath, string _destPath, bool _overwrite = false) {

			try {
				File.Move(_sourcePath, _destPath);
			}
			catch (Exception) {
				ReadWriteFile(_sourcePath, _destPath, _overwrite);
				// The source is deleted only after the full write succeeds; a failure in
				// ReadWriteFile leaves it in place.
				File.Delete(_sourcePath);
			}
		}

		/// <summary>
		/// Lit puis écrit un fichier en utilisant les méthodes Read/Write des fichiers  
		/// </summary>
		static void ReadWriteFile(string _sourcePath, string _destPath, bool _overwrite = false) {
			byte[] byteData = File.ReadAllBytes(_sourcePath);

			if (File.Exists(_destPath) & !_overwrite) {
				throw new IOException("Le fichier de destination existe déjà : " + _destPath);
			}

			if (File.Exists(_destPath) & _overwrite) {
				File.Delete(_destPath);
			}

			File.WriteAllBytes(_destPath, byteData);
		}
	}

}
