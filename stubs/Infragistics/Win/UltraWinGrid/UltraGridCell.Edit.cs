// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell (Infragistics Windows Forms): the value the cell had
// before the edit in progress (the typed text is written only when edit mode ends).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridCell
    {
        public object OriginalValue
        {
            get { return Column.BoundKey == null ? unboundValue : Row.Layout.GetValue(Row, Column); }
        }
    }
}
