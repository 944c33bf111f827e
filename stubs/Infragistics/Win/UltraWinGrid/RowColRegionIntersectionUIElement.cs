// Stand-in for Infragistics.Win.UltraWinGrid.RowColRegionIntersectionUIElement (Infragistics Windows Forms): the
// element of the area a grid's rows scroll in (below the column headers).
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class RowColRegionIntersectionUIElement : UIElement
    {
        public RowColRegionIntersectionUIElement(UIElement parent, Rectangle rect) : base(parent, rect, null)
        {
        }
    }
}
