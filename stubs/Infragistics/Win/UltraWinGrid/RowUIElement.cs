// Stand-in for Infragistics.Win.UltraWinGrid.RowUIElement (Infragistics Windows Forms): the element
// showing a row (its cells lie in it).
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class RowUIElement : UIElement
    {
        public RowUIElement(UIElement parent, Rectangle rect, UltraGridRow row) : base(parent, rect, row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }
}
