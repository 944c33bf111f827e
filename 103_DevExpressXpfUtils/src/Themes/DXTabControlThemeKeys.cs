/*
 * Tab control keys: background, per-state button brushes, and styles for the container and the
 * navigation, menu, close and new buttons.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum DXTabControlThemeKeys {
		Background,
		PanelContainerStyle,
		ButtonNormalBackground,
		ButtonHoverBackground,
		ButtonPressedBackground,
		PrevButtonStyle,
		NextButtonStyle,
		MenuButtonStyle,
		CloseButtonStyle,
		MainNewButtonStyle,
		PanelNewButtonStyle
	}
}
