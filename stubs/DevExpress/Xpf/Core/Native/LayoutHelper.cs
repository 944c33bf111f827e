// Stands in for DevExpress.Xpf.Core.Native layout helpers: the top of an element's visual tree and a rectangle's
// centre.
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        public static DependencyObject GetTopLevelVisual(DependencyObject d)
        {
            DependencyObject current = d;
            while (current != null)
            {
                var parent = current is Visual ? VisualTreeHelper.GetParent(current) : null;
                if (parent == null) return current;
                current = parent;
            }
            return null;
        }
    }

    public static class RectExtensions
    {
        public static Point Center(this Rect rect)
        {
            return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
        }
    }
}
