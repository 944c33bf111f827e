using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace EncryptDecrypt
{
    /// <summary>
    /// Key and IV are fixed once per instance from the password, so identical input and password
    /// give identical output. Every method of one instance shares them.
    /// </summary>
    public class EncryptDecrypt
    {
        private string _password;
        private SymmetricAlgorithm _rijndaelAlg;
        /// <summary>
        /// Password must be assigned before CreateCryptogrphicObject, because that method reads it
        /// to build Key and IV.
        /// </summary>
        public EncryptDecrypt(string password = "")
        {
            Password = password;
            CreateCryptogrphicObject();
        }
        /// <summary>
        /// Устанавливает пароль. Если равен null или пустой строке ставит внутренний. 
        /// </summary>
        public string Password
        { 
            get { return _password; } 
            // Null or empty falls back to the fixed value, so an omitted password still encrypts
            // and decrypts consistently. Changing Password after construction does not rebuild Key
            // or IV.
            set 
            {
                var tmpPass = value;
                if (String.IsNullOrEmpty(tmpPass))
                    tmpPass = "CHANGEME";
                _password = tmpPass; 
            } 
        }

        /// <summary>
        /// Задает пароль и инициализирует алгоритм шифрования.
        /// В проекте используется алгоритм шифрования AES.
        /// </summary>
        private void CreateCryptogrphicObject()
        {
            try
            {
                //_rijndaelAlg es el algoritmo de encriptacion
                // Create a symmetric algorithm object.
                _rijndaelAlg = Aes.Create();
                // Set key and IV that we will use to encrypt the message. 
                _rijndaelAlg.Key = Encoding.Unicode.GetBytes(Password);
                // Both take the UTF-16 bytes of the password, two per character. AES needs a
                // 16-byte IV and a 16, 24 or 32-byte key, so only an 8-character password fits
                // both. "CHANGEME" gives 16 bytes; a 10-character password gives 20, and the
                // setter throws.
                _rijndaelAlg.IV = Encoding.Unicode.GetBytes(Password);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each static helper builds its own instance, so Key and IV come from the password passed
        /// here. The empty default selects the fallback.
        /// </summary>
        public static bool EncryptFromFileToFile(string filePath, string targetFile, string password = "")
        {
            var ed = new EncryptDecrypt(password);
            return ed.EncryptFromFileToFile(filePath, targetFile);
        }
        public static bool DencryptFromFileToFile(string filePath, string targetFile, string password = "")
        {
            var ed = new EncryptDecrypt(password);
            return ed.DecryptFileFromFile(filePath, targetFile);
        }
        public static string DecryptFromFileToString(string filePath, string password = "")
        {
            var ed = new EncryptDecrypt(password);
            return ed.DecryptFromFileToString(filePath);
        }

        /// <summary>
        /// Шифрует файл заданный способом CreateCryptogrphicObject с введеным паролем
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        public bool EncryptFromFileToFile(string sourcePath, string targetPath)
        {
            // Checked before the target is opened, so a missing source throws instead of returning
            // false and leaves an existing target untouched.
            if (!File.Exists(sourcePath))
            {
                throw new FileNotFoundException("Source file must exist for decryption.");
            }
            try
            {
                // FileMode.Create truncates an existing target. The CryptoStream is disposed
                // before fsCrypt, which writes the final padded block. Any failure returns false
                // and may leave a partial target.
                using (FileStream fsCrypt = new FileStream(targetPath, FileMode.Create))
                {
                    using (CryptoStream cs = new CryptoStream(fsCrypt,
                        _rijndaelAlg.CreateEncryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Write))
                    {
                        using (var fr = new FileStream(sourcePath, FileMode.Open))
                        {
                            int data;
                            // ReadByte returns -1 at end of file; bytes are copied one at a time.
                            while ((data = fr.ReadByte()) != -1)
                            {
                                cs.WriteByte((byte)data);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Дешифрует данные в исходных файлах и сохраняет дешифрованные данные в целевой файл
        /// </summary>
        /// <param name="inputFilePath">Путь к ифходному файлу</param>
        /// <param name="outputfilePath">Путь к целевому файлу</param>
        /// <returns></returns>
        private bool DecryptFileFromFile(string inputFilePath, string outputfilePath)
        {
            // A missing input, a wrong password or bad padding all come back as false. The output
            // file is created before decryption finishes, so it may already exist with partial
            // content.
            try
            {
                using (var fsCrypt = new FileStream(inputFilePath, FileMode.Open))
                {
                    using (CryptoStream cs = new CryptoStream(fsCrypt,
                        _rijndaelAlg.CreateDecryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Read))
                    {
                        using (var fr = new FileStream(outputfilePath, FileMode.Create))
                        {
                            int data;
                            while ((data = cs.ReadByte()) != -1)
                            {
                                fr.WriteByte((byte)data);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Дешифрует данные в исходных файлах и сохраняет дешифрованные данные в строку(string)
        /// </summary>
        /// <param name="inputFilePath">Путь к ифходному файлу</param>
        /// <returns>Строка  с расшифрованный даными</returns>
        private string DecryptFromFileToString(string inputFilePath)
        {
            try
            {
                // Any failure, including a wrong password, yields null rather than an exception.
                using (var fsCrypt = new FileStream(inputFilePath, FileMode.Open))
                {
                    using (CryptoStream cs = new CryptoStream(fsCrypt,
                        _rijndaelAlg.CreateDecryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Read))
                    {
                        // StreamReader decodes as UTF-8 unless a byte order mark names another
                        // encoding.
                        var sr = new StreamReader(cs);
                        var text = sr.ReadToEnd();
                        return text;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// XmlSerializer и шифрование заданного объекта с введеным паролем
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="filePath"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool EncryptXmlSerializerToFile(object obj, string filePath, string password = "")
        {
            var ed = new EncryptDecrypt(password);
            return ed.EncryptXmlSerializerToFile(filePath, obj);
        }

        /// <summary>
        /// Шифрования заданного объекта с использованием XmlSerializer 
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool EncryptXmlSerializerToFile(string filePath, object obj)
        {
            // Thrown before the try, so a null object surfaces as an exception, not as false.
            if (obj == null)
            {
                throw new ArgumentNullException("Serialize and encrypted object cannot be null.");
            }
            try
            {
                // GetDirectoryName is empty for a bare file name, which is then written to the
                // current directory without creating anything.
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(filePath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (var fs = File.Open(Path.Combine(filePath), FileMode.Create))
                {
                    using (var cs = new CryptoStream(fs, _rijndaelAlg.CreateEncryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Write))
                    {
                        // The runtime type is serialized, so reading it back with
                        // DeserializeAndDecrypt needs that type as T.
                        var xsz = new XmlSerializer(obj.GetType());
                        xsz.Serialize(cs, obj);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Расшифрует и Десериализует  данные из файла  с введеным паролем
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="obj"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool DeserializeAndDecrypt<T>(string filePath, out object obj, string password = "")
        {
            var ed = new EncryptDecrypt(password);
            return ed.DecryptXmlSerializerFromFile<T>(filePath, out obj);
        }

        /// <summary>
        /// Дешифрует и Десериализует  данные из файла 
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool DecryptXmlSerializerFromFile<T>(string filePath, out object obj)
        {
            // Opened outside the try, so a missing file throws instead of returning false.
            // FileShare.Read lets other readers open the file meanwhile.
            using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var cs = new CryptoStream(fs, _rijndaelAlg.CreateDecryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Read))
                {
                    // Only failures while deserializing, such as a wrong password or a type
                    // mismatch with T, map to false with obj set to null.
                    try
                    {
                        var xsz = new XmlSerializer(typeof(T));
                        obj = xsz.Deserialize(cs);
                        return true;
                    }
                    catch (Exception)
                    {
                        obj = null;
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Шифрует данные MemoryStream заданным способом CreateCryptogrphicObject с введеным паролем
        /// </summary>
        /// <param name="sourceStream"></param>
        /// <param name="targetFile"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool EncryptFromStreamToFile(MemoryStream sourceStream, string targetFile, string password)
        {
            var ed = new EncryptDecrypt(password);
            return ed.EncryptStream(sourceStream, targetFile, password);
        }
        /// <summary>
        /// Шифрует данные MemoryStream заданным способом CreateCryptogrphicObject
        /// </summary>
        /// <param name="sourceStream"></param>
        /// <param name="targetFile"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool EncryptStream(MemoryStream sourceStream, string targetFile, string password)
        {
            try
            {
                using (FileStream fsCrypt = new FileStream(targetFile, FileMode.Create))
                {
                    using (CryptoStream cs = new CryptoStream(fsCrypt,
                        _rijndaelAlg.CreateEncryptor(_rijndaelAlg.Key, _rijndaelAlg.IV), CryptoStreamMode.Write))
                    {
                        int data;
                        // Reading starts at the stream's current Position, so a freshly written
                        // MemoryStream must be rewound to 0 first, or an empty payload is
                        // encrypted. The source stream is left open.
                        while ((data = sourceStream.ReadByte()) != -1)
                        {
                            cs.WriteByte((byte)data);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
