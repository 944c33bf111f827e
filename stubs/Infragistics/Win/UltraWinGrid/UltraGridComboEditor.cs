// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridComboEditor (Infragistics Windows Forms): the editor of a cell
// edited through the column's UltraCombo: it opens and closes the combo's list and leaves the grid's edit mode.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridComboEditor : EditorWithCombo
    {
        private readonly UltraCombo combo;

        public UltraGridComboEditor(UltraCombo combo) : base(() => combo.Text)
        {
            this.combo = combo;
        }

        /// <summary>Keys pressed in the combo.</summary>
        public event KeyEventHandler KeyDown
        {
            add { combo.KeyDown += value; }
            remove { combo.KeyDown -= value; }
        }

        /// <summary>The combo edits a cell while the grid shows it in the cell.</summary>
        public bool IsInEditMode
        {
            get { return combo.Parent is UltraGrid && combo.Visible; }
        }

        public bool IsDroppedDown
        {
            get { return combo.DroppedDown; }
        }

        public bool DropDown()
        {
            combo.DroppedDown = true;
            return combo.DroppedDown;
        }

        public void CloseUp()
        {
            combo.DroppedDown = false;
        }

        /// <summary>Leaves the grid's edit mode, writing the picked value to the cell when applyChanges.</summary>
        public bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            UltraGrid grid = combo.Parent as UltraGrid;
            return grid == null || grid.ExitEditMode(!applyChanges);
        }
    }
}
