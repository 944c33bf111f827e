// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport.FileLimitBehaviour (Infragistics Windows Forms): what an
// export does with more rows or columns than a worksheet holds.
namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public enum FileLimitBehaviour
    {
        ThrowException,
        TruncateData
    }
}
