// Stand-in for Infragistics.Win.UltraWinGrid.UltraCombo (Infragistics Windows Forms): a combo whose
// list is the rows of a bound table. It raises BeforeDropDown before the list opens (a handler may
// bind the rows then), RowSelected when an item is picked and AfterCloseUp when the list closes. A
// grid column uses it as its editor (UltraGridColumn.EditorControl).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraCombo : UltraDropDownBase
    {
        private bool openedByGrid;

        public UltraCombo()
        {
            base.DropDownStyle = ComboBoxStyle.DropDown;
        }

        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterCloseUp;
        public event RowSelectedEventHandler RowSelected;

        public new UltraComboStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? UltraComboStyle.DropDownList : UltraComboStyle.DropDown; }
            set { base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>The value member of the picked row, or the text when nothing is picked.</summary>
        public object Value
        {
            get
            {
                UltraGridRow row = SelectedRow;
                if (row == null) return Text;
                UltraGridCell cell = string.IsNullOrEmpty(ValueMember) ? row.Cells[0] : row.Cells[ValueMember];
                return cell == null ? Text : cell.Value;
            }
        }

        /// <summary>A grid opens the list to edit a cell: BeforeDropDown runs first; false when a handler cancelled.</summary>
        internal bool OpenFromGrid()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (BeforeDropDown != null) BeforeDropDown(this, e);
            if (e.Cancel) return false;
            openedByGrid = true;
            return true;
        }

        protected override void OnDropDown(EventArgs e)
        {
            if (!openedByGrid)
            {
                CancelEventArgs before = new CancelEventArgs();
                if (BeforeDropDown != null) BeforeDropDown(this, before);
                if (before.Cancel)
                {
                    BeginInvoke((MethodInvoker)delegate { DroppedDown = false; });
                    return;
                }
            }
            openedByGrid = false;
            base.OnDropDown(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (RowSelected != null) RowSelected(this, new RowSelectedEventArgs(SelectedRow));
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            if (AfterCloseUp != null) AfterCloseUp(this, EventArgs.Empty);
            base.OnDropDownClosed(e);
        }
    }
}
