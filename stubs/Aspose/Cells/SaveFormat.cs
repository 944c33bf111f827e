// Stand-in for Aspose.Cells.SaveFormat.
namespace Aspose.Cells
{
    public enum SaveFormat { Auto, Xlsx, Xlsm, Xltx, Xltm, Excel97To2003, Pdf }
}
