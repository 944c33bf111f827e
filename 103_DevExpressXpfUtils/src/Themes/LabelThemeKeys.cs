/*
 * Single key for the label control template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum LabelThemeKeys {
		ControlTemplate
	}
}
