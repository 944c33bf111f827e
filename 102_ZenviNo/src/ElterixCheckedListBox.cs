using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// Checked list box of the MultiSelectCombo popup. The popup form holds the mouse capture, so
    /// it hands the clicks it receives on to this list through PerformClick.
    /// </summary>
    public class ElterixCheckedListBox : CheckedListBox
    {
        private readonly Form _owner;

        public ElterixCheckedListBox(Form owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Takes a mouse-down given in the owner form's client coordinates as if it came to this
        /// list: raises MouseDown, then, on an item, selects it and (with CheckOnClick) toggles
        /// its check.
        /// </summary>
        public void PerformClick(MouseEventArgs e)
        {
            Point pt = PointToClient(_owner.PointToScreen(e.Location));
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta));

            // A MouseDown handler may have closed the popup.
            if (IsDisposed || !ClientRectangle.Contains(pt))
                return;

            int index = IndexFromPoint(pt);
            if (index == NoMatches)
                return;

            SelectedIndex = index;
            if (CheckOnClick)
                SetItemChecked(index, !GetItemChecked(index));
        }
    }
}
