/*
 * Defines an attached IconSource property holding an ImageSource that any DependencyObject can
 * carry, read and written only through the static GetIconSource and SetIconSource accessors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoldaLin.ObjectBrowserControl
{
    public class ControlIcon
    {
        public static readonly DependencyProperty IconSourceProperty = DependencyProperty.RegisterAttached("IconSource", typeof(ImageSource), typeof(ControlIcon));
        public static ImageSource GetIconSource(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(IconSourceProperty);
        }

        public static void SetIconSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(IconSourceProperty, value);
        }
    }
}
