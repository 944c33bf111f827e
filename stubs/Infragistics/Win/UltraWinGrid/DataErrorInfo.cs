// Stand-in for Infragistics.Win.UltraWinGrid.DataErrorInfo (Infragistics Windows Forms): the cell,
// row and value of a data error, and what was being done.
namespace Infragistics.Win.UltraWinGrid
{
    public class DataErrorInfo
    {
        public DataErrorInfo(DataErrorSource source, UltraGridCell cell, object invalidValue)
        {
            Source = source;
            Cell = cell;
            Row = cell == null ? null : cell.Row;
            InvalidValue = invalidValue;
        }

        public DataErrorSource Source { get; private set; }
        public UltraGridCell Cell { get; private set; }
        public UltraGridRow Row { get; private set; }
        public object InvalidValue { get; private set; }
    }
}
