/*
 * Keys for the default and vertical slider templates, values 0 and 1.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum SliderThemeKeys {
		SliderTemplate,
		SliderTemplateVert,
	}
}
