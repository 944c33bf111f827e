// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): MouseEnterElement and
// MouseLeaveElement as the mouse passes from one element (a cell, a header, a row selector) to another, kept as
// DisplayLayout.UIElement.LastElementEntered; PerformAction with the shift and ctrl keys' state (ToggleEditMode
// enters or leaves edit mode); UpdateData, which commits the cell being edited and the bound rows changed; DataBind.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ElementEntered(View.HitTest(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ElementEntered(null);
            base.OnMouseLeave(e);
        }

        private void ElementEntered(UIElement element)
        {
            UIElement root = layout.UIElement;
            UIElement last = root.LastElementEntered;
            if (UIElement.SameElement(last, element)) return;
            root.LastElementEntered = element;
            if (last != null && MouseLeaveElement != null) MouseLeaveElement(this, new UIElementEventArgs(last));
            if (element != null && MouseEnterElement != null) MouseEnterElement(this, new UIElementEventArgs(element));
        }

        public bool PerformAction(UltraGridAction action, bool shift, bool control)
        {
            if (action == UltraGridAction.ToggleEditMode)
                action = editCell != null ? UltraGridAction.ExitEditMode : UltraGridAction.EnterEditMode;
            return PerformAction(action);
        }

        /// <summary>Commits the cell being edited, then ends the edit of each bound row whose values changed (its cells' OriginalValue is their value again).</summary>
        public void UpdateData()
        {
            ExitEditMode(false);
            foreach (UltraGridRow row in Rows)
            {
                foreach (UltraGridCell cell in row.Cells) cell.Edited = false;
                DataRow dr = row.ListObject as DataRow;
                if (dr != null && dr.HasVersion(DataRowVersion.Proposed) && dr.HasVersion(DataRowVersion.Current)
                    && dr.Table.Columns.Cast<DataColumn>().Any(c => !Equals(dr[c, DataRowVersion.Proposed], dr[c, DataRowVersion.Current])))
                    dr.EndEdit();
            }
        }

        /// <summary>Reads the data source again: the columns and rows follow its changes.</summary>
        public void DataBind()
        {
            layout.Invalidate();
            layout.EnsureSynced();
        }
    }
}
