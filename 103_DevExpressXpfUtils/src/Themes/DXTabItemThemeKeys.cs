/*
 * Tab item keys: per-state backgrounds plus close-button and separator styles.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum DXTabItemThemeKeys {
		NormalBackground,
		HoverBackground,
		SelectedBackground,
		FocusedBackground,
		CloseButtonStyle,
		SeparatorStyle
	}
}
