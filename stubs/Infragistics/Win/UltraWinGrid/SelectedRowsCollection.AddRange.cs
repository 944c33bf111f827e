// Stand-in for Infragistics.Win.UltraWinGrid.SelectedRowsCollection (Infragistics Windows Forms): selecting
// several rows at once.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class SelectedRowsCollection
    {
        public void AddRange(UltraGridRow[] added)
        {
            int before = rows.Count;
            foreach (UltraGridRow row in added)
                if (row != null && !rows.Contains(row)) rows.Add(row);
            if (rows.Count != before) changed();
        }
    }
}
