// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridRow (Infragistics Windows Forms): a cell's value and text
// by column, the row's appearance, its child bands (none: the stand-in grid shows one band), and Update (the
// stand-in writes a cell's value to the data source at once, so nothing waits to be written).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridRow
    {
        private Appearance appearance;

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; Layout.Host.Changed(); }
        }

        public ChildBandsCollection ChildBands
        {
            get { return null; }
        }

        public object GetCellValue(UltraGridColumn column)
        {
            return Cells[column.Key].Value;
        }

        public string GetCellText(UltraGridColumn column)
        {
            return Cells[column.Key].Text;
        }

        public bool Update()
        {
            return !Deleted;
        }
    }
}
