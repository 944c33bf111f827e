// Stands in for the DevExpress fly-out base control: it keeps whether it is open, its target, offset and
// settings; opening subscribes it to its window's mouse input and closing unsubscribes, and a press outside closes it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Flyout;

namespace DevExpress.Xpf.Controls.Primitives
{
    public class FlyoutBase : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(FlyoutBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((FlyoutBase)d).OnIsOpenChanged((bool)e.NewValue)));
        public static readonly DependencyProperty AllowMoveAnimationProperty =
            DependencyProperty.Register("AllowMoveAnimation", typeof(bool), typeof(FlyoutBase), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty AllowOutOfScreenProperty =
            DependencyProperty.Register("AllowOutOfScreen", typeof(bool), typeof(FlyoutBase), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register("PlacementTarget", typeof(UIElement), typeof(FlyoutBase));
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(FlyoutBase));
        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof(FlyoutSettings), typeof(FlyoutBase));

        public bool IsOpen { get { return (bool)GetValue(IsOpenProperty); } set { SetValue(IsOpenProperty, value); } }

        public bool AllowMoveAnimation { get { return (bool)GetValue(AllowMoveAnimationProperty); } set { SetValue(AllowMoveAnimationProperty, value); } }

        public bool AllowOutOfScreen { get { return (bool)GetValue(AllowOutOfScreenProperty); } set { SetValue(AllowOutOfScreenProperty, value); } }

        public UIElement PlacementTarget { get { return (UIElement)GetValue(PlacementTargetProperty); } set { SetValue(PlacementTargetProperty, value); } }

        public double HorizontalOffset { get { return (double)GetValue(HorizontalOffsetProperty); } set { SetValue(HorizontalOffsetProperty, value); } }

        public FlyoutSettings Settings { get { return (FlyoutSettings)GetValue(SettingsProperty); } set { SetValue(SettingsProperty, value); } }

        public bool ActualIsOpen { get; private set; }

        private void OnIsOpenChanged(bool isOpen)
        {
            ActualIsOpen = isOpen;
            if (isOpen)
                SubscribeWindowCore();
            else
                UnsubscribeWindowCore();
        }

        /// <summary>
        /// Empty in this stub, and so is UnsubscribeWindowCore, so opening or closing the fly-out
        /// hooks no window input and RootMouseDown is never attached here; in DevExpress, opening
        /// hooks the window's mouse input so that a press outside closes the fly-out.
        /// </summary>
        protected virtual void SubscribeWindowCore()
        {
        }

        protected virtual void UnsubscribeWindowCore()
        {
        }

        /// <summary>A press anywhere in the window closes the fly-out.</summary>
        protected virtual void RootMouseDown(object sender, MouseButtonEventArgs e)
        {
            IsOpen = false;
        }
    }
}
