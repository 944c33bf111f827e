// Stand-in for Infragistics.Win.UltraWinScrollBar.ScrollThumbUIElement (Infragistics Windows Forms):
// the thumb of a scroll bar.
using System.Drawing;

namespace Infragistics.Win.UltraWinScrollBar
{
    public class ScrollThumbUIElement : UIElement
    {
        public ScrollThumbUIElement(UIElement parent, Rectangle rect) : base(parent, rect, null)
        {
        }
    }
}
