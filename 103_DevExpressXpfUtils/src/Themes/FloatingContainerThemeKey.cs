/*
 * Floating container keys for its adorner, popup and window hosts: templates and styles for the
 * frame, caption, drag widget, size grip and header buttons, button glyphs, per-state button
 * brushes, global font size and family, and header margins.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum FloatingContainerThemeKey {
		/// <summary>
		/// Values are positional: the adorner, popup and window templates are 0, 1 and 2, and
		/// inserting a member shifts all later values.
		/// </summary>
		FloatingContainerAdornerTemplate,
		FloatingContainerPopupTemplate,
		FloatingContainerWindowTemplate,
		FloatingContainerTemplate,
		FloatingContainerStyle,
		FloatingContainerDragWidgetTemplate,
		FloatingContainerSizeGripTemplate,
		FloatingContainerCaptionTemplate,
		RibbonFloatingContainerCaptionTemplate,
		RibbonFloatingContainerTemplate,
		FloatingContainerBackground,
		FloatingContainerResizeFrame,
		GlobalFontSize,
		GlobalFontFamily,
		FloatingContainerHeaderButtonTemplate,
		FloatingContainerHeaderButtonStyle,
		FloatingContainerHeaderCloseButtonStyle,
		HeaderCloseButtonGlyphTemplate,
		HeaderMinimizeButtonGlyphTemplate,
		HeaderMaximizeButtonGlyphTemplate,
		HeaderRestoreButtonGlyphTemplate,
		DXWindowIconStyle,
		FloatingContainerMinimizeButtonGlyph,
		FloatingContainerMaximizeButtonGlyph,
		FloatingContainerRestoreButtonGlyph,
		FloatingContainerCloseButtonGlyph,
		/// <summary>
		/// Button brushes run in a fixed grid of default or close, background or foreground, and
		/// normal, mouse-over or pressed state: twelve keys ending with the pressed close-button
		/// foreground.
		/// </summary>
		FloatingContainerDefaultButtonBackgroundNormalState,
		FloatingContainerDefaultButtonBackgroundMouseOverState,
		FloatingContainerDefaultButtonBackgroundPressedState,
		FloatingContainerCloseButtonBackgroundNormalState,
		FloatingContainerCloseButtonBackgroundMouseOverState,
		FloatingContainerCloseButtonBackgroundPressedState,
		FloatingContainerDefaultButtonForegroundNormalState,
		FloatingContainerDefaultButtonForegroundMouseOverState,
		FloatingContainerDefaultButtonForegroundPressedState,
		FloatingContainerCloseButtonForegroundNormalState,
		FloatingContainerCloseButtonForegroundMouseOverState,
		FloatingContainerCloseButtonForegroundPressedState,
		FloatingContainerHeaderDockMargin,
		HeaderItemsControlMargin,
		FloatingContainerCloseButtonTemplate,
		FloatingContainerMinimizeButtonTemplate,
		FloatingContainerMaximizeButtonTemplate,
		FloatingContainerRestoreButtonTemplate
	}
}
