using Ionic.Zip;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace Solbetia.Encryption
{
	/// <summary>
	/// Provides facilities for encrypting and decrypting files and streams
	/// </summary>
	public class LegacyEncryptDecrypt
	{
		#region Properties and Constructor

		/// <summary>
		/// Constant corresponding to ZIP entry name in zipped content
		/// </summary>
		private static readonly string IONIC_ZIP_ENTRY_NAME = "SolbetiaEntry";
		/// <summary>
		/// This is the chunk size used by CopyStream. For example, a 40,000-byte file is read as
		/// 16384 + 16384 + 7232 bytes.
		/// </summary>
		private static readonly int BUFFER_STREAM_SIZE = 16384;

		private string _password;

		/// <summary>
		/// Property denoting the password for encrypting or decrypting files and streams
		/// </summary>
		public string Password
		{
			get
			{
				return this._password;
			}
			set
			{
				// This is the same blank-password default as CheckPassword and EncryptionUtil, so
				// all entry points agree on it.
				var pwd = value;
				if (string.IsNullOrEmpty(pwd))
				{
					pwd = "SolbeTia";
				}
				this._password = pwd;
			}
		}

		/// <summary>
		/// Constructor for instantiating an encryption service object. Note that encryption service object provides
		/// facilities for encrypting and decrypting files and streams.
		/// </summary>
		/// <param name="password">Password to be used for encrypting and decrypting files and streams</param>
		public LegacyEncryptDecrypt(string password = "")
		{
			this.Password = password;
		}

		#endregion Properties and Constructor

		#region Encryption and Decryption of Byte Streams

		/// <summary>
		/// Method for encrypting byte stream to another byte stream using Ionic.Zip zip library
		/// </summary>
		/// <param name="srcStream">Source stream containing byte stream data which needs to be encrypted</param>
		/// <param name="destStream">Target stream into which encrypted stream needs to be written</param>
		/// <returns>Success or failure of the operation</returns>
		private bool Encrypt(Stream srcStream, Stream destStream)
		{
			try
			{
				// The legacy format is a WinZip-AES-256 zip holding a single entry named
				// IONIC_ZIP_ENTRY_NAME. Reading it requires that same entry name. The entry reads
				// srcStream during Save, so srcStream must stay open and positioned at its data
				// until Save returns.
				using (ZipFile zipFile = new ZipFile())
				{
					zipFile.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;
					zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
					zipFile.Password = this.Password;
					zipFile.AddEntry(IONIC_ZIP_ENTRY_NAME, srcStream);
					zipFile.Save(destStream);
				}
				return true;
			}
			catch (Exception)
			{
				// Any zip failure returns false. Bytes already written to destStream are not
				// removed.
				return false;
			}
		}

		/// <summary>
		/// Method for encrypting a plain text string to an encrypted byte stream
		/// </summary>
		/// <param name="plainText">Source string containing string data which needs to be encrypted</param>
		/// <param name="targetStream">Target stream into which encrypted stream needs to be written</param>
		/// <returns>Success or failure of the operation</returns>
		private bool Encrypt(string plainText, ref Stream targetStream)
		{
			if (targetStream == null)
			{
				throw new System.ArgumentNullException("Target stream must initialized for encryption.");
			}

			byte[] byteArray = Encoding.UTF8.GetBytes(plainText);

			using (MemoryStream memStream = new MemoryStream(byteArray))
			{
				return Encrypt(memStream, targetStream);
			}
		}

		/// <summary>
		/// Method for encrypting an XML Serialized object to an encrypted byte stream
		/// </summary>
		/// <param name="destStream">Target stream into which encrypted stream needs to be written</param>
		/// <param name="obj">Object which needs to be XML Serialized and then encrypted</param>
		/// <returns>Success or failure of the operation</returns>
		private bool EncryptXmlSerializerToStream(Stream destStream, Object obj)
		{
			try
			{
				// encrypt string instead of serializing due to encoding problems
				// when .Net emits the XML
				string serializedString = SerializeObjectToXmlString(obj);
				// serializedString holds base64 of the XML bytes, not the XML itself.
				// Decrypt(Stream) undoes this through IsBase64String.
				return Encrypt(serializedString, ref destStream);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Method for creating an XML serialized string from an object
		/// </summary>
		/// <param name="obj">Object to be converted to serialized XML</param>
		/// <returns></returns>
		private string SerializeObjectToXmlString(Object obj)
		{
			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (MemoryStream memStream = new MemoryStream())
			{
				serializer.Serialize(memStream, obj);
				// The XML is Base64-wrapped so that only ASCII goes into the zip entry.
				// Decrypt(Stream) decodes the wrapper back to UTF-8 text.
				return Convert.ToBase64String(memStream.ToArray());
			}
		}

		/// <summary>
		/// Method for decrypting an encrypted byte stream to another byte stream. Uses Ionic.Zip for decrypting.
		/// </summary>
		/// <param name="srcStream">Source stream containing encrypted data</param>
		/// <param name="destStream">Target byte stream containing decrypted data</param>
		/// <returns>Sucess or failure of the operation</returns>
		private bool Decrypt(Stream srcStream, Stream destStream)
		{
			try
			{
				using (ZipFile zip = Ionic.Zip.ZipFile.Read(srcStream))
				{
					zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;
					zip.Encryption = EncryptionAlgorithm.WinZipAes256;
					zip.Password = this.Password;
					// A zip without the expected entry name is rejected, even when the password is
					// correct.
					if (zip.ContainsEntry(IONIC_ZIP_ENTRY_NAME))
					{
						zip[IONIC_ZIP_ENTRY_NAME].Extract(destStream);
					}
					else
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception)
			{
				// A wrong password, or input that is not a zip, gives false instead of an
				// exception.
				return false;
			}
		}

		/// <summary>
		/// Method for decrypting an encrypted byte stream to a readable string
		/// </summary>
		/// <param name="sourceStream">Source encrypted byte stream</param>
		/// <returns>Decrypted string</returns>
		private string Decrypt(Stream sourceStream)
		{
			if (sourceStream == null)
			{
				throw new ArgumentNullException("Decryption source stream cannot be null.");
			}

			using (MemoryStream memStreamDecrypted = new MemoryStream())
			{
				if (Decrypt(sourceStream, memStreamDecrypted))
				{
					byte[] byteArr = memStreamDecrypted.ToArray();
					string decoded = Encoding.UTF8.GetString(byteArr);

					// Any decrypted text of base64 characters whose length is a multiple of 4 is
					// decoded one more time. Plain-text entries and Base64-wrapped XML entries
					// therefore share this single read path.
					if (this.IsBase64String(decoded))
					{
						byte[] bytes = Convert.FromBase64String(decoded);
						decoded = Encoding.UTF8.GetString(bytes);
					}
					return decoded;
				}
			}
			// Reached only when Decrypt(Stream, Stream) returned false.
			return null; //Just in case
		}

		private bool IsBase64String(string s)
		{
			s = s.Trim();
			// Whitespace is trimmed before the check. Length must be a multiple of 4, built only
			// from base64 characters with at most three trailing '='. For example, 12 letters and
			// digits pass. An empty string also passes, and FromBase64String turns it into empty
			// text.
			return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
		}

		/// <summary>
		/// Method for copying from one stream to another. Note that this method is used to read encrypted content and then decrypt it... 
		/// there is some "bug" in the basic IO library constructs which allows one to read encrypted content if one reads the content character by
		/// by character (this is fast) where else if one is to read the entire blob by way of Length and Buffer properties (this results in corruption
		/// of encrypted content) approach then this is a very time consuming operation (proportional to the size of the blob i.e. how many bytes it has)
		/// </summary>
		/// <param name="inputStream">Stream from which must be read</param>
		/// <param name="outputStream">Stream into which the resulting content must be written</param>
		private static void CopyStream(Stream inputStream, Stream outputStream)
		{
			// BinaryReader.ReadBytes returns an empty array at end of stream, never null, so the
			// break is what ends the loop. Disposing the reader also closes inputStream.
			using (BinaryReader reader = new BinaryReader(inputStream))
			{
				byte[] buffer;
				do
				{
					buffer = reader.ReadBytes(BUFFER_STREAM_SIZE);
					if (buffer.Length == 0)
					{
						break;
					}
					outputStream.Write(buffer, 0, buffer.Length);
				}
				while (buffer != null);
			}
		}

		/// <summary>
		/// Method for copying file to file after the content has been decrypted.
		/// </summary>
		/// <param name="sourcePath">Source file location (Physical Path)</param>
		/// <param name="targetPath">Target file location (Physical Path)</param>
		protected bool DecryptFromFileToFile(string sourcePath, string targetPath)
		{
			if (!File.Exists(sourcePath))
			{
				throw new FileNotFoundException("Source file must exist for decryption.");
			}

			// The whole source is read into memory before the target is opened with
			// FileMode.Create. Because of this, a target path equal to the source is not truncated
			// before it is read.
			using (MemoryStream memStreamUndecrypted = new MemoryStream())
			{
				using (FileStream fsSource = new FileStream(sourcePath, FileMode.Open))
				{
					CopyStream(fsSource, memStreamUndecrypted);
				}

				// GetDirectoryName is empty for a bare file name, and Directory.CreateDirectory
				// throws on an empty string. The directory is therefore only created when the path
				// has one.
				if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(targetPath)))
				{
					Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
				}
				using (FileStream fsTargetDecrypted = new FileStream(targetPath, FileMode.Create))
				{
					// CopyStream leaves the position at the end, so it has to be rewound before
					// decrypting.
					if (memStreamUndecrypted.CanSeek)
					{
						memStreamUndecrypted.Seek(0, SeekOrigin.Begin);
					}

					// The target file already exists at this point. If decryption fails, an empty
					// target file is left behind.
					return Decrypt(memStreamUndecrypted, fsTargetDecrypted);
				}
			}
		}

		/// <summary>
		/// Method for decrypting file content at a given location
		/// </summary>
		/// <param name="sourcePath">Source file path</param>
		/// <returns>Decrypted file contents</returns>
		protected string DecryptFromFile(string sourcePath)
		{
			if (!File.Exists(sourcePath))
			{
				throw new FileNotFoundException("Source file must exist for decryption.");
			}

			// FileShare.Read lets other readers open the same file while it is decrypted.
			using (var fs = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return Decrypt(fs);
			}
		}

		#endregion Encryption and Decryption of Byte Streams

		#region Encryption and Decryption of String Content

		/// <summary>
		/// Method for encrypting a plain text string to an encrypted file at the specified location
		/// </summary>
		/// <param name="plainText">Source plain text string which needs to be encrypted</param>
		/// <param name="targetPath">Target location (Physical Path) where the encrypted file is to be written</param>
		protected bool EncryptToFile(string plainText, string targetPath)
		{
			if (plainText == null)
			{
				// A null plainText is rejected before any directory or file is created.
				throw new NullReferenceException("EncryptDecrypt.EncryptToFile() Cannot encrypt null string.");
			}

			if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(targetPath)))
			{
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
			}
			Stream targetStream = null; //Target FileStream for encrypted content to be written
			try
			{
				targetStream = new FileStream(targetPath, FileMode.Create);
				// If Encrypt returns false, the created target file is still left in place.
				return this.Encrypt(plainText, ref targetStream);
			}
			finally
			{
				if (targetStream != null)
				{
					targetStream.Close();
					targetStream.Dispose();
				}
			}
		}

		#endregion Encryption and Decryption of String Content

		#region Encryption and Decryption of Human Unreadable Content

		/// <summary>
		/// Method for encrypting a byte stream to an encrypted file at a specified location
		/// </summary>
		/// <param name="srcStream">Source byte stream which must be encrypted</param>
		/// <param name="targetPath">Target file location (Physical Path) where the encrypted file is to be written</param>
		protected bool EncryptToFile(Stream srcStream, string targetPath)
		{
			if (srcStream == null)
			{
				throw new NullReferenceException("EncryptDecrypt.EncryptToFile() Cannot encrypt null stream.");
			}

			if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(targetPath)))
			{
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
			}
			// srcStream is read from its current position, not from its start.
			using (FileStream targetStream = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.Write))
			{
				return this.Encrypt(srcStream, targetStream);
			}
		}

		/// <summary>
		/// Method for encrypting content from file at a given location to encrypted file content at another location
		/// </summary>
		/// <param name="sourcePath">Source file path (Physical Path)</param>
		/// <param name="targetPath">Target file path (Physical Path)</param>
		protected bool EncryptFromFileToFile(string sourcePath, string targetPath)
		{
			if (!File.Exists(sourcePath))
			{
				throw new FileNotFoundException("Source file must exist for decryption.");
			}

			using (MemoryStream memStreamUnencrypted = new MemoryStream())
			{
				using (FileStream fsSource = new FileStream(sourcePath, FileMode.Open))
				{
					CopyStream(fsSource, memStreamUnencrypted);
				}

				if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(targetPath)))
				{
					Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
				}
				using (FileStream fsTargetEncrypted = new FileStream(targetPath, FileMode.Create))
				{
					if (!memStreamUnencrypted.CanSeek)
					{
						return false;
					}

					// Rewinding is needed because CopyStream left memStreamUnencrypted positioned
					// at its end.
					memStreamUnencrypted.Seek(0, SeekOrigin.Begin);
					return this.Encrypt(memStreamUnencrypted, fsTargetEncrypted);
				}
			}
		}

		/// <summary>
		/// Wrapper method for encrypting the XML Serialized content of an object and then writing it to a file
		/// </summary>
		/// <param name="targetPath"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected bool EncryptXmlSerializerToFile(string targetPath, Object obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("Serialize and encrypted object cannot be null.");
			}

			if (!string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(targetPath)))
			{
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
			}
			using (FileStream targetStream = new FileStream(targetPath, FileMode.Create))
			{
				return this.EncryptXmlSerializerToStream(targetStream, obj);
			}
		}

		/// <summary>
		/// Method for decrypting data from a file and deserializing the decrypted data to an object
		/// </summary>
		/// <typeparam name="T">Data type of the expected deserialized object</typeparam>
		/// <param name="sourcePath">Source file path containing encrypted, serialized data</param>
		/// <param name="obj">Deserialized object for the return</param>
		/// <returns>Success or failure of the operation</returns>
		protected bool DecryptXmlSerializerFromFile<T>(string sourcePath, out Object obj)
		{
			obj = null;
			// The serializer is constructed before the file check, so a type XmlSerializer cannot
			// handle fails before the path is looked at.
			XmlSerializer deserializer = new XmlSerializer(typeof(T));

			if (!File.Exists(sourcePath))
			{
				throw new FileNotFoundException("Source file must exist for decryption.");
			}

			try
			{
				using (FileStream fs = new FileStream(sourcePath, FileMode.Open))
				{
					string serializedString = this.Decrypt(fs);
					// A zip that cannot be opened, or an empty entry, gives false with obj left
					// null.
					if (string.IsNullOrEmpty(serializedString))
					{
						return false;
					}

					// Reading through a StringReader means the encoding named in the XML
					// declaration is ignored.
					using (XmlReader reader = XmlReader.Create(new StringReader(serializedString)))
					{
						obj = deserializer.Deserialize(reader);
					}
					return true;//Success!
				}
			}
			catch
			{
				// Deserialization errors propagate instead of returning false.
				throw;
			}
		}

		#endregion Encryption and Decryption of Human Unreadable Content

		#region Static Wrapper Methods around encryption/decryption operations. These are typically used from Quickwatch

		/// <summary>
		/// Static wrapper method for encrypting XML serialized object contents to an encrypted file
		/// </summary>
		/// <param name="obj">Object whose content must be XML serialized and encrypted</param>
		/// <param name="filePath">Target encrypted file path (Physical Path)</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Success or failure of the operation</returns>
		public static bool EncryptXmlSerializerToFile(Object obj, string filePath, string password = "")
		{
			// Each static wrapper builds a fresh instance, so the password applies only to that
			// one call.
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.EncryptXmlSerializerToFile(filePath, obj);
		}

		/// <summary>
		/// Static wrapper method for decrypting file contents from a file content
		/// </summary>
		/// <param name="filePath">Source file path (Physical Path)</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Decrypted file contents</returns>
		public static string DecryptFromFile(string filePath, string password = "")
		{
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.DecryptFromFile(filePath);
		}

		/// <summary>
		/// Static wrapper method to decrypt XmlSerialized encrypted file content and deserializing it into an object
		/// </summary>
		/// <typeparam name="T">Data type of the expected deserialized object</typeparam>
		/// <param name="filePath">Source file path containing encrypted, serialized data</param>
		/// <param name="obj">Deserialized object for the return</param>
		/// <param name="password">Password for decryption</param>
		/// <returns>Success or failure of the operation</returns>
		public static bool DeserializeAndDecrypt<T>(string filePath, out Object obj, string password = "")
		{
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.DecryptXmlSerializerFromFile<T>(filePath, out obj);
		}

		/// <summary>
		/// Static wrapper method for encrypting file contents at a given location to another location
		/// </summary>
		/// <param name="filePath">Source file path (Physical Path)</param>
		/// <param name="targetFile">Target file path (Physical Path)</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Success or failure of the operation</returns>
		public static bool EncryptFromFileToFile(string filePath, string targetFile, string password = "")
		{
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.EncryptFromFileToFile(filePath, targetFile);
		}

		/// <summary>
		/// Static wrapper method for decrypting file contents at a given location to another location
		/// </summary>
		/// <param name="filePath">Source file path (Physical Path)</param>
		/// <param name="targetFile">Target file path (Physical Path)</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Success or failure of the operation</returns>
		public static bool DecryptFromFileToFile(string filePath, string targetFile, string password = "")
		{
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.DecryptFromFileToFile(filePath, targetFile);
		}

		/// <summary>
		/// Static wrapper method for encrypting plain text string to an encrypted file at the specified location
		/// </summary>
		/// <param name="str">Source plain text string which needs to be encrypted</param>
		/// <param name="targetFile">Target location (Physical Path) where the encrypted file is to be written</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Success or failure or the operation</returns>
		public static bool EncryptToFile(string str, string targetFile, string password = "")
		{
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.EncryptToFile(str, targetFile);
		}

		/// <summary>
		/// Static wrapper method for encrypting byte stream to an encrypted file at a specified location
		/// </summary>
		/// <param name="sourceStream">Source byte stream which must be encrypted</param>
		/// <param name="targetFile">Target file location (Physical Path) where the encrypted file is to be written</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Success or failure of the operation</returns>
		public static bool EncryptToFile(MemoryStream sourceStream, string targetFile, string password = "")
		{
			LegacyEncryptDecrypt edc = new LegacyEncryptDecrypt(password);
			return edc.EncryptToFile(sourceStream, targetFile);
		}

		#endregion Static Wrapper Methods around encryption/decryption operations. These are typically used from Quickwatch
	}
}
