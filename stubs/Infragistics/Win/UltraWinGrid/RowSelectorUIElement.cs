// Stand-in for Infragistics.Win.UltraWinGrid.RowSelectorUIElement (Infragistics Windows Forms): the
// button at the left of a row that selects it.
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class RowSelectorUIElement : UIElement
    {
        public RowSelectorUIElement(UIElement parent, Rectangle rect, UltraGridRow row) : base(parent, rect, row)
        {
        }
    }
}
