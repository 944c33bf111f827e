// Stand-in for SevenZipSharp's entry access on SevenZipExtractor (FilesCount, ArchiveFileData, ExtractFile), as
// 096's JNX import reads an archive entry by entry, through DotNetZip.
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace SevenZip
{
    public struct ArchiveFileInfo
    {
        public int Index { get; set; }
        public string FileName { get; set; }
        public ulong Size { get; set; }
        public bool IsDirectory { get; set; }
    }

    public partial class SevenZipExtractor
    {
        public uint FilesCount => (uint)_zip.Entries.Count;

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData =>
            _zip.Entries.Select((e, i) => new ArchiveFileInfo { Index = i, FileName = e.FileName, Size = (ulong)e.UncompressedSize, IsDirectory = e.IsDirectory })
                .ToList().AsReadOnly();

        public void ExtractFile(int index, Stream stream)
        {
            _zip.Entries.ElementAt(index).Extract(stream);
        }
    }
}
