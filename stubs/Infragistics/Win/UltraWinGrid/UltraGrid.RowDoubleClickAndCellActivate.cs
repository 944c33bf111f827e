// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): DoubleClickRow, raised when a
// row (a cell or its row selector) is double-clicked; BeforeCellActivate and BeforeCellDeactivate, through which a
// handler refuses a change of the active cell (BeforeCellDeactivate is raised while the cell being left is still
// active and a refusal keeps it; a refused BeforeCellActivate goes back to the cell that was active before);
// ClickCellButton, raised when a cell of a Button column is clicked; AfterRowInsert, raised when a band adds a row;
// SelectionDrag, raised when the mouse drags selected rows; and CurrentState, what the grid is doing.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        private DoubleClickRowEventHandler doubleClickRow;
        private CancelableCellEventHandler beforeCellActivate;
        private CancelEventHandler beforeCellDeactivate;
        private CellEventHandler clickCellButton;
        private CancelEventHandler selectionDrag;
        private UltraGridCell lastAcceptedCell;
        private bool restoringCell;
        private bool cellEventsHooked;
        private bool dragStarted;

        public event RowEventHandler AfterRowInsert;

        public event DoubleClickRowEventHandler DoubleClickRow
        {
            add
            {
                if (doubleClickRow == null) MouseDoubleClick += RaiseDoubleClickRow;
                doubleClickRow += value;
            }
            remove
            {
                doubleClickRow -= value;
                if (doubleClickRow == null) MouseDoubleClick -= RaiseDoubleClickRow;
            }
        }

        public event CancelableCellEventHandler BeforeCellActivate
        {
            add { HookCellChange(); beforeCellActivate += value; }
            remove { beforeCellActivate -= value; }
        }

        public event CancelEventHandler BeforeCellDeactivate
        {
            add { HookCellChange(); beforeCellDeactivate += value; }
            remove { beforeCellDeactivate -= value; }
        }

        public event CellEventHandler ClickCellButton
        {
            add
            {
                if (clickCellButton == null) MouseClick += RaiseClickCellButton;
                clickCellButton += value;
            }
            remove
            {
                clickCellButton -= value;
                if (clickCellButton == null) MouseClick -= RaiseClickCellButton;
            }
        }

        public event CancelEventHandler SelectionDrag
        {
            add
            {
                if (selectionDrag == null) { MouseMove += RaiseSelectionDrag; MouseUp += EndSelectionDrag; }
                selectionDrag += value;
            }
            remove
            {
                selectionDrag -= value;
                if (selectionDrag == null) { MouseMove -= RaiseSelectionDrag; MouseUp -= EndSelectionDrag; }
            }
        }

        public UltraGridState CurrentState
        {
            get
            {
                // Only the Row, Cell and InEdit flags are ever set here, whereas Infragistics also
                // reports further UltraGridState flags.
                UltraGridState state = 0;
                if (ActiveRow != null) state |= UltraGridState.Row;
                if (ActiveCell != null) state |= UltraGridState.Cell;
                if (ActiveCell != null && ActiveCell.IsInEditMode) state |= UltraGridState.InEdit;
                return state;
            }
        }

        /// <summary>A band added a row to the data source.</summary>
        internal void RaiseAfterRowInsert(UltraGridRow row)
        {
            if (AfterRowInsert != null && row != null) AfterRowInsert(this, new RowEventArgs(row));
        }

        private void RaiseDoubleClickRow(object sender, MouseEventArgs e)
        {
            UIElement element = View.HitTest(e.Location);
            UltraGridRow row = element is CellUIElement || element is RowSelectorUIElement
                ? element.GetContext(typeof(UltraGridRow)) as UltraGridRow ?? ((element as CellUIElement)?.Cell.Row) : null;
            if (e.Button == MouseButtons.Left && row != null && doubleClickRow != null)
                doubleClickRow(this, new DoubleClickRowEventArgs(row));
        }

        private void RaiseClickCellButton(object sender, MouseEventArgs e)
        {
            CellUIElement element = View.HitTest(e.Location) as CellUIElement;
            if (e.Button == MouseButtons.Left && element != null && clickCellButton != null
                && (element.Cell.StyleResolved == ColumnStyle.Button || element.Cell.StyleResolved == ColumnStyle.EditButton))
                clickCellButton(this, new CellEventArgs(element.Cell));
        }

        private void RaiseSelectionDrag(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || dragStarted || selectionDrag == null || Selected.Rows.Count == 0) return;
            CellUIElement element = View.HitTest(e.Location) as CellUIElement;
            UltraGridRow row = element != null ? element.Cell.Row : View.HitTest(e.Location)?.GetContext(typeof(UltraGridRow)) as UltraGridRow;
            if (row == null || !row.Selected) return;
            dragStarted = true;
            selectionDrag(this, new CancelEventArgs());
        }

        private void EndSelectionDrag(object sender, MouseEventArgs e)
        {
            dragStarted = false;
        }

        private void HookCellChange()
        {
            if (cellEventsHooked) return;
            cellEventsHooked = true;
            lastAcceptedCell = ActiveCell;
            AfterCellActivate += CheckCellActivate;
        }

        /// <summary>Raises BeforeCellDeactivate while the cell being left is still active; false when a handler keeps it.</summary>
        private bool OnCellDeactivating()
        {
            if (restoringCell || activeCell == null || beforeCellDeactivate == null) return true;
            CancelEventArgs leaving = new CancelEventArgs();
            beforeCellDeactivate(this, leaving);
            return !leaving.Cancel;
        }

        /// <summary>
        /// Unlike Infragistics, which raises BeforeCellActivate before the change and leaves the
        /// active cell alone when a handler cancels, this stub raises it from AfterCellActivate
        /// once the new cell is already active. A refusal is undone by setting back the last
        /// accepted cell, or no cell when that cell's row was deleted, and by then
        /// AfterCellActivate has already run for the refused cell.
        /// </summary>
        private void CheckCellActivate(object sender, EventArgs e)
        {
            if (restoringCell || ActiveCell == null) return;
            bool refused = false;
            if (beforeCellActivate != null)
            {
                CancelableCellEventArgs entering = new CancelableCellEventArgs(ActiveCell);
                beforeCellActivate(this, entering);
                refused = entering.Cancel;
            }
            if (!refused)
            {
                lastAcceptedCell = ActiveCell;
                return;
            }
            restoringCell = true;
            try
            {
                ActiveCell = lastAcceptedCell != null && !lastAcceptedCell.Row.Deleted ? lastAcceptedCell : null;
            }
            finally
            {
                restoringCell = false;
            }
        }
    }
}
