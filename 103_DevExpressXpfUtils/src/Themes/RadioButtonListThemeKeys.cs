/*
 * Radio button list keys: control template and item container style.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum RadioButtonListThemeKeys {
		ControlTemplate,
		ItemContainerStyle
	}
}
