/*
 * Single key for the user control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum UserControlThemeKeys {
		ControlTemplate
	}
}
