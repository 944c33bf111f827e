// Stand-in for Infragistics.Win.UIElementDrawParams (Infragistics Windows Forms): what a draw filter
// gets to draw an element with: the element, the graphics, the element's resolved colours and font,
// and the drawing helpers of the control.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public struct UIElementDrawParams
    {
        public UIElementDrawParams(UIElement element, Graphics graphics, Color backColor, Color backColor2,
            GradientStyle gradient, Color foreColor, Color borderColor, Font font)
        {
            Element = element;
            Graphics = graphics;
            BackColor = backColor;
            BackColor2 = backColor2;
            Gradient = gradient;
            ForeColor = foreColor;
            BorderColor = borderColor;
            Font = font;
        }

        public UIElement Element { get; private set; }
        public Graphics Graphics { get; private set; }
        public Color BackColor { get; private set; }
        public Color BackColor2 { get; private set; }
        public GradientStyle Gradient { get; private set; }
        public Color ForeColor { get; private set; }
        public Color BorderColor { get; private set; }
        public Font Font { get; private set; }

        /// <summary>Fills a rectangle with the element's back colour (its gradient when it has one).</summary>
        public void DrawBackColor(Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            // In this stub only Vertical and Horizontal gradients are drawn, and any other
            // gradient style falls to a solid fill, unlike Infragistics, which draws each
            // GradientStyle.
            if (!BackColor2.IsEmpty && (Gradient == GradientStyle.Vertical || Gradient == GradientStyle.Horizontal))
            {
                using (Brush b = new LinearGradientBrush(rect, BackColor, BackColor2,
                    Gradient == GradientStyle.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
                    Graphics.FillRectangle(b, rect);
                return;
            }
            using (Brush b = new SolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor))
                Graphics.FillRectangle(b, rect);
        }

        /// <summary>The element's border, in its border colour.</summary>
        public void DrawBorders()
        {
            DrawBorders(UIElementBorderStyle.Solid, Border3DSide.All, BorderColor, Element.Rect, Element.ClipRect);
        }

        public void DrawBorders(UIElementBorderStyle style, Border3DSide sides, Color color, Rectangle rect, Rectangle clipRect)
        {
            if (style == UIElementBorderStyle.None) return;
            Rectangle r = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            using (Pen p = new Pen(color.IsEmpty ? SystemColors.ControlDark : color))
            {
                // In this stub every style but None, Dotted and Dashed is drawn as a plain solid
                // line, unlike Infragistics, which draws inset, raised, rounded and other border
                // styles as such.
                p.DashStyle = style == UIElementBorderStyle.Dotted ? DashStyle.Dot : style == UIElementBorderStyle.Dashed ? DashStyle.Dash : DashStyle.Solid;
                Region old = Graphics.Clip;
                Graphics.SetClip(clipRect);
                if ((sides & Border3DSide.Top) != 0) Graphics.DrawLine(p, r.Left, r.Top, r.Right, r.Top);
                if ((sides & Border3DSide.Bottom) != 0) Graphics.DrawLine(p, r.Left, r.Bottom, r.Right, r.Bottom);
                if ((sides & Border3DSide.Left) != 0) Graphics.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom);
                if ((sides & Border3DSide.Right) != 0) Graphics.DrawLine(p, r.Right, r.Top, r.Right, r.Bottom);
                Graphics.Clip = old;
            }
        }

        /// <summary>Draws text in the element's font and fore colour, on several lines or cut with an ellipsis.</summary>
        public void DrawString(Rectangle rect, string text, bool multiLine, bool ellipsis)
        {
            if (string.IsNullOrEmpty(text)) return;
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.NoPrefix;
            flags |= multiLine ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
            if (ellipsis) flags |= TextFormatFlags.EndEllipsis;
            TextRenderer.DrawText(Graphics, text, Font ?? Control.DefaultFont, rect, ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor, flags);
        }

        /// <summary>A drop-down (or scroll) arrow in a rectangle.</summary>
        public void DrawArrowIndicator(ScrollButton direction, Rectangle rect, UIElementButtonState state)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            ControlPaint.DrawScrollButton(Graphics, rect, direction, state == UIElementButtonState.Disabled ? ButtonState.Inactive : ButtonState.Flat);
        }
    }
}
