// Stand-in for Aspose.Cells.Drawing.OleObject: the embedded file's kind, data and source path.
namespace Aspose.Cells.Drawing
{
    public class OleObject
    {
        public OleFileType FileType { get; set; }
        public byte[] ObjectData { get; set; }
        public string SourceFullName { get; set; }
    }
}
