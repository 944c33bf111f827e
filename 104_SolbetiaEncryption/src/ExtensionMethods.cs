using System;
using System.IO;

namespace Solbetia.Encryption
{

	/// <summary>
	/// Provides significant time saving extension methods.
	/// </summary>
	public static class ExtensionMethods
	{
		#region Serialize and Encrypt methods

		/// <summary>
		/// Blank passwords are mapped to the same default phrase that EncryptionUtil and
		/// LegacyEncryptDecrypt fall back to. A blank password therefore reaches one key in both
		/// formats.
		/// </summary>
		static string CheckPassword(string password)
		{
			if (string.IsNullOrEmpty(password))
			{
				return "SolbeTia";
			}
			return password;
		}


		/// <summary>
		/// Uses the <see cref="EncryptionUtil"/> static methods to Serialize an object and encrypt it to specified file.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="targetFile"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool SerializeAndEncrypted(this object obj, string targetFile, string password = "")
		{
			password = CheckPassword(password);
			return EncryptionUtil.SerializeAndEncryptFile(targetFile, obj, password);
		}

		#endregion Serialize and Encrypt methods



		/// <summary>
		/// Uses the <see cref="EncryptionUtil"/> static methods to Decrypt a file.
		/// </summary>
		/// <param name="fi"></param>
		/// <param name="decryptString"></param>
		/// <param name="password"></param>
		public static void Decrypt(this FileInfo fi, out string decryptString, string password = "")
		{
			// The new AES format is tried first. Any exception, or an empty result, falls through
			// to the legacy zip reader. This means a file that legitimately decrypts to empty text
			// is also handed to the legacy path.
			try
			{
				password = CheckPassword(password);
				decryptString = EncryptionUtil.DecryptFromFile(fi.FullName, password);
			}
			catch (Exception)
			{
				decryptString = null;
			}

			//Backwards Compatibility
			if (string.IsNullOrEmpty(decryptString))
			{
				// The legacy reader returns null when the file is not a zip it can open with this
				// password. It throws FileNotFoundException if the file is missing.
				decryptString = LegacyEncryptDecrypt.DecryptFromFile(fi.FullName, password);
			}
		}

		/// <summary>
		/// Uses the <see cref="EncryptionUtil"/> static methods to Decrypt then Deserialize a file.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="fi"></param>
		/// <param name="obj"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool DeserializeAndDecrypt<T>(this FileInfo fi, out object obj, string password = "")
		{
			// Success in the new format returns true at once. Reaching the fallback below takes an
			// exception from the new-format decrypt or deserialize.
			try
			{
				password = CheckPassword(password);

				obj = EncryptionUtil.DecryptFileAndDeserialize(fi.FullName, password, typeof(T));
				return true;
			}
			catch (Exception)
			{
				obj = null;
			}


			//Backwards Compatibility
			if (obj == null)
			{
				// The legacy path reports its own success. Its FileNotFoundException and
				// deserialization errors propagate to the caller.
				return LegacyEncryptDecrypt.DeserializeAndDecrypt<T>(fi.FullName, out obj, password);
			}
			return false;
		}

		/// <summary>
		/// Copy and encrypt a file.
		/// </summary>
		/// <param name="fi"></param>
		/// <param name="targetFile"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool CopyAndEncrypt(this FileInfo fi, string targetFile, string password = "")
		{
			password = CheckPassword(password);

			// The source is read with encoding detection and then re-encoded as UTF-8 inside
			// Encrypt.
			return EncryptionUtil.EncryptToFile(File.ReadAllText(fi.FullName), password, targetFile);
		}

		/// <summary>
		/// Copy and Decrypt a file.
		/// </summary>
		/// <param name="fi"></param>
		/// <param name="targetFile"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool CopyAndDecrypt(this FileInfo fi, string targetFile, string password = "")
		{
			//New style
			string str;
			try
			{
				password = CheckPassword(password);

				str = EncryptionUtil.DecryptFromFile(fi.FullName, password);
			}
			catch (Exception)
			{
				str = null;
			}

			// Empty text counts as failure here. In that case the legacy routine creates and
			// writes targetFile itself.
			if (!string.IsNullOrEmpty(str))
			{
				File.WriteAllText(targetFile, str);
				return true;
			}
			return LegacyEncryptDecrypt.DecryptFromFileToFile(fi.FullName, targetFile, password);
		}

		/// <summary>
		/// Returns the encrypted form of the input string, and
		/// copies it to the specified file.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="targetFile"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool Encrypt(this string str, string targetFile, string password = "")
		{
			password = CheckPassword(password);
			return EncryptionUtil.EncryptToFile(str, password, targetFile);
		}


	}
}
