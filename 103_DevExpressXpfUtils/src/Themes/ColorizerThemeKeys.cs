/*
 * Two colour-group template keys, for control and panel, values 0 and 1.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ColorizerThemeKeys {
		ColorGroupControlTemplate,
		ColorGroupPanelTemplate
	}
}
