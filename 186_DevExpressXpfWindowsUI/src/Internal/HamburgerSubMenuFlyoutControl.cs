/*
 * Hosts a sub-menu flyout and closes it on mouse up rather than mouse down when a click lands
 * elsewhere. RootMouseDown is emptied, and RootMouseUp is attached to the top-level visual. While
 * the flyout is open, RootMouseUp replays the base mouse-down logic. The handler and the root are
 * both held weakly, so the subscription does not keep this control alive. Static metadata turns
 * move animation off and allows out-of-screen placement.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.Utils;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors.Flyout.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Controls.Primitives;

namespace DevExpress.Xpf.WindowsUI.Internal {
    public class HamburgerSubMenuFlyoutControl : FlyoutAdornerControl {
        static HamburgerSubMenuFlyoutControl() {
            DependencyPropertyRegistrator<HamburgerSubMenuFlyoutControl>.New()
                .OverrideMetadata(FlyoutBase.AllowMoveAnimationProperty, false)
                .OverrideMetadata(FlyoutBase.AllowOutOfScreenProperty, true);
        }
        public HamburgerSubMenuFlyoutControl() {
            Settings = new HamburgerSubMenuFlyoutSettings();
            // The first lambda routes events to RootMouseUp. The second lambda removes the handler
            // from the UIElement that raised the event. OnEvent is the delegate that gets
            // attached.
            RootMouseUpHandler = new WeakEventHandler<HamburgerSubMenuFlyoutControl, MouseButtonEventArgs, MouseButtonEventHandler>(
                this,
                (flyout, sender, args) => flyout.RootMouseUp(sender, args),
                (h, sender) => { var element = sender as UIElement; if (element != null) element.RemoveHandler(UIElement.MouseUpEvent, h.Handler); },
                h => h.OnEvent);
        }

        private WeakEventHandler<HamburgerSubMenuFlyoutControl, MouseButtonEventArgs, MouseButtonEventHandler> RootMouseUpHandler { get; set; }
        /// <summary>
        /// Remembers the element that SubscribeWindowCore attached to, so UnsubscribeWindowCore
        /// removes the handler from that same element.
        /// </summary>
        private WeakReference subscribedRoot;
        protected override void RootMouseDown(object sender, MouseButtonEventArgs e) {
            //raised flyout should not close on mouse down event 
        }
        protected virtual void RootMouseUp(object sender, MouseButtonEventArgs e) {
            // Runs the base close-on-outside-click logic only while the flyout is actually open. A
            // mouse up after it has closed does nothing.
            if (ActualIsOpen) base.RootMouseDown(sender, e);
        }
        protected override void SubscribeWindowCore() {
            base.SubscribeWindowCore();
            subscribedRoot = new WeakReference(LayoutHelper.GetTopLevelVisual(this));
            var root = subscribedRoot.Target as FrameworkElement;
            // Passing true as handledEventsToo lets the handler still see mouse ups that other
            // elements have already marked handled.
            if (root != null) root.AddHandler(UIElement.MouseUpEvent, RootMouseUpHandler.Handler, true);
        }
        protected override void UnsubscribeWindowCore() {
            base.UnsubscribeWindowCore();
            var root = subscribedRoot.Target as FrameworkElement;
            if (root != null) root.RemoveHandler(UIElement.MouseUpEvent, RootMouseUpHandler.Handler);
        }
    }
}
