/*
 * Black, white and message-box foreground colour keys, values 0 through 2.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ThemeColorsThemeKey {
		BlackForegroundColor,
		WhiteForegroundColor,
		DXMessageBoxForegroundColor
	}
}
