// Stand-in for SevenZipSharp's SevenZipCompressor: writes zip archives (optionally AES-encrypted) through
// DotNetZip; the 7z format needs the native 7-Zip library and is refused.
using System;
using System.IO;
using Ionic.Zip;

namespace SevenZip
{
    public class SevenZipCompressor
    {
        internal static string LibraryPath;

        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Normal;
        public CompressionMethod CompressionMethod { get; set; } = CompressionMethod.Default;
        public OutArchiveFormat ArchiveFormat { get; set; } = OutArchiveFormat.SevenZip;
        public bool DirectoryStructure { get; set; } = true;
        public bool EncryptHeaders { get; set; }
        public CompressionMode CompressionMode { get; set; } = CompressionMode.Create;
        public ZipEncryptionMethod ZipEncryptionMethod { get; set; } = ZipEncryptionMethod.ZipCrypto;

        public static void SetLibraryPath(string libraryPath) { LibraryPath = libraryPath; }

        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            CompressFilesEncrypted(archiveName, null, fileFullNames);
        }

        public void CompressFilesEncrypted(string archiveName, string password, params string[] fileFullNames)
        {
            if (ArchiveFormat != OutArchiveFormat.Zip)
                throw new NotSupportedException("The " + ArchiveFormat + " format needs the native 7-Zip library.");
            if (CompressionMode == CompressionMode.Create && File.Exists(archiveName))
                File.Delete(archiveName);

            using (ZipFile zip = File.Exists(archiveName) ? ZipFile.Read(archiveName) : new ZipFile(archiveName))
            {
                zip.CompressionLevel = CompressionLevel == CompressionLevel.Ultra || CompressionLevel == CompressionLevel.High
                    ? Ionic.Zlib.CompressionLevel.BestCompression
                    : CompressionLevel == CompressionLevel.None ? Ionic.Zlib.CompressionLevel.None : Ionic.Zlib.CompressionLevel.Default;
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                    // Aes192 gives WinZip AES-256 here, where SevenZipSharp writes AES-192.
                    // CompressionMethod and EncryptHeaders are never read.
                    zip.Encryption = ZipEncryptionMethod == ZipEncryptionMethod.ZipCrypto ? EncryptionAlgorithm.PkzipWeak
                        : ZipEncryptionMethod == ZipEncryptionMethod.Aes128 ? EncryptionAlgorithm.WinZipAes128
                        : EncryptionAlgorithm.WinZipAes256;
                }
                foreach (string file in fileFullNames)
                    zip.AddFile(file, DirectoryStructure ? Path.GetDirectoryName(Path.GetFullPath(file)).TrimStart('/', '\\') : string.Empty);
                zip.Save(archiveName);
            }
        }
    }
}
