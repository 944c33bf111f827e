/*
 * Attached-property driver for drag and drop between elements. Setting DragSource hooks preview
 * mouse handlers that record a press and, once the pointer passes the system minimum drag
 * distance, start a drag using data and effects from the IDragSource. Setting DragTarget hooks
 * DragOver and Drop and turns AllowDrop on; the IDragTarget then chooses the effect and receives
 * the data. Two static fields hold the active source and its drag context while DoDragDrop runs.
 * Targets use them to compare contexts, and they let the source learn where it was dropped.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    public class DragDropManager
    {
        public static readonly DependencyProperty DragSourceProperty;
        public static readonly DependencyProperty DragTargetProperty;

        public static readonly DependencyProperty FeedbackTypeProperty;
        public static readonly DependencyProperty CustomFeedbackElementProperty;

        public static readonly DependencyProperty DragContextProperty;
        /// <summary>
        /// Per-element state that is set on left button down and cleared on button up or after a
        /// drag, so a drag can only start from a press made on that element.
        /// </summary>
        private static readonly DependencyProperty IsDraggingProperty;
        /// <summary>
        /// Press point relative to the source element, used as the origin for the drag distance
        /// test.
        /// </summary>
        private static readonly DependencyProperty MouseDownPositionProperty;

        /// <summary>
        /// Static, so the whole application tracks one drag at a time. It is set just before
        /// DoDragDrop and read by OnDragDropTarget to call OnDropped.
        /// </summary>
        private static IDragSource _currentDragSource;
        private static object _currentDragContext;

        static DragDropManager()
        {
            DragSourceProperty = DependencyProperty.RegisterAttached("DragSource", typeof(IDragSource), typeof(DragDropManager),
                new FrameworkPropertyMetadata(null, OnDragSourceChanged));

            DragTargetProperty = DependencyProperty.RegisterAttached("DragTarget", typeof(IDragTarget), typeof(DragDropManager),
                new FrameworkPropertyMetadata(null, OnDragTargetChanged));

            FeedbackTypeProperty = DependencyProperty.RegisterAttached("FeedbackType", typeof(FeedbackType), typeof(DragDropManager), new FrameworkPropertyMetadata(FeedbackType.Cursor));

            CustomFeedbackElementProperty = DependencyProperty.RegisterAttached("CustomFeedbackElement", typeof(UIElement), typeof(DragDropManager), new FrameworkPropertyMetadata(null));

            // Inherits down the element tree, so a context set on a container applies to every
            // source and target inside it unless they set their own.
            DragContextProperty = DependencyProperty.RegisterAttached("DragContext", typeof(object), typeof(DragDropManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

            IsDraggingProperty = DependencyProperty.RegisterAttached("IsDragging", typeof(bool), typeof(DragDropManager), new FrameworkPropertyMetadata(false));

            MouseDownPositionProperty = DependencyProperty.RegisterAttached("MouseDownPosition", typeof(Point), typeof(DragDropManager));
        }

        #region drag context

        public static void SetDragContext(DependencyObject d, object context)
        {
            d.SetValue(DragContextProperty, context);
        }

        public static object GetDragContext(DependencyObject d)
        {
            return d.GetValue(DragContextProperty);
        }

        #endregion

        #region feedback type

        public static void SetFeedbackType(UIElement element, FeedbackType feedbackType)
        {
            element.SetValue(FeedbackTypeProperty, feedbackType);
        }

        public static FeedbackType GetFeedbackType(UIElement element)
        {
            return (FeedbackType)element.GetValue(FeedbackTypeProperty);
        }

        public static void SetCustomFeedbackElement(UIElement element, UIElement feedbackElement)
        {
            element.SetValue(CustomFeedbackElementProperty, feedbackElement);
        }

        public static UIElement GetCustomFeedbackElement(UIElement element)
        {
            return (UIElement)element.GetValue(CustomFeedbackElementProperty);
        }

        #endregion

        #region drag source attached property

        public static void SetDragSource(UIElement element, IDragSource dragSource)
        {
            element.SetValue(DragSourceProperty, dragSource);
        }

        public static IDragSource GetDragSource(UIElement element)
        {
            return element.GetValue(DragSourceProperty) as IDragSource;
        }

        #endregion

        #region drag target attachted property

        public static void SetDragTarget(UIElement element, IDragTarget dragTarget)
        {
            element.SetValue(DragTargetProperty, dragTarget);
        }

        public static IDragTarget GetDragTarget(UIElement element)
        {
            return element.GetValue(DragTargetProperty) as IDragTarget;
        }

        #endregion

        #region property change callback

        private static void OnDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element != null)
            {
                // Removing the old handlers first means that swapping one source for another
                // leaves a single set of handlers, and setting null unhooks the element entirely.
                if (e.OldValue != null)
                {
                    // unregister events
                    element.PreviewMouseLeftButtonDown -= OnPreviewDragSourceMouseLeftButtonDown;
                    element.PreviewMouseLeftButtonUp -= OnPreviewDragSourceMouseLeftButtonUp;
                    element.PreviewMouseMove -= OnPreviewDragSourceMouseMove;
                }

                if (e.NewValue != null)
                {
                    // register events
                    element.PreviewMouseLeftButtonDown += OnPreviewDragSourceMouseLeftButtonDown;
                    element.PreviewMouseLeftButtonUp += OnPreviewDragSourceMouseLeftButtonUp;
                    element.PreviewMouseMove += OnPreviewDragSourceMouseMove;
                }
            }
        }

        #endregion

        #region drag source event handling

        private static void OnPreviewDragSourceMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UIElement element = sender as UIElement;
            element.SetValue(IsDraggingProperty, true);
            element.SetValue(MouseDownPositionProperty, e.GetPosition(element));
        }

        private static void OnPreviewDragSourceMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as UIElement).ClearValue(IsDraggingProperty);
            (sender as UIElement).ClearValue(MouseDownPositionProperty);
        }

        private static void OnPreviewDragSourceMouseMove(object sender, MouseEventArgs e)
        {
            UIElement element = sender as UIElement;
            bool isDragging = (bool)element.GetValue(IsDraggingProperty);

            // All three conditions are needed: the left button is still down, the press began on
            // this element, and the pointer has moved far enough. Without the IsDragging check, a
            // press begun elsewhere and dragged over this element would start a drag.
            if (e.LeftButton == MouseButtonState.Pressed && isDragging && HasMouseMovedEnough(element, e.GetPosition(element)))  
            {
                IDragSource dragSource = GetDragSource(element);
                object data = dragSource.GetData();
                DragDropEffects effects = dragSource.GetDragDropEffects();

                // A source that reports no effects cancels the drag before any static state is
                // stored. The press stays recorded, so the next move asks the source again.
                if (effects == DragDropEffects.None)
                {
                    return;
                }

                _currentDragSource = dragSource;
                _currentDragContext = GetDragContext(element);

                // When the factory returns no strategy, no drag happens, but the move is still
                // marked handled and IsDragging is cleared below.
                FeedbackStrategy feedbackStrategy = FeedbackStrategyFactory.CreateStrategy(element);
                if (feedbackStrategy != null)
                {
                    // The using block disposes the strategy once DoDragDrop returns or throws.
                    using (feedbackStrategy)
                    {
                        feedbackStrategy.Init();

                        // The data travels under the custom format name "DragSource", which both
                        // target handlers read back.
                        DataObject dataObject = new DataObject("DragSource", data);

                        // DoDragDrop blocks until the drop or cancel, so the target handlers run
                        // while the static source and context are still set.
                        DragDrop.DoDragDrop(element, dataObject, effects);
                    }
                }

                e.Handled = true;
                // Clearing the source means a later drop from outside this drag finds no source to
                // notify. Clearing IsDragging means the next drag needs a new press.
                _currentDragSource = null;
                element.ClearValue(IsDraggingProperty);
            }
        }

        private static bool HasMouseMovedEnough(DependencyObject d, Point currentMouseLocation)
        {
            Point mouseDownPosition = (Point)d.GetValue(MouseDownPositionProperty);

            // Movement along either axis alone is enough. Example: press at (10,10), move to
            // (12,17); with both minimum distances at 4, X moved only 2 but Y moved 7, so the drag
            // starts.
            return (Math.Abs(mouseDownPosition.X - currentMouseLocation.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(mouseDownPosition.Y - currentMouseLocation.Y) > SystemParameters.MinimumVerticalDragDistance);
        }

        #endregion

        #region drag target event handling

        private static void OnDragTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;

            if (element != null)
            {
                if (e.OldValue != null)
                {
                    // unregister events
                    element.DragOver -= OnDragOverTarget;
                    element.Drop -= OnDragDropTarget;

                    // A cleared target stops accepting drops; a replaced target has AllowDrop set
                    // back to true just below.
                    element.AllowDrop = false;
                }

                if (e.NewValue != null)
                {
                    // register events
                    element.DragOver += OnDragOverTarget;
                    element.Drop += OnDragDropTarget;

                    element.AllowDrop = true;
                }
            }
        }

        private static void OnDragDropTarget(object sender, DragEventArgs e)
        {
            UIElement element = sender as UIElement;
            if (element != null)
            {
                IDragTarget dragTarget = GetDragTarget(element);

                if (dragTarget != null)
                {
                    object data = e.Data.GetData("DragSource");
                    dragTarget.Drop(data);

                    // The field is only non-null during a drag started by this manager's source
                    // handler, so drops from other origins notify no source.
                    if (_currentDragSource != null)
                        _currentDragSource.OnDropped(dragTarget);

                    e.Handled = true;
                }
            }
        }

        private static void OnDragOverTarget(object sender, DragEventArgs e)
        {
            UIElement element = sender as UIElement;

            if (element != null)
            {
                IDragTarget dragTarget = GetDragTarget(element);

                if (dragTarget != null)
                {
                    object dragContext = GetDragContext(element);
                    // A target only offers its CanDrop effect when the source's context matches
                    // its own; otherwise the drag shows that no drop is possible.
                    if (DragContextEquals(_currentDragContext, dragContext))
                    {
                        object data = e.Data.GetData("DragSource");
                        e.Effects = dragTarget.CanDrop(data);
                    }
                    else
                    {
                        e.Effects = DragDropEffects.None;
                    }

                    // The event is marked handled even when the drop is refused, so the bubbling
                    // DragOver does not reach an outer target that might accept it.
                    e.Handled = true;
                }
            }
        }

        private static bool DragContextEquals(object sourceDragContext, object targetDragContext)
        {
            // Example: source "A" and target "A" match; a null source matches only a null target;
            // source "A" and a null target do not match. Equality follows the source context's own
            // Equals.
            if (sourceDragContext != null)
            {
                return sourceDragContext.Equals(targetDragContext);
            }

            return (targetDragContext == null);
        }
        #endregion
    }
}
