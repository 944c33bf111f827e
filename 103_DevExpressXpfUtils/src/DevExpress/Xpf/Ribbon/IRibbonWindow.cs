/*
 * Contract for a ribbon-hosting window: accessors for its control box, header and content
 * elements, calls to show or hide the icon and apply the window kind, and caption visibility
 * flags.
 */
using System.Windows;
namespace DevExpress.Xpf.Ribbon {
	public interface IRibbonWindow {
		System.Windows.FrameworkElement GetControlBoxContainer();
		System.Windows.UIElement GetWindowHeaderElement();
		System.Windows.Rect GetControlBoxRect();
		System.Windows.UIElement GetContentContainer();
		void ApplyWindowKind();
		void HideWindowIcon();
		void ShowWindowIcon();
		IRibbonControl Ribbon { get; set; }
		bool ShowIcon { get; }
		bool IsCaptionVisible { get; set; }
		bool IsRibbonCaptionVisible { get; set; }
	}
}
