/*
 * Header button styles, with a separate style for the close button.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ThemedWindowHeaderItemsThemeKeys {
		HeaderButtonStyle,
		HeaderCloseButtonStyle
	}
}
