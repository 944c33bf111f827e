// Stand-in for Infragistics.Win.UltraWinGrid.HeaderUIElement (Infragistics Windows Forms): the element
// showing a column header.
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    public class HeaderUIElement : UIElement
    {
        public HeaderUIElement(UIElement parent, Rectangle rect, ColumnHeader header) : base(parent, rect, header)
        {
            Header = header;
        }

        public ColumnHeader Header { get; private set; }

        public override object GetContext(System.Type type)
        {
            if (type.IsInstanceOfType(Header.Column)) return Header.Column;
            return base.GetContext(type);
        }
    }
}
