// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBase (Infragistics Windows Forms): the grid
// control's base: a Windows Forms control showing the rows of a data source through its layout.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public abstract class UltraGridBase : Control
    {
        public abstract UltraGridLayout DisplayLayout { get; }

        /// <summary>An UltraDataSource, a DataTable or a DataView; setting it rebuilds the layout's band and rows.</summary>
        public abstract object DataSource { get; set; }

        public RowsCollection Rows
        {
            get { return DisplayLayout.Rows; }
        }
    }
}
