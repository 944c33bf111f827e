/*
 * Supplies the visual feedback shown while dragging, chosen from the FeedbackType attached to the
 * element. The factory returns a strategy that relies on cursors alone, or one that floats a
 * DragWindow under the cursor showing either the dragged element or a custom feedback element.
 * Callers call Init when the drag starts and Dispose when it ends. The element strategy moves its
 * window on each QueryContinueDrag and removes its handlers in Dispose.
 */
using Solbetia.Foundation.WPF.Core.Win32;
using System;
using System.Windows;
using System.Windows.Media;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    using System.Windows;

    /// <summary>
    /// Uses only the system drag cursors, so it has nothing to set up or release.
    /// </summary>
    internal class CursorFeedbackStrategy : FeedbackStrategy
    {
        /// <summary>
        /// Disposes of the resources used with this instance.
        /// </summary>
        public override void Dispose()
        {
            // Do nothing.
        }
    }

    /// <summary>
    /// The drag window is created in the constructor but is shown only in Init.
    /// </summary>
    internal class ElementFeedbackStrategy : FeedbackStrategy
    {
        DragWindow _dragWindow;
        UIElement _source;

        /// <summary>
        /// Creates a new instance of the ElementFeedbackStrategy class.
        /// </summary>
        /// <param name="source">The drag source</param>
        /// <param name="visual">The visual to be displayed under the drag source.</param>
        public ElementFeedbackStrategy(UIElement source, Visual visual)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (visual == null)
                throw new ArgumentNullException("visual");

            _source = source;
            _dragWindow = new DragWindow(visual);
        }

        /// <summary>
        /// Initializes the strategy.
        /// </summary>
        public override void Init()
        {
            // QueryContinueDrag fires again and again during a drag, so it serves as the tick that
            // moves the window.
            _source.QueryContinueDrag += element_QueryContinueDrag;
            _source.GiveFeedback += element_GiveFeedback;

            // The owner is the nearest Window ancestor of the source.
            _dragWindow.Owner = UIHelper.FindVisualAncestorByType<Window>(_source);
            // The window is placed before Show, so it never appears at a default spot first.
            UpdateDragWindowLocation();
            _dragWindow.Show();
        }

        /// <summary>
        /// Disposes of the resources used with this instance.
        /// </summary>
        public override void Dispose()
        {
            // The null check makes a second Dispose skip Close. Removing handlers that are already
            // gone does nothing.
            if (_dragWindow != null)
            {
                _dragWindow.Close();
                _dragWindow = null;
            }

            _source.QueryContinueDrag -= element_QueryContinueDrag;
            _source.GiveFeedback -= element_GiveFeedback;
        }

        void element_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Turns off the standard drop-effect cursors while the drag window is shown.
            e.UseDefaultCursors = false;
        }

        void element_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            UpdateDragWindowLocation();
        }

        void UpdateDragWindowLocation()
        {
            if (_dragWindow != null)
            {
                POINT ptCursor;
                // GetCursorPos gives screen coordinates in physical pixels. If the call fails, the
                // window stays where it is.
                if (!NativeMethods.GetCursorPos(out ptCursor))
                    return;

                var location = new Point(ptCursor.X, ptCursor.Y);
                var presentationSource = PresentationSource.FromVisual(_source);
                // Converts pixels to device-independent units for Left and Top. At 144 DPI (150%),
                // a cursor at (300,150) becomes (200,100). Without a presentation source, raw
                // pixels are used.
                if (presentationSource != null && presentationSource.CompositionTarget != null)
                    location = presentationSource.CompositionTarget.TransformFromDevice.Transform(location);

                _dragWindow.Left = location.X;
                _dragWindow.Top = location.Y;
            }
        }
    }

    /// <summary>
    /// Init is virtual with an empty body, so strategies that need no setup only implement Dispose.
    /// </summary>
    internal abstract class FeedbackStrategy : IDisposable
    {
        /// <summary>
        /// Initializes the strategy
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Disposes of the resources used with this instance.
        /// </summary>
        public abstract void Dispose();
    }

    internal static class FeedbackStrategyFactory
    {
        /// <summary>
        /// Returns null for any FeedbackType not handled here, so callers must allow for null.
        /// </summary>
        public static FeedbackStrategy CreateStrategy(UIElement element)
        {
            var fb = DragDropManager.GetFeedbackType(element);
            if (fb == FeedbackType.Cursor)
            {
                return new CursorFeedbackStrategy();
            }
            else if (fb == FeedbackType.DraggedElement)
            {
                // The element is both the drag source and the picture shown.
                return new ElementFeedbackStrategy(element, element);
            }
            else if (fb == FeedbackType.Custom)
            {
                var feedbackElement = DragDropManager.GetCustomFeedbackElement(element);
                // The Custom type needs a CustomFeedbackElement. Without one, creating the
                // strategy throws.
                if (feedbackElement == null)
                    throw new ArgumentException("Custom feedback type was specified but the CustomFeedbackElement was not set.");

                return new ElementFeedbackStrategy(element, feedbackElement);
            }

            return null;
        }
    }
}
