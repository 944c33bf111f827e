// Stand-in for Aspose.Cells.SaveFormat: only the formats the callers save to.
namespace Aspose.Cells
{
    public enum SaveFormat { Pdf }
}
