/*
 * Themed window keys: active and inactive window, content and header brushes, header, icon and
 * title sizes and margins, ribbon padding and thickness variants, control box settings, and
 * back-button brushes, template and style.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum ThemedWindowThemeKeys {
		/// <summary>
		/// Values are positional from zero through 46 for the last member, so new members belong at
		/// the end to keep existing values stable.
		/// </summary>
		WindowActiveBackground,
		WindowActiveBorderBrush,
		WindowActiveContentBackground,
		WindowActiveContentBorderBrush,
		WindowInactiveContentBorderBrush,
		WindowInactiveContentBackground,
		WindowInactiveBorderBrush,
		WindowInactiveBackground,
		WindowInactiveHeaderOpacity,
		WindowHeaderHeight,
		WindowIconHeight,
		WindowIconWidth,
		WindowIconStyle,
		WindowIconMargin,
		WindowActiveHeaderBackground,
		WindowInactiveHeaderBackground,
		WindowRibbonActiveHeaderBackground,
		WindowRibbonInactiveHeaderBackground,
		WindowContentBorderThickness,
		WindowRibbonContentBorderThickness,
		WindowBorderThickness,
		WindowNormalPadding,
		HeaderNormalPadding,
		WindowRibbonPadding,
		HeaderRibbonPadding,
		SizeGripMargin,
		WindowTitleForeground,
		WindowTitleAlignment,
		WindowTitleControlMargin,
		WindowTitleFontSize,
		WindowTitleFontWeight,
		WindowContentForeground,
		HeaderControlBoxBackground,
		HeaderControlBoxBorderBrush,
		HeaderControlBoxBorderThickness,
		HeaderControlBoxVerticalAnigment,
		/// <summary>
		/// Back-button brushes follow a background and foreground set for normal, mouse-over and
		/// pressed states.
		/// </summary>
		BackButtonTemplate,
		BackButtonBackgroundGlyph,
		BackButtonBackgroundNormalState,
		BackButtonBackgroundMouseoverState,
		BackButtonBackgroundPressedState,
		BackButtonForegroundNormalState,
		BackButtonForegroundMouseoverState,
		BackButtonForegroundPressedState,
		BackButtonStyle,
		HeaderItemControlCommonTemplateProvider,
		HeaderItemControlCloseTemplateProvider
	}
}
