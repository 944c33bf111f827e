// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics Windows Forms): AddNew, which adds an empty
// row to the band's data source (a DataTable, its view or data set) and makes it the active row; the grid raises
// AfterRowInsert for it. Null when the band's source takes no new rows.
using System.Data;
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        public UltraGridRow AddNew()
        {
            DataTable table = UltraGridLayout.TableOfSource(Layout.DataSource);
            if (table == null) return null;
            DataRow dataRow = table.NewRow();
            table.Rows.Add(dataRow);
            UltraGridRow row = Layout.Rows.List.FirstOrDefault(r => ReferenceEquals(r.ListObject, dataRow));
            UltraGrid grid = Layout.Grid as UltraGrid;
            if (grid != null && row != null)
            {
                grid.ActiveRow = row;
                grid.RaiseAfterRowInsert(row);
            }
            return row;
        }
    }
}
