// Stand-in for Infragistics.Win.UIElement (Infragistics Windows Forms): the first element of a type lying in this
// one, and where the mouse is over the element's control. A grid's element holds, as its one lasting child, the
// area its rows scroll in (a RowColRegionIntersectionUIElement), made fresh from the grid's size when asked for.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win
{
    public partial class UIElement
    {
        public Point CurrentMousePosition
        {
            get { return Control == null ? Point.Empty : Control.PointToClient(Cursor.Position); }
        }

        public UIElement GetDescendant(Type type)
        {
            UltraGrid grid = Control as UltraGrid;
            if (Parent == null && grid != null && type == typeof(RowColRegionIntersectionUIElement))
            {
                ChildElements.RemoveAll(c => c is RowColRegionIntersectionUIElement);
                UltraGridBand band = grid.DisplayLayout.Bands[0];
                int top = band.ColHeadersVisible ? band.HeaderHeight() : 0;
                Rectangle area = grid.ClientRectangle;
                return new RowColRegionIntersectionUIElement(this, new Rectangle(area.Left, area.Top + top, area.Width, Math.Max(0, area.Height - top)));
            }
            foreach (UIElement child in ChildElements.ToList())
            {
                if (type.IsInstanceOfType(child)) return child;
                UIElement found = child.GetDescendant(type);
                if (found != null) return found;
            }
            return null;
        }
    }
}
