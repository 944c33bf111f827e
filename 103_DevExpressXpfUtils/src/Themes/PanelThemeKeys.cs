/*
 * Single key for the panel control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum PanelThemeKeys {
		ControlTemplate
	}
}
