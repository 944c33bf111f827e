// Stand-in for SevenZipSharp's SevenZipExtractor: extracts zip archives (with or without password)
// through DotNetZip.
using System;
using System.Linq;
using Ionic.Zip;

namespace SevenZip
{
    public partial class SevenZipExtractor : IDisposable
    {
        private readonly ZipFile _zip;

        public SevenZipExtractor(string archiveFullName) : this(archiveFullName, null) { }

        public SevenZipExtractor(string archiveFullName, string password)
        {
            _zip = ZipFile.Read(archiveFullName);
            if (!string.IsNullOrEmpty(password))
                _zip.Password = password;
        }

        /// <summary>
        /// The path is only stored, whereas SevenZipSharp loads the native 7-Zip library from it.
        /// </summary>
        public static void SetLibraryPath(string libraryPath) { SevenZipCompressor.LibraryPath = libraryPath; }

        public void ExtractFiles(string directory, params int[] indexes)
        {
            var entries = _zip.Entries.ToList();
            foreach (int index in indexes)
                entries[index].Extract(directory, ExtractExistingFileAction.OverwriteSilently);
        }

        public void Dispose() { _zip.Dispose(); }
    }
}
