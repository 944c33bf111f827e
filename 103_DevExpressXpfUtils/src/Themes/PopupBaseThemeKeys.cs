/*
 * Single key for the popup base border template, value 0.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum PopupBaseThemeKeys {
		BorderTemplate
	}
}
