/*
 * Tab control keys: control and tab item templates, focus visual, and border and background
 * brushes.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum TabControlThemeKeys {
		ControlTemplate,
		TabItemControlTemplate,
		TabItemFocusVisual,
		TabControlNormalBorderBrush,
		TabItemNormalBackground,
	}
}
