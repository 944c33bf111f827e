/*
 * Window chrome keys: templates and styles for the container, caption, drag widget and size grip,
 * plus brushes, colours, margins and thicknesses for border effects, headers and floating
 * containers.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum DXWindowThemeKey {
		/// <summary>
		/// Members take implicit values by position starting at zero, so any insertion or reorder
		/// shifts every later value.
		/// </summary>
		AeroWindowTemplate,
		AeroWindowContainerTemplate,
		AeroWindowContainerStyle,
		AeroWindowDragWidgetTemplate,
		AeroWindowSizeGripTemplate,
		AeroWindowCaptionTemplate,
		AeroWindowBorderSize,
		AeroWindowRibbonFloatingContainerCaptionTemplate,
		AeroWindowRibbonFloatingContainerTemplate,
		AeroWindowContainerBackground,
		AeroWindowContainerResizeFrame,
		AeroWindowResizeBorderThickness,
		ResizeBorderThickness,
		BorderEffectOffset,
		BorderEffectActiveColor,
		BorderEffectInactiveColor,
		BorderEffectLeftMargins,
		BorderEffectRightMargins,
		BorderEffectTopMargins,
		CaptionMargin,
		/// <summary>
		/// CaptionMargin sits between the top and bottom border-effect margins, making it 19 and
		/// BorderEffectBottomMargins 20; moving it would renumber both.
		/// </summary>
		BorderEffectBottomMargins,
		HeaderTemplate,
		SizeGripMargin,
		FloatingContainerBodyMargin,
		FloatingContainerCaptionTextBlockMargin,
		FloatingContainerBorderPadding,
		ActiveHeaderBackground,
		InactiveHeaderBackground,
		FloatingContainerInactiveBackground,
		InactiveHeaderOpacity,
		FloatingContainerActiveBodyBorder,
		FloatingContainerInactiveBodyBorder,
		FloatingContainerBorder,
		FloatingContainerInactiveBorder,
		FloatingContainerBackground,
		FloatingActiveBorder,
		FloatingInactiveBorder,
		FloatingBackground,
		InactiveFloatingBackground,
		HeaderItemControlCommonTemplateProvider,
		HeaderItemControlCloseTemplateProvider
	}
}
