using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Selvolia.Mobile.Common.Core {
	public static class CryptoHelper {

		/// <summary>
		/// The salt is constant, so a given password always derives the same key and IV; changing
		/// it makes previously encrypted text undecryptable.
		/// </summary>
		static readonly byte[] salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER_0123456789");

		// Encrypts plaintext using AES-256 with a user-defined passphrase and salt
		public static string Encrypt(string textToEncrypt, string encryptionPassword) {
			RijndaelManaged algorithm = GetAlgorithm(encryptionPassword);

			// Null or empty input returns an empty string without encrypting, and Decrypt maps
			// empty back to empty.
			if (textToEncrypt == null || textToEncrypt == "") return "";

			byte[] encrypted;
			using(var encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV)) {
				encrypted = InMemoryCrypt(Encoding.UTF8.GetBytes(textToEncrypt), encryptor);
			}

			return Convert.ToBase64String(encrypted);
		}

		// Decrypts a base-64, AES-256-encrypted text
		public static string Decrypt(string encryptedText, string encryptionPassword) {
			RijndaelManaged algorithm = GetAlgorithm(encryptionPassword);

			if (encryptedText == null || encryptedText == "") return "";

			
			byte[] decrypted;
			using(var decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV)) {
				// Input must be base-64 text produced by Encrypt with the same password; anything
				// else fails in FromBase64String or the decryptor.
				decrypted = InMemoryCrypt(Convert.FromBase64String(encryptedText), decryptor);
			}

			return Encoding.UTF8.GetString(decrypted);
		}

		private static byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform) {
			var memory = new MemoryStream();
			// Disposing the CryptoStream flushes the final padded block, so the buffer is read
			// only after the using block.
			using(Stream writer = new CryptoStream(memory, transform, CryptoStreamMode.Write)) {
				writer.Write(data, 0, data.Length);
			}

			return memory.ToArray();
		}

		private static RijndaelManaged GetAlgorithm(string encryptionPassword) {

			// To create a symmetric algorithm, we need to
			// give it a key and an IV.  To get these, we'll
			// Use the .NET PBKDF2 algorithm implementation 
			var key = new Rfc2898DeriveBytes(encryptionPassword, salt);

			// Create a symmetric algorithm.
			var algorithm = new RijndaelManaged();

			// Now set the key and the IV.  
			// We'll take the Key and IV size from the algorithm we chose.
			int keyBytes = algorithm.KeySize / 8;
			// With RijndaelManaged's default 256-bit key and 128-bit block this takes 32 bytes for
			// the key, then 16 for the IV.
			int ivBytes = algorithm.BlockSize / 8;

			algorithm.Key = key.GetBytes(keyBytes);
			// The IV is read after the key from the same derivation stream, so swapping these two
			// calls changes both values.
			algorithm.IV = key.GetBytes(ivBytes);

			return algorithm;

		}

		/// <summary>
		/// at least 8 characters long. Must contains at least 1 each of uppercase alphabet, lowercase alphabet,
		/// special character, number;
		/// </summary>
		public static bool IsPasswordValid(string _password) {

			if (string.IsNullOrWhiteSpace(_password)) return false;

			// Lookaheads require a digit, a lowercase letter, an uppercase letter and a non-word
			// character, plus at least 8 characters; underscore counts as a word character, not a
			// special one.
			const string pattern = @"((?=.*\d)(?=.*[a-z])(?=.*[A-Z])(?=.*\W).{8,})";
			return Regex.IsMatch(_password, pattern);
		}
	}
}
