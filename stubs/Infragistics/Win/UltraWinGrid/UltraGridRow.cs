// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridRow (Infragistics Windows Forms): a row of a
// layout, showing one item of the data source (its ListObject): its cells, position, height, and
// whether it is hidden, selected or active.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridRow : SubObjectBase
    {
        private bool hidden;
        private int height;
        private CellsCollection cells;

        internal UltraGridRow(UltraGridLayout layout, object listObject)
        {
            Layout = layout;
            ListObject = listObject;
        }

        internal UltraGridLayout Layout { get; private set; }
        /// <summary>The data source's item the row shows (an UltraDataRow or a DataRow).</summary>
        public object ListObject { get; private set; }
        internal int IndexInternal { get; set; }
        /// <summary>Set once the row's item left the data source.</summary>
        internal bool Deleted { get; set; }

        public UltraGridBand Band
        {
            get { return Layout.Bands[0]; }
        }

        /// <summary>The row's position in the grid's rows (display order); -1 once deleted.</summary>
        public int Index
        {
            get { return Deleted ? -1 : IndexInternal; }
        }

        /// <summary>The position of the row's item in the data source; -1 once deleted.</summary>
        public int ListIndex
        {
            get { return Deleted ? -1 : Layout.ListIndexOf(ListObject); }
        }

        /// <summary>The row's position among the rows not hidden; -1 when hidden.</summary>
        public int VisibleIndex
        {
            get
            {
                if (hidden || Deleted) return -1;
                int n = 0;
                foreach (UltraGridRow r in Layout.RowsInternal.List)
                {
                    if (r == this) return n;
                    if (!r.Hidden) n++;
                }
                return -1;
            }
        }

        public bool Hidden
        {
            get { return hidden; }
            set
            {
                if (hidden == value) return;
                hidden = value;
                Layout.Host.Changed();
            }
        }

        public CellsCollection Cells
        {
            get { return cells ?? (cells = new CellsCollection(this)); }
        }

        internal void DeallocateCells()
        {
            cells = null;
        }

        /// <summary>The row's height: the one it was sized to, else the layout's default row height.</summary>
        public int Height
        {
            get
            {
                if (height > 0) return height;
                UltraGridOverride o = Layout.Override;
                int h = o.DefaultRowHeight > 0 ? o.DefaultRowHeight : Layout.Host.Control.Font.Height + 7;
                return Math.Max(h, o.MinRowHeight);
            }
            set
            {
                height = value;
                Layout.Host.Changed();
            }
        }

        public bool Selected
        {
            get { return Layout.Host.Selected.Rows.Contains(this); }
            set
            {
                if (value) Layout.Host.Selected.Rows.Add(this);
                else Layout.Host.Selected.Rows.Remove(this);
            }
        }

        public bool IsActiveRow
        {
            get { return Layout.Host.ActiveRow == this; }
        }

        /// <summary>Makes the row the active one; true when it is.</summary>
        public bool Activate()
        {
            Layout.Host.ActiveRow = this;
            return Layout.Host.ActiveRow == this;
        }

        /// <summary>Redraws the row; ReloadData reads its values again, and that and FireInitializeRow raise InitializeRow.</summary>
        public void Refresh(RefreshRow action, bool refreshDescendants)
        {
            if (action == RefreshRow.ReloadData)
            {
                UltraDataRow udr = ListObject as UltraDataRow;
                if (udr != null && udr.DataSource != null) udr.ResetCachedValues();
            }
            if (action != RefreshRow.RefreshDisplay) Layout.Host.InitializeRows(new[] { this }, true);
            Layout.Host.Changed();
        }

        public void Refresh()
        {
            Refresh(RefreshRow.RefreshDisplay, false);
        }

        /// <summary>Sizes the row to the tallest text of its cells (lines broken at '\n').</summary>
        public void PerformAutoSize()
        {
            Font font = Layout.Host.Control.Font;
            int lines = 1;
            foreach (UltraGridCell cell in Cells)
                if (!cell.Column.Hidden) lines = Math.Max(lines, (cell.Text ?? "").Split('\n').Length);
            UltraGridOverride o = Layout.Override;
            int h = Math.Max(lines * font.Height + 7, o.DefaultRowHeight);
            Height = Math.Max(h, o.MinRowHeight);
        }

        /// <summary>Removes the row's item from the data source; true when it was removed.</summary>
        public bool Delete(bool displayPrompt)
        {
            if (Deleted) return false;
            UltraDataRow udr = ListObject as UltraDataRow;
            DataRow dr = ListObject as DataRow;
            if (udr != null && udr.ParentCollection != null) udr.ParentCollection.RemoveAt(udr.Index);
            else if (dr != null) dr.Delete();
            else return false;
            Layout.Invalidate();
            return true;
        }

        public bool Delete()
        {
            return Delete(true);
        }
    }
}
