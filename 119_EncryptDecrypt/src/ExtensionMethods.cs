/*
 * Extension methods that let a FileInfo, any object or a MemoryStream call the static helpers of
 * EncryptDecrypt directly, passing FullName as the path where a FileInfo is given. Each call
 * builds a fresh EncryptDecrypt from the password, so an empty or null password falls back to the
 * internal one.
 */
using System.IO;

namespace EncryptDecrypt
{
    public static class ExtensionMethods
    {
        public static bool EncryptFile(this FileInfo fi, string targetFile, string password = "")
        {
            return EncryptDecrypt.EncryptFromFileToFile(fi.FullName, targetFile, password);
        }
        public static bool DecryptFile(this FileInfo fi, string targetFile, string password = "")
        {
            return EncryptDecrypt.DencryptFromFileToFile(fi.FullName, targetFile, password);
        }
        public static bool SerializeAndEncrypted(this object obj, string targetpath, string password = "")
        {
            return EncryptDecrypt.EncryptXmlSerializerToFile(obj, targetpath, password);
        }
        /// <summary>
        /// The result comes back typed as object, so the caller must cast it to T; it is null with
        /// false when deserialization fails.
        /// </summary>
        public static bool DeserializeAndDecrypted<T>(this FileInfo fi, out object obj, string password = "")
        {
            return EncryptDecrypt.DeserializeAndDecrypt<T>(fi.FullName,out obj, password);
        }
        public static string DecryptFromFileToString(this FileInfo fi, string fileName, string password = "")
        {
            return EncryptDecrypt.DecryptFromFileToString(fi.FullName, password);
        }
        /// <summary>
        /// Reading starts at the stream's current Position, so a freshly written MemoryStream must
        /// be rewound first or an empty payload is encrypted.
        /// </summary>
        public static bool EncryptFromStreamToFile(this MemoryStream sourceStream, string targetFile, string password = "")
        {
            return EncryptDecrypt.EncryptFromStreamToFile(sourceStream, targetFile, password);
        }
    }
}
