using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// A small button that draws an arrow in its direction, used to move items between two lists.
    /// (A ZenviNo control that 102_ZenviNo does not hold; kept here beside its only user.)
    /// </summary>
    public class MoveButton : Button
    {
        public enum MoveDirection { Left, Right, Up, Down }

        public MoveDirection ButtonDirection { get; set; }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int cx = Width / 2, cy = Height / 2, s = System.Math.Min(Width, Height) / 4;
            Point[] arrow;
            switch (ButtonDirection)
            {
                case MoveDirection.Left: arrow = new[] { new Point(cx - s, cy), new Point(cx + s, cy - s), new Point(cx + s, cy + s) }; break;
                case MoveDirection.Up: arrow = new[] { new Point(cx, cy - s), new Point(cx - s, cy + s), new Point(cx + s, cy + s) }; break;
                case MoveDirection.Down: arrow = new[] { new Point(cx, cy + s), new Point(cx - s, cy - s), new Point(cx + s, cy - s) }; break;
                default: arrow = new[] { new Point(cx + s, cy), new Point(cx - s, cy - s), new Point(cx - s, cy + s) }; break;
            }
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                pevent.Graphics.FillPolygon(brush, arrow);
        }
    }
}
