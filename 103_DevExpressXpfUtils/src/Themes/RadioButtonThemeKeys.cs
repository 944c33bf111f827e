/*
 * Single key for the radio button control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum RadioButtonThemeKeys {
		ControlTemplate
	}
}
