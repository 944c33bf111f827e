/*
 * Single key for the group box control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum GroupBoxThemeKeys {
		ControlTemplate
	}
}
