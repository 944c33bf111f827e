/*
 * Search panel keys: border, separator and button templates, per-button styles and shapes, text
 * block styles, and border, background, text and glyph brushes.
 */
using System.ComponentModel;
using System.Windows;
namespace DevExpress.Xpf.Utils.Themes {
	/// <summary>
	/// Browsable(false) hides this enum from property grids and designers that honour the
	/// attribute.
	/// </summary>
	[Browsable(false)]
	public enum SearchPanelThemeKeys {
		BorderControlTemplate,
		OptionsButtonStyle,
		ReplaceButtonStyle,
		ReplaceAllButtonStyle,
		FindPrevButtonStyle,
		FindNextButtonStyle,
		CloseButtonStyle,
		FindPrevButtonShape,
		FindNextButtonShape,
		CloseButtonShape,
		OptionsButtonShape,
		PanelTextBlockStyle,
		ButtonTextBlockStyle,
		SeparatorControlTemplate,
		ButtonControlTemplate,
		ButtonBorderBrush,
		SearchPanelBorderBrush,
		SearchPanelBackgroundBrush,
		SearchPanelTextBrush,
		SearchPanelGlyphBrush
	}
}
