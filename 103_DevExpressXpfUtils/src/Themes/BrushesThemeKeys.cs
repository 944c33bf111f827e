/*
 * Enumerates keys for theme brushes and palette entries covering panels, glare and gradient fills,
 * buttons, check and radio marks, list items, text editors and SVG icons, one member per resource.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum BrushesThemeKeys {
		/// <summary>
		/// Values are implicit and positional from zero, so inserting a member anywhere but the end
		/// renumbers every member after it.
		/// </summary>
		DemoPanelElementsOpacity,
		PanelCenterGradient,
		PanelBottomGradient,
		PanelTopGradient,
		PanelShow,
		PanelBorder,
		PanelBackground,
		OpacityMaskGradient,
		SelectedGreenLight,
		NormalBlueGradient,
		NormalGlareGradient,
		SelectedGlareGradient,
		GroupBoxBorderBrush,
		ControlEmboss,
		EditorButtonBorderGradient,
		ButtonNormalGradient,
		ButtonNormalGlare,
		EditorButtonPressedGradient,
		EditorButtonPressedGlare,
		CheckRadioFillNormal,
		CheckRadioStrokeNormal,
		RadioCenter,
		RadioPoint,
		RadioHottrackGradient,
		RadioHottrackGlare,
		radioButtonNormalGradient,
		radioButtonNormalGlare,
		RadiobuttonNormalCenter,
		RadioButtonHottrackCenter,
		ListBorder,
		SelectedItem,
		HottrackItem,
		SortArrowGradient,
		EditorTexteditBorderGradient,
		EditorTextediBgGradient,
		EditorButtonNormalGlare,
		EditorButtonNormalGradient,
		EditorButtonHottrackGradient,
		EditorButtonHottrackGlare,
		EditorPopupListBoxBackground,
		/// <summary>
		/// As the last two of 42 members, SvgPalette is 40 and ContrastSvgPalette is 41.
		/// </summary>
		SvgPalette,
		ContrastSvgPalette
	}
}
