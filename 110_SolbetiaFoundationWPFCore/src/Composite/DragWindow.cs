/*
 * Builds a borderless, topmost, see-through window that shows a rounded, 80% opaque picture of a
 * given visual, for use as a drag image. Its size comes from the visual's measured or laid-out
 * size. Once the native handle exists, extended Win32 styles make the window ignore the mouse, so
 * drag events reach whatever lies beneath it. ElementFeedbackStrategy creates it, shows it and
 * moves it with the cursor.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

using Solbetia.Foundation.WPF.Core.Win32;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    using System.Windows;

    internal class DragWindow : Window
    {
        /// <summary>
        /// Win32 index used with GetWindowLong and SetWindowLong to read and write the extended
        /// window style.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_LAYERED = 0x80000;
        private const int WS_EX_TRANSPARENT = 0x20;

        public DragWindow(Visual dragVisual)
        {
            this.WindowStyle = System.Windows.WindowStyle.None;
            // WPF only allows AllowsTransparency when WindowStyle is None, so the two settings go
            // together.
            this.AllowsTransparency = true;
            this.AllowDrop = false;
            this.Background = Brushes.Transparent;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.Topmost = true;
            this.ShowInTaskbar = false;
            // Not activating on Show keeps focus on the window where the drag started.
            this.ShowActivated = false;

            double width = 0d;
            double height = 0d;

            var element = dragVisual as UIElement;
            if (element != null)
            {
                // A zero desired size means the element has not been measured yet, so it is
                // measured with unlimited space to get its natural size. Otherwise its laid-out
                // actual size is used. A visual that is not a UIElement leaves both values at 0.
                if (element.DesiredSize.Width == 0
                    && element.DesiredSize.Height == 0)
                {
                    var infiniteSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

                    element.Measure(infiniteSize);

                    width = element.DesiredSize.Width;
                    height = element.DesiredSize.Height;
                }
                else
                {
                    width = ((FrameworkElement)element).ActualWidth;
                    height = ((FrameworkElement)element).ActualHeight;
                }
            }

            // The VisualBrush draws the visual live, so the picture follows changes to the source
            // visual.
            var rect = new Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment =VerticalAlignment.Top,
                Width = width,
                Height = height,
                Fill = new VisualBrush(dragVisual) { Opacity = .8 },
                RadiusX = 4,
                RadiusY = 4
            };

            // With SizeToContent set to WidthAndHeight, the window takes the rectangle's size.
            this.Content = rect;
        }

        /// <summary>
        /// The native handle only exists from SourceInitialized on, so the style change cannot
        /// happen in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Make the window layered and transparent to mouse events.
            IntPtr hwnd = ((HwndSource)PresentationSource.FromVisual(this)).Handle;
            var extendedStyle = NativeMethods.GetWindowLong(hwnd, GWL_EXSTYLE);
            // OR-ing keeps the existing style bits. Layered plus transparent lets mouse hits pass
            // through, so the drop target under the cursor still gets the drag events.
            NativeMethods.SetWindowLong(new HandleRef(this, hwnd), GWL_EXSTYLE,
                extendedStyle | WS_EX_LAYERED | WS_EX_TRANSPARENT);
        }
    }
}
