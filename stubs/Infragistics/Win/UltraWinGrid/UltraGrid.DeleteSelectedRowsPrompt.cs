// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): DeleteSelectedRows without
// arguments, which asks the user first (as DeleteSelectedRows(true)).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        public void DeleteSelectedRows()
        {
            DeleteSelectedRows(true);
        }
    }
}
