// Stand-in for Infragistics.Win.UltraWinGrid.RowsCollection (Infragistics Windows Forms): all the rows, hidden ones
// included, as an array (of UltraGridRow).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class RowsCollection
    {
        public object[] All
        {
            get { return rows.ToArray(); }
        }
    }
}
