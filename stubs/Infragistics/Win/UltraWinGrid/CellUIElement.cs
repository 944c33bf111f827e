// Stand-in for Infragistics.Win.UltraWinGrid.CellUIElement (Infragistics Windows Forms): the element
// showing a cell.
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class CellUIElement : UIElement
    {
        public CellUIElement(UIElement parent, Rectangle rect, UltraGridCell cell) : base(parent, rect, cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }

        public override object GetContext(System.Type type)
        {
            if (type.IsInstanceOfType(Cell)) return Cell;
            if (type.IsInstanceOfType(Cell.Row)) return Cell.Row;
            if (type.IsInstanceOfType(Cell.Column)) return Cell.Column;
            return base.GetContext(type);
        }
    }
}
