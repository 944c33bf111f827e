// Stand-in for Aspose.Cells.SheetType.
namespace Aspose.Cells
{
    public enum SheetType { Worksheet, Chart, VB, Other, Dialog }
}
