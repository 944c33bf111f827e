/*
 * Button template, style and render keys, valued 0 through 4.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ButtonThemeKeys {
		ButtonControlTemplate,
		ButtonControlStyle,
		RenderInfo,
		ForegroundInfo,
		RenderTemplate
	}
}
