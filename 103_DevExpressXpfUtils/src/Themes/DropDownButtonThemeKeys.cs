/*
 * Drop-down and split button keys: templates and render variants, border template, per-state
 * foreground and arrow brushes, and button opacity.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum DropDownButtonThemeKeys {
		DropDownButtonTemplate,
		SplitButtonTemplate,
		RenderDropDownButtonTemplate,
		RenderSplitButtonTemplate,
		BorderTemplate,
		Foreground,
		PressedForeground,
		CheckedForeground,
		MouseOverForeground,
		ArrowForeground,
		ArrowPressedForeground,
		ArrowMouseOverForeground,
		ButtonOpacity
	}
}
