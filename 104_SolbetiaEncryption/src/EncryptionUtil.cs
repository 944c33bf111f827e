using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Solbetia.Encryption
{
	#region EncryptionUtil

	/// <summary>
	/// 
	///		A crytography provider that encrypts your text to AES cipher
	///		inorder to secure storage where cryptography is required.
	///   
	/// </summary>
	public static class EncryptionUtil
	{
		#region Members

		/// <summary>
		/// These bytes are both the PBKDF2 salt and, cut to the block size, the AES IV. Changing
		/// them makes everything already encrypted by this class undecryptable. They must be at
		/// least 16 bytes long, because the IV takes 16 and Rfc2898DeriveBytes rejects salts under
		/// 8.
		/// </summary>
		private static readonly byte[] _initVectorBytes = Encoding.UTF8.GetBytes("2015$One$ElterixTeam");
		/// <summary>
		/// The derived key is 32 bytes, which is 256 bits, so Aes.Create() runs as AES-256.
		/// </summary>
		private static readonly int _keysize = 32;
		/// <summary>
		/// Each thread gets its own instance, so concurrent calls never share one algorithm object.
		/// Encrypt and Decrypt rebuild it on every call, so it carries nothing from one call to the
		/// next.
		/// </summary>
		[ThreadStatic]
		private static SymmetricAlgorithm _rijndaelAlg = null;

		#endregion Members

		#region Constructor and Initialize

		/// <summary>
		/// The key is derived from the password alone, since salt and IV are fixed. The same
		/// password therefore always gives the same key and IV, and the same plaintext gives the
		/// same ciphertext.
		/// </summary>
		private static void CreateCryptogrphicObject(string p_strPassword = "")
		{
			try
			{
				// A null or empty password falls back to the same default phrase
				// ExtensionMethods.CheckPassword uses. Despite the variable's name, this string is
				// the PBKDF2 secret, and _initVectorBytes is the salt.
				string saltValue = string.IsNullOrEmpty(p_strPassword) ? "SolbeTia" : p_strPassword;

				byte[] keyBytes;
				// The two-argument constructor uses the library's default iteration count and
				// hash. Switching to an overload with other values changes every derived key.
				using (var password = new Rfc2898DeriveBytes(saltValue, _initVectorBytes))
				{
					keyBytes = password.GetBytes(_keysize);
				}

				_rijndaelAlg = Aes.Create();
				_rijndaelAlg.Key = keyBytes;
				// AES BlockSize is 128 bits, so 128 / 8 = 16 bytes are taken from the front of the
				// array.
				_rijndaelAlg.IV = _initVectorBytes.Take(_rijndaelAlg.BlockSize / 8).ToArray();
				// Padding is left at the SymmetricAlgorithm default, PKCS7. Output is the
				// plaintext length rounded up to the next multiple of 16 bytes: 5 bytes gives 16,
				// and 16 bytes gives 32.
				_rijndaelAlg.Mode = CipherMode.CBC;
			}
			catch (Exception ex)
			{
				throw (ex);
			}
		}

		#endregion Constructor and Initialize

		#region Encryption Methods

		/// <summary>
		/// Encrypts a plain Text using Rijndael encryption. (AES or Advanced Encryption Standard)
		/// </summary>
		/// <param name="p_plainText">String to Encrypt.</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <returns>Encrypted base64 string</returns>
		public static string Encrypt(string p_plainText, string p_strPassword)
		{
			// The algorithm has to be rebuilt here because the key depends on p_strPassword.
			CreateCryptogrphicObject(p_strPassword);

			byte[] cipherTextBytes;
			try
			{
				byte[] plainTextBytes = Encoding.UTF8.GetBytes(p_plainText);

				using (var memoryStream = new MemoryStream())
				{
					using (var stream = new CryptoStream(memoryStream, _rijndaelAlg.CreateEncryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Write))
					{
						stream.Write(plainTextBytes, 0, plainTextBytes.Length);
						// This writes the padded final block, which must happen before
						// memoryStream.ToArray() reads the result.
						stream.FlushFinalBlock();
					}
					cipherTextBytes = memoryStream.ToArray();
				}
			}
			catch (Exception)
			{
				// Every failure returns null instead of throwing. A null p_plainText ends up here
				// too, because Encoding.GetBytes throws on null.
				return null;
			}
			return Convert.ToBase64String(cipherTextBytes);
		}

		#endregion Encryption Methods

		#region Decryption Methods

		/// <summary>
		/// Decrypts a base64 string encrypted value using Rijndael encryption. (AES or Advanced Encryption Standard)
		/// </summary>
		/// <param name="p_cipherText">The encrypted to Decrypt.</param>
		/// <param name="p_strPassword">The crypto password phrase.</param>
		/// <returns>Decrypted plain text string</returns>
		public static string Decrypt(string p_cipherText, string p_strPassword)
		{
			// Unlike Encrypt, this method lets failures escape. Bad base64 throws FormatException,
			// and a wrong password normally fails with a CryptographicException on padding. The
			// ExtensionMethods callers catch these and fall back to the legacy zip format.
			CreateCryptogrphicObject(p_strPassword);

			string plainText;
			using (var memoryStream = new MemoryStream(Convert.FromBase64String(p_cipherText)))
			{
				using (var stream = new CryptoStream(memoryStream, _rijndaelAlg.CreateDecryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Read))
				{
					// StreamReader defaults to UTF-8, which matches the encoding Encrypt used for
					// the plaintext.
					using (StreamReader reader = new StreamReader(stream))
					{
						plainText = reader.ReadToEnd();
					}
				}
			}
			return plainText;
		}

		#endregion Decryption Methods

		#region Encrypted file Methods

		/// <summary>
		/// Encrypts from a text string, to a AES cipher save file format
		/// </summary>
		/// <param name="p_plainText">String to convert to AES Cipher</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <param name="p_strOutputFile">Output file to save encrypted string to</param>
		/// <returns></returns>
		public static bool EncryptToFile(string p_plainText, string p_strPassword, string p_strOutputFile)
		{
			// A null or empty path returns false without encrypting anything. Other I/O errors
			// from File.WriteAllText propagate.
			if (string.IsNullOrEmpty(p_strOutputFile))
			{
				return false;
			}

			File.WriteAllText(p_strOutputFile, EncryptionUtil.Encrypt(p_plainText, p_strPassword), Encoding.UTF8);
			return true;
		}

		/// <summary>
		/// Decrypts a AES cipher encrypted file and returns the decrypted text string
		/// </summary>
		/// <param name="p_strFilePath">Path to encrypted file to decrypt</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <returns></returns>
		public static string DecryptFromFile(string p_strFilePath, string p_strPassword)
		{
			string file = File.ReadAllText(p_strFilePath, Encoding.UTF8);
			return EncryptionUtil.Decrypt(file, p_strPassword);
		}

		#endregion Encrypted file Methods

		#region Serialized Encryption Methods

		/// <summary>
		/// Serializes and encrypts an object by first serializing its plain text format
		/// before encrypting its contents.
		/// </summary>
		/// <param name="p_obj">Object to serialize and encrypt</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <returns></returns>
		public static string SerializeAndEncrypt(object p_obj, string p_strPassword)
		{
			if (p_obj == null)
			{
				throw new ArgumentNullException("obj", $"Solbetia.Encryption.{nameof(EncryptionUtil)}.{nameof(SerializeAndEncrypt)}() received null object");
			}
			Type expectedType = p_obj.GetType();
			// IsSerializable is true only for types marked [Serializable]. That is stricter than
			// XmlSerializer itself, which does not require the attribute.
			if (!expectedType.IsSerializable)
			{
				throw new ArgumentException($"Solbetia.Encryption.{nameof(EncryptionUtil)}.{nameof(SerializeAndEncrypt)}() object type '{expectedType.Name}' is not serializable", "obj");
			}
			// The serializer is built for the runtime type, so deserializing needs that exact type
			// passed as p_expectedOutputType.
			var serializer = new XmlSerializer(expectedType);
			var builder = new StringBuilder();
			using (var writer = new StringWriter(builder))
			{
				serializer.Serialize(writer, p_obj);
			}

			return Encrypt(builder.ToString(), p_strPassword);
		}

		/// <summary>
		/// Serializes and encrypts an object by first serializing its plain text format
		/// before encrypting its contents. Then saves it to an output file.
		/// </summary>
		/// <param name="p_strFilePath">Output file for encrypted serialized object</param>
		/// <param name="p_obj">Object to serialize and encrypt</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <returns></returns>
		public static bool SerializeAndEncryptFile(string p_strFilePath, object p_obj, string p_strPassword)
		{
			if (p_obj == null)
			{
				throw new ArgumentNullException("obj", $"Solbetia.Encryption.{nameof(EncryptionUtil)}.{nameof(SerializeAndEncrypt)}() received null object");
			}
			Type expectedType = p_obj.GetType();
			if (!expectedType.IsSerializable)
			{
				throw new ArgumentException($"Solbetia.Encryption.{nameof(EncryptionUtil)}.{nameof(SerializeAndEncrypt)}() object type '{expectedType.Name}' is not serializable", "obj");
			}
			var serializer = new XmlSerializer(expectedType);
			var builder = new StringBuilder();
			using (var writer = new StringWriter(builder))
			{
				serializer.Serialize(writer, p_obj);
			}

			return EncryptToFile(builder.ToString(), p_strPassword, p_strFilePath);
		}

		/// <summary>
		/// Decrypts an encrypted object to a type
		/// </summary>
		/// <param name="cipherText">String of serialized and encrypted object</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <param name="p_expectedOutputType">Type of decrypted serialized object to return</param>
		/// <returns></returns>
		public static object DecryptAndDeserialize(string cipherText, string p_strPassword, Type p_expectedOutputType)
		{
			// A null or empty cipherText yields null rather than an exception.
			if (string.IsNullOrEmpty(cipherText))
			{
				return null;
			}

			if (!p_expectedOutputType.IsSerializable)
			{
				throw new ArgumentException($"Solbetia.Encryption.{nameof(EncryptionUtil)}.{nameof(DecryptAndDeserialize)}() object type '{p_expectedOutputType.Name}' is not serializable", "obj");
			}

			var deserializer = new XmlSerializer(p_expectedOutputType);
			using (var stream = new StringReader(EncryptionUtil.Decrypt(cipherText, p_strPassword)))
			{
				object dobj = deserializer.Deserialize(stream);
				return Convert.ChangeType(dobj, p_expectedOutputType);
			}
		}

		/// <summary>
		/// Decrypts an encrypted object to a type from an encrypted file
		/// </summary>
		/// <param name="p_strFilePath">String of serialized and encrypted object</param>
		/// <param name="p_strPassword">Crypto password phrase.</param>
		/// <param name="p_expectedOutputType">Type of decrypted serialized object to return</param>
		/// <returns></returns>
		public static object DecryptFileAndDeserialize(string p_strFilePath, string p_strPassword, Type p_expectedOutputType)
		{
			// There is no guard on the path here, so a missing or unreadable file throws from
			// File.ReadAllText.
			if (!p_expectedOutputType.IsSerializable)
			{
				throw new ArgumentException($"Solbetia.Encryption.{nameof(EncryptionUtil)}.{nameof(DecryptAndDeserialize)}() object type '{p_expectedOutputType.Name}' is not serializable", "obj");
			}

			var deserializer = new XmlSerializer(p_expectedOutputType);
			string sString = DecryptFromFile(p_strFilePath, p_strPassword);
			using (var stream = new StringReader(sString))
			{
				object dobj = deserializer.Deserialize(stream);
				return Convert.ChangeType(dobj, p_expectedOutputType);
			}
		}

		#endregion Serialized Encryption Methods
	}

	#endregion EncryptionUtil
}
