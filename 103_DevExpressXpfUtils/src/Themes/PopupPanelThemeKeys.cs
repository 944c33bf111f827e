/*
 * Single key for the popup panel control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum PopupPanelThemeKeys {
		ControlTemplate
	}
}
