/*
 * Attached ScrollInfo property that binds two-way to the scroll state of a control's ScrollViewer.
 * When ScrollInfo is set, the control's scroll viewer is found (the PART_ScrollViewer template
 * part, otherwise a descendant of that type), its events are hooked once and it scrolls to the
 * given offsets. Scroll changes and the first Loaded event build a new ViewportScrollInfo and
 * write it back to the control, which the two-way default pushes to the binding source. The
 * private ParentControl property links each scroll viewer back to its control.
 */
using System.Windows;
using System.Windows.Controls;
namespace Solbetia.Foundation.WPF.Core.Composite
{
    public class Viewport
    {
        /// <summary> 
        /// ScrollInfo Dependency Property 
        /// </summary> 
        public static readonly DependencyProperty ScrollInfoProperty =
            DependencyProperty.RegisterAttached("ScrollInfo", typeof(ViewportScrollInfo), typeof(Viewport),
                new FrameworkPropertyMetadata(ViewportScrollInfo.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback(OnScrollInfoChanged)));
        /// <summary> 
        /// ParentControl Dependency Property 
        /// </summary> 
        private static readonly DependencyProperty ParentControlProperty =
            DependencyProperty.RegisterAttached("ParentControl", typeof(Control), typeof(Viewport));

        public static void SetScrollInfo(DependencyObject d, ViewportScrollInfo viewportScrollInfo)
        {
        }

        public static ViewportScrollInfo GetScrollInfo(DependencyObject d)
        {
            return ViewportScrollInfo.Empty;
        }

        /// <summary> 
        /// Handles changes to the ScrollInfo property. 
        /// </summary> 
        private static void OnScrollInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;
            if (control != null)
            {
                // Applies the template first so template parts exist before FindName is called.
                control.ApplyTemplate();
                var scrollViewer = control.Template.FindName("PART_ScrollViewer", control) as ScrollViewer;
                if (scrollViewer == null)
                {
                    // Falls back to UIHelper's search for a ScrollViewer among the visual
                    // descendants.
                    scrollViewer = UIHelper.FindVisualDescendantByType<ScrollViewer>(control);
                }

                if (scrollViewer != null)
                {
                    // tag the control, useful at the changed event, default valut is null 
                    scrollViewer.SetValue(Viewport.ParentControlProperty, control);

                    // add the scroll changed event handler and loaded event to associated scrollviewer, if not already done 
                    if (scrollViewer.Tag == null)
                    {
                        // Tag is the marker that handlers were hooked, so they are attached at
                        // most once per scroll viewer; a Tag set by other code also counts as
                        // hooked.
                        scrollViewer.Tag = true;
                        scrollViewer.ScrollChanged += OnScrollViewerScrollChanged;
                        scrollViewer.Loaded += OnScrollViewerLoaded;
                    }

                    // Writes from UpdateViewport come back through this callback and scroll to the
                    // offsets just read.
                    ViewportScrollInfo? info = e.NewValue as ViewportScrollInfo?;
                    if (info != null) 
                    {
                        scrollViewer.ScrollToHorizontalOffset(info.Value.HorizontalOffset);
                        scrollViewer.ScrollToVerticalOffset(info.Value.VerticalOffset);
                    }
                }
            }
        }

        private static void OnScrollViewerLoaded(object sender, RoutedEventArgs e)
        {
            (sender as ScrollViewer).Loaded -= OnScrollViewerLoaded;
            // Unsubscribes first so the initial state is pushed only on the first load.
            UpdateViewport(sender as ScrollViewer);
        }

        private static void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateViewport(sender as ScrollViewer);
        }

        private static void UpdateViewport(ScrollViewer scrollViewer)
        {
            if (scrollViewer != null)
            {
                // Snapshot of viewport size, full content extent and current offsets.
                ViewportScrollInfo scrollInfo = new ViewportScrollInfo(scrollViewer.ViewportWidth, scrollViewer.ViewportHeight,
                    scrollViewer.ExtentWidth, scrollViewer.ExtentHeight, scrollViewer.HorizontalOffset, scrollViewer.VerticalOffset);
                Control control = scrollViewer.GetValue(Viewport.ParentControlProperty) as Control;
                if (control != null && control != DependencyProperty.UnsetValue)
                {
                    control.SetValue(Viewport.ScrollInfoProperty, scrollInfo);
                }
            }
        }
    }

    public struct ViewportScrollInfo
    {
        /// <summary>
        /// Calling this() initializes the struct before its auto-properties are assigned, which the
        /// compiler requires.
        /// </summary>
        public ViewportScrollInfo(double width, double height, double xExtent, double yExtent, double horizontalOffset, double verticalOffset) : this()
        {
            Width = width;
            Height = height;
            HorizontalExtent = xExtent;
            VerticalExtent = yExtent;
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
        }

        public static ViewportScrollInfo Empty { get { return _emptyViewport; } }

        private static ViewportScrollInfo _emptyViewport = new ViewportScrollInfo(0, 0, 0, 0, 0, 0);

        /// <summary>
        /// True only when all six values are exactly zero, as in Empty and in
        /// default(ViewportScrollInfo).
        /// </summary>
        public bool IsEmpty 
        {
            get 
            {
                if (Width == 0 && Height == 0 && HorizontalExtent == 0 && VerticalExtent == 0 && 
                    HorizontalOffset == 0 && VerticalOffset == 0) 
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Width and Height hold the visible viewport size; the extents hold the size of the whole
        /// scrollable content.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public double HorizontalExtent { get; set; }
        public double VerticalExtent { get; set; }
        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }
    }
}
