/*
 * Hosts a smart-tag view model as window content and closes the window when it loses activation.
 * The exception is when a window owned by a SmartTagWindow has loaded: a class handler for every
 * Window's Loaded event clears the shared static flag. The next deactivation of any SmartTagWindow
 * then resets the flag to true instead of closing, so nested windows opened from a smart tag don't
 * dismiss it.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
	using System;
	using System.Windows;
	using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
	using DevExpress.Xpf.Core;
	public class SmartTagWindow : DXWindow {
		static bool shouldCloseSmartTagOnWindowDeactivate = true;
		static SmartTagWindow() {
			EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler(WindowLoaded));
		}
		public SmartTagWindow() {
			ShowInTaskbar = false;
			// The cast throws unless Content is a SmartTagViewModelBase, and subscription is tied
			// to Loaded/Unloaded, so the window's content must be set to a view model.
			Loaded += (s, e) => ((SmartTagViewModelBase)Content).SubscribeToPropertiesChanged();
			Unloaded += (s, e) => ((SmartTagViewModelBase)Content).UnSubscribeFromPropertiesChanged();
		}
		internal static bool ShouldCloseSmartTagOnWindowDeactivate {
			get { return shouldCloseSmartTagOnWindowDeactivate; }
			set { shouldCloseSmartTagOnWindowDeactivate = value; }
		}
		protected override void OnDeactivated(EventArgs e) {
			base.OnDeactivated(e);
			if (shouldCloseSmartTagOnWindowDeactivate)
				Close();
			else
				shouldCloseSmartTagOnWindowDeactivate = true;
		}
		static void WindowLoaded(object sender, RoutedEventArgs e) {
			Window smartTagWindow = (Window)sender;
			if(smartTagWindow.Owner != null && smartTagWindow.Owner.GetType() == typeof(SmartTagWindow)) {
				shouldCloseSmartTagOnWindowDeactivate = false;
			}
		}
	}
}
