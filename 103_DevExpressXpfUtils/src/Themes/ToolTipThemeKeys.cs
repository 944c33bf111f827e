/*
 * Single key for the tooltip control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ToolTipThemeKeys {
		ControlTemplate,
	}
}
