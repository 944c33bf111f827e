// Stand-in for Aspose.Cells.Pivot.PivotFieldType.
namespace Aspose.Cells.Pivot
{
    public enum PivotFieldType { Undefined, Row, Column, Page, Data }
}
