// Stand-in for Infragistics.Win.TextUIElement (Infragistics Windows Forms): the text inside an element.
using System.Drawing;

namespace Infragistics.Win
{
    public class TextUIElement : UIElement
    {
        public TextUIElement(UIElement parent, Rectangle rect, string text) : base(parent, rect, null)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
