/*
 * Tabbed window keys: minimize, restore, maximize and close button styles, container and border
 * styles, and border and header templates.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum DXTabbedWindowThemeKeys {
		MinimizeButtonStyle,
		RestoreButtonStyle,
		MaximizeButtonStyle,
		CloseButtonStyle,
		ButtonContainerStyle,
		ControlContainerStyle,
		ContentBorderStyle,
		CaptionPresenterStyle,
		MainContainerStyle,
		BorderTemplate,
		HeaderTemplate
	}
}
