/*
 * Drag-and-drop keys: drop marker, drag hint and its popup, their brushes, and the hint caption's
 * font weight and size.
 */
namespace DevExpress.Xpf.Utils.Themes {
	public enum DragDropThemeKeys {
		DropMarker,
		DragDropHint,
		DragDropHintDetail,
		Popup,
		DropMarkerBackground,
		DropMarkerBorderBrush,
		DragHintBackground,
		DragHintBorderBrush,
		DragHintCaptionForeground,
		DragHintCaptionFontWeight,
		DragHintCaptionFontSize,
		DragHintDescriptionForeground,
		DragHintTargetInfo
	}
}
