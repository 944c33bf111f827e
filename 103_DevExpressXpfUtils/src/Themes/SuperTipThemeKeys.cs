/*
 * Super tip keys: templates and styles for the border, panel, items, headers and separators, plus
 * their content and foreground.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum SuperTipThemeKeys {
		Template,
		BorderTemplate,
		PanelTemplate,
		Foreground,
		ItemTemplate,
		SeparatorTemplate,
		ItemLayoutStyle,
		HeaderLayoutStyle,
		ItemContentStyle,
		HeaderContentStyle,
		SeparatorContentStyle,
		ItemContentTemplate,
		HeaderContentTemplate,
		SeparatorContentTemplate
	}
}
