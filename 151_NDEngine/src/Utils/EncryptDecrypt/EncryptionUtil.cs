using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace NDEngine.Utils.EncryptDecrypt
{
    /// <summary>
    /// Encrypts strings, files and XML-serialized objects with AES-256 in CBC mode. The key comes
    /// from the password through PBKDF2 (Rfc2898DeriveBytes). Key and IV depend only on the
    /// password, so the same plaintext and password always give the same ciphertext.
    /// </summary>
    public static class EncryptionUtil
    {
        #region Encryption methods
        /// <summary>
        /// These bytes are both the PBKDF2 salt and the IV. As an AES IV they must be exactly 16
        /// bytes, or assigning IV throws.
        /// </summary>
        private static readonly byte[] _initVectorBytes = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");

        /// <summary>
        /// 32 bytes give a 256-bit key, so Aes.Create runs as AES-256.
        /// </summary>
        private static readonly int _keysize = 32; //256 bit

        // Use _rijndaelAlg for encrption or decription I/O, but create it in a lock startegy
        private static SymmetricAlgorithm _rijndaelAlg = null;

        /// <summary>
        /// Replaces the shared _rijndaelAlg on every call, so callers must hold _syncObject until
        /// they are done with it. A null or empty password falls back to the built-in default.
        /// </summary>
        private static void CreateCryptogrphicObject(string p_strPassword = "")
        {
            try
            {
                byte[] key;
                using (Rfc2898DeriveBytes password = new Rfc2898DeriveBytes((String.IsNullOrEmpty(p_strPassword) ? "DEFAULT_PASSWORD_PLACEHOLDER" : p_strPassword), _initVectorBytes))
                {
                    //create cipher key
                    key = password.GetBytes(_keysize);
                }

                //create cryptgoraphic object
                _rijndaelAlg = Aes.Create();
                _rijndaelAlg.Key = key;

                // Set the initialization vector (IV).
                _rijndaelAlg.IV = _initVectorBytes;
                _rijndaelAlg.Mode = CipherMode.CBC;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Encryption Strings

        // The following object is created (one time only) beforehand (just in order not to create an
        // object all the time) in a READ ONLY THREAD SAFE mode to use to the key synchronization
        private static object _syncObject = new object();

        /// <summary>
        /// Returns Base64 text. PKCS7 padding rounds the bytes up to whole 16-byte blocks, so 5
        /// ASCII characters become 16 bytes and 24 Base64 characters. A null p_plainText fails
        /// inside the try and yields null.
        /// </summary>
        public static string Encrypt(string p_plainText, string p_strPassword)
        {
            byte[] encrypted;
            // The lock covers both rebuilding and using the key, so concurrent calls with
            // different passwords cannot mix keys.
            lock (_syncObject)
            {
                CreateCryptogrphicObject(p_strPassword);
                try
                {
                    // First we need to turn the input string into a byte array.
                    byte[] toEncryptedArray = UTF8Encoding.UTF8.GetBytes(p_plainText);

                    // Create a MemoryStream that is going to accept the encrypted bytes 
                    using (MemoryStream msEncrypt = new MemoryStream())
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, _rijndaelAlg.CreateEncryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Write))
                    {
                        // Write the byte array into the crypto stream
                        // (It will end up in the memory stream)
                        csEncrypt.Write(toEncryptedArray, 0, toEncryptedArray.Length);
                        // This statement will pad the final block which completes the encryption
                        csEncrypt.FlushFinalBlock();
                        // Convert the data in the memory stream into
                        //the byte array that we will return in encrypted
                        encrypted = msEncrypt.ToArray();
                    }
                }
                catch (Exception)
                {
                    // Any failure returns null instead of throwing.
                    return null;
                }
            }
            // And now we just convert the byte array into a base 64 
            // string since base 64 strings are easy to manage  

            // This string contains the encrypted data
            string cipherText = Convert.ToBase64String(encrypted);
            return cipherText;
        }


        /// <summary>
        /// Unlike Encrypt, nothing is caught here. Invalid Base64 throws FormatException, and a
        /// wrong password usually surfaces as CryptographicException. StreamReader decodes as UTF-8
        /// by default, matching Encrypt.
        /// </summary>
        public static string Decrypt(string p_cipherText, string p_strPassword)
        {
            lock (_syncObject)
            {
                CreateCryptogrphicObject(p_strPassword);
                // First we need to turn the input string into a byte array. 
                byte[] toDecryptedArray = Convert.FromBase64String(p_cipherText);
                // Create the stream that will hold the decrypted data. 
                using (MemoryStream msDecrypt = new MemoryStream(toDecryptedArray))
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, _rijndaelAlg.CreateDecryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Read))
                using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                {
                    // Read the decrypted bytes from the decrypting stream 
                    string plainText = srDecrypt.ReadToEnd();
                    return plainText;
                }
            }
        }
        #endregion
        #region Encrypt data into file
        public static bool EncryptToFile(string p_plainText, string p_strPassword, string p_strOutputFile)
        {
            // Only a null or empty path is rejected; write errors propagate as exceptions.
            if (System.String.IsNullOrEmpty(p_strOutputFile)) { return false; }
            string encrypted = Encrypt(p_plainText, p_strPassword);
            System.IO.File.WriteAllText(p_strOutputFile, encrypted, Encoding.UTF8);
            return true;
        }

        public static string DecryptFromFile(string p_strFilePath, string p_strPassword)
        {
            string plainText = Decrypt(System.IO.File.ReadAllText(p_strFilePath, Encoding.UTF8), p_strPassword);
            return plainText;
        }

        #endregion

        #region Serialization and encryption
        public static string SerializeAndEncrypt(object p_obj, string p_strPassword)
        {
            if (p_obj == null) { throw new ArgumentNullException("obj", "Solbetia.Encryption.EncryptionUtil.SerializeAndEncrypt() received null object"); }
            Type tp = p_obj.GetType();
            // Types without the [Serializable] attribute are refused, even though XmlSerializer
            // itself does not require it.
            if (!tp.IsSerializable) { throw new ArgumentException("Solbetia.Encryption.EncryptionUtil.SerializeAndEncrypt() object type '" + tp.Name + "' is not serializable", "obj"); }
            XmlSerializer xsSubmit = new XmlSerializer(tp);
            StringBuilder sbTmp = new StringBuilder();
            using (StringWriter sw = new StringWriter(sbTmp))
            {
                xsSubmit.Serialize(sw, p_obj);
                return Encrypt(sbTmp.ToString(), p_strPassword);
            }
        }

        public static bool SerializeAndEncryptFile(string p_strFilePath, object p_obj, string p_strPassword)
        {
            if (p_obj == null) { throw new ArgumentNullException("obj", "Solbetia.Encryption.EncryptionUtil.SerializeAndEncrypt() received null object"); }
            Type tp = p_obj.GetType();
            if (!tp.IsSerializable) { throw new ArgumentException("Solbetia.Encryption.EncryptionUtil.SerializeAndEncrypt() object type '" + tp.Name + "' is not serializable", "obj"); }
            XmlSerializer xsSubmit = new XmlSerializer(tp);
            StringBuilder sbTmp = new StringBuilder();
            using (StringWriter sw = new StringWriter(sbTmp))
            {
                xsSubmit.Serialize(sw, p_obj);
            }
            // The writer is disposed before encryption, so the XML text is complete.
            return EncryptToFile(sbTmp.ToString(), p_strPassword, p_strFilePath);
        }

        public static object DecryptAndDeserialize(string cipherText, string p_strPassword, Type p_expectedOutputType)
        {
            // Null or empty input gives null; DecryptFileAndDeserialize has no such check.
            if (String.IsNullOrEmpty(cipherText))
                return null;

            if (!p_expectedOutputType.IsSerializable) { throw new ArgumentException("Solbetia.Encryption.EncryptionUtil.DecryptAndDeserialize() object type '" + p_expectedOutputType.Name + "' is not serializable", "obj"); }
            using (StringReader srReader = new StringReader(Decrypt(cipherText, p_strPassword)))
            {
                object objRes = new XmlSerializer(p_expectedOutputType).Deserialize(srReader);
                // Returns objRes unchanged when its type is exactly p_expectedOutputType. A
                // derived type that is not IConvertible throws InvalidCastException.
                return Convert.ChangeType(objRes, p_expectedOutputType);
            }
        }

        public static object DecryptFileAndDeserialize(string p_strFilePath, string p_strPassword, Type p_expectedOutputType)
        {
            if (!p_expectedOutputType.IsSerializable) { throw new ArgumentException("Solbetia.Encryption.EncryptionUtil.DecryptAndDeserialize() object type '" + p_expectedOutputType.Name + "' is not serializable", "obj"); }
            using (StringReader srReader = new StringReader(DecryptFromFile(p_strFilePath, p_strPassword)))
            {
                object objRes = new XmlSerializer(p_expectedOutputType).Deserialize(srReader);
                return Convert.ChangeType(objRes, p_expectedOutputType);
            }
        }
        #endregion

        #endregion
    }

    public static class ExtensionMethods
    {
        /// <summary>
        /// Maps null or empty to the same default that CreateCryptogrphicObject uses, so both paths
        /// derive the same key.
        /// </summary>
        private static string CheckPassword(string password)
        {
            if (String.IsNullOrEmpty(password)) { return "DEFAULT_PASSWORD_PLACEHOLDER"; }
            return password;
        }

        public static string EncryptString(this string inStr, string password = "")
        {
            // Null or empty input comes back unchanged, so "" round-trips as "" rather than as
            // ciphertext.
            if (string.IsNullOrEmpty(inStr)) { return inStr; }
            password = CheckPassword(password);
            return EncryptionUtil.Encrypt(inStr, password);
        }

        public static string DecryptString(this string inStr, string password = "")
        {
            if (string.IsNullOrEmpty(inStr)) { return inStr; }
            password = CheckPassword(password);
            return EncryptionUtil.Decrypt(inStr, password);
        }

        public static bool SerializeAndEncrypted(this object obj, string targetFile, string password = "")
        {
            password = CheckPassword(password);
            return EncryptionUtil.SerializeAndEncryptFile(targetFile, obj, password);
        }

        public static bool CopyAndEncrypt(this System.IO.FileInfo fi, string targetFile, string password = "")
        {
            password = CheckPassword(password);
            return EncryptionUtil.EncryptToFile(System.IO.File.ReadAllText(fi.FullName), password, targetFile);
        }

        /// <summary>
        /// Unlike EncryptionUtil.Encrypt, this writes to targetFile and returns success instead of
        /// the ciphertext.
        /// </summary>
        public static bool Encrypt(this string str, string targetFile, string password = "")
        {
            password = CheckPassword(password);
            return EncryptionUtil.EncryptToFile(str, password, targetFile);
        }
    }
}
