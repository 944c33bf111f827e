// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): BeforeExitEditMode (may keep
// the cell in edit mode), BeforeRowActivate and BeforeRowDeactivate (may keep the active row) around a change of the
// active row, and DoubleClickCell, raised when a cell is double-clicked.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        private DoubleClickCellEventHandler doubleClickCell;

        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event RowEventHandler BeforeRowActivate;
        public event CancelEventHandler BeforeRowDeactivate;

        public event DoubleClickCellEventHandler DoubleClickCell
        {
            add
            {
                if (doubleClickCell == null) MouseDoubleClick += RaiseDoubleClickCell;
                doubleClickCell += value;
            }
            remove
            {
                doubleClickCell -= value;
                if (doubleClickCell == null) MouseDoubleClick -= RaiseDoubleClickCell;
            }
        }

        /// <summary>False when a handler keeps the cell in edit mode (never when the edit is being cancelled).</summary>
        private bool OnBeforeExitEditMode(bool cancel)
        {
            if (BeforeExitEditMode == null) return true;
            BeforeExitEditModeEventArgs e = new BeforeExitEditModeEventArgs(false, cancel);
            BeforeExitEditMode(this, e);
            return cancel || !e.Cancel;
        }

        /// <summary>False when a handler keeps the active row.</summary>
        private bool OnRowActivating(UltraGridRow row)
        {
            if (activeRow != null && BeforeRowDeactivate != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                BeforeRowDeactivate(this, e);
                if (e.Cancel) return false;
            }
            if (row != null && BeforeRowActivate != null) BeforeRowActivate(this, new RowEventArgs(row));
            return true;
        }

        private void RaiseDoubleClickCell(object sender, MouseEventArgs e)
        {
            CellUIElement element = View.HitTest(e.Location) as CellUIElement;
            if (e.Button == MouseButtons.Left && element != null && doubleClickCell != null)
                doubleClickCell(this, new DoubleClickCellEventArgs(element.Cell));
        }
    }
}
