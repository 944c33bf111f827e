// Stand-in for Infragistics.Win.UltraWinGrid.ColumnsCollection (Infragistics Windows Forms): the designer adds
// the columns it made to its band.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnsCollection
    {
        public void AddRange(object[] range)
        {
            foreach (UltraGridColumn column in range)
            {
                column.Band = band;
                columns.Add(column);
            }
        }
    }
}
