// Stand-in for Aspose.Cells.Drawing.OleFileType.
namespace Aspose.Cells.Drawing
{
    public enum OleFileType { Doc, Docx, Xls, Xlsx, Ppt, Pptx, Pdf, Ole10Native, File, Unknown }
}
