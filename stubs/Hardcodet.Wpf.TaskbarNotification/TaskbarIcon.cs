// Stands in for Hardcodet.Wpf.TaskbarNotification.TaskbarIcon (the WPF NotifyIcon library): the tray icon element.
// The tray itself is drawn by the shell, so nothing is drawn here; a custom balloon is shown in a popup that the
// icon keeps (and closes after the timeout), the balloon-closing event can be handled to keep it open, and the
// balloon finds its icon through the attached ParentTaskbarIcon property. The icon image, tool tip text and context
// menu (FrameworkElement's) are kept as set.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

[assembly: XmlnsDefinition("http://www.hardcodet.net/taskbar", "Hardcodet.Wpf.TaskbarNotification")]

namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly RoutedEvent TrayMouseDoubleClickEvent =
            EventManager.RegisterRoutedEvent("TrayMouseDoubleClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));
        public static readonly RoutedEvent PreviewTrayToolTipOpenEvent =
            EventManager.RegisterRoutedEvent("PreviewTrayToolTipOpen", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(TaskbarIcon));
        public static readonly RoutedEvent BalloonClosingEvent =
            EventManager.RegisterRoutedEvent("BalloonClosing", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));
        public static readonly DependencyProperty IconSourceProperty =
            DependencyProperty.Register("IconSource", typeof(ImageSource), typeof(TaskbarIcon));
        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register("ToolTipText", typeof(string), typeof(TaskbarIcon));
        public static readonly DependencyProperty ParentTaskbarIconProperty =
            DependencyProperty.RegisterAttached("ParentTaskbarIcon", typeof(TaskbarIcon), typeof(TaskbarIcon), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        private Popup _balloon;
        private DispatcherTimer _balloonTimer;

        public event RoutedEventHandler TrayMouseDoubleClick
        {
            add { AddHandler(TrayMouseDoubleClickEvent, value); }
            remove { RemoveHandler(TrayMouseDoubleClickEvent, value); }
        }

        public event RoutedEventHandler PreviewTrayToolTipOpen
        {
            add { AddHandler(PreviewTrayToolTipOpenEvent, value); }
            remove { RemoveHandler(PreviewTrayToolTipOpenEvent, value); }
        }

        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        public UIElement CustomBalloon
        {
            get { return _balloon == null ? null : _balloon.Child; }
        }

        public static void AddBalloonClosingHandler(DependencyObject element, RoutedEventHandler handler)
        {
            (element as UIElement)?.AddHandler(BalloonClosingEvent, handler);
        }

        public static TaskbarIcon GetParentTaskbarIcon(DependencyObject element)
        {
            return (TaskbarIcon)element.GetValue(ParentTaskbarIconProperty);
        }

        public static void SetParentTaskbarIcon(DependencyObject element, TaskbarIcon value)
        {
            element.SetValue(ParentTaskbarIconProperty, value);
        }

        /// <summary>
        /// Shows the balloon in a popup; with a timeout it closes on its own after that many ms.
        /// </summary>
        public void ShowCustomBalloon(UIElement balloon, PopupAnimation animation, int? timeout)
        {
            CloseBalloon();
            SetParentTaskbarIcon(balloon, this);
            _balloon = new Popup { Child = balloon, PopupAnimation = animation, Placement = PlacementMode.Mouse, StaysOpen = true, AllowsTransparency = true, IsOpen = true };
            if (timeout.HasValue)
            {
                _balloonTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(timeout.Value) };
                _balloonTimer.Tick += (s, e) => CloseBalloon();
                _balloonTimer.Start();
            }
        }

        /// <summary>
        /// Raises BalloonClosing on the balloon first; a handler that marks it handled keeps it open.
        /// </summary>
        public void CloseBalloon()
        {
            if (_balloonTimer != null)
            {
                _balloonTimer.Stop();
                _balloonTimer = null;
            }
            if (_balloon == null)
            {
                return;
            }
            var args = new RoutedEventArgs(BalloonClosingEvent, this);
            _balloon.Child.RaiseEvent(args);
            if (args.Handled)
            {
                return;
            }
            _balloon.IsOpen = false;
            _balloon.Child = null;
            _balloon = null;
        }

        public void Dispose()
        {
            CloseBalloon();
        }
    }
}
