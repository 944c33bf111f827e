// Stand-in for Aspose.Cells.CellValueType.
namespace Aspose.Cells
{
    public enum CellValueType { IsBool, IsDateTime, IsError, IsNull, IsNumeric, IsString, IsUnknown }
}
