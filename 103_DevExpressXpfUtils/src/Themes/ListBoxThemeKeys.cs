/*
 * List box keys: control template, item container style and item container template.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ListBoxThemeKeys {
		ControlTemplate,
		ItemContainerStyle,
		ItemContainerTemplate
	}
}
