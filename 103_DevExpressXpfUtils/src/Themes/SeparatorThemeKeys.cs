/*
 * Single key for the separator control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum SeparatorThemeKeys {
		ControlTemplate,
	}
}
