// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): whether the data column
// the column shows is read-only, the layout it belongs to, and when its cells show their drop-down button (the
// stand-in grid draws no buttons, so that one is kept and not acted on).
using System.Data;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        /// <summary>True when the column is bound to a read-only column of a DataTable (or of a DataView or DataSet over one).</summary>
        public bool IsReadOnly
        {
            get
            {
                object source = Band.Layout.DataSource;
                DataSet set = source as DataSet;
                DataTable table = source as DataTable ?? (source is DataView ? ((DataView)source).Table : null)
                    ?? (set != null && set.Tables.Count > 0 ? set.Tables[0] : null);
                return BoundKey != null && table != null && table.Columns.Contains(BoundKey) && table.Columns[BoundKey].ReadOnly;
            }
        }

        public UltraGridLayout Layout
        {
            get { return Band.Layout; }
        }

        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
    }
}
