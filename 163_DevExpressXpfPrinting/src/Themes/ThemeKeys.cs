/*
 * Declares two enums of key names. The first covers document viewer templates, styles and editor
 * settings. The second covers PDF dialog editors, spacing and watermark layout values. Neither
 * enum assigns explicit values, so each member takes its zero-based declaration position.
 */
namespace DevExpress.Xpf.Printing.Themes {
	/// <summary>
	/// Template is 0 and PrintStatusDialogTemplate is 36, so inserting or moving a member shifts
	/// the integer value of every member after it.
	/// </summary>
	public enum NewDocumentViewerThemeKeys {
		Template,
		DocumentPresenterTemplate,
		PageControlItemTemplate,
		PageSelectorTemplate,
		ScrollViewerTemplate,
		PaginationTemplate,
		EmptyDocumentTemplate,
		PageBorderTemplate,
		BarsTemplate,
		RibbonTemplate,
		RibbonStyle,
		PresenterTemplate, 
		ParametersPanelLayoutTemplate,
		DocumentMapLayoutTemplate,
		SelectionCanvasTemplate,
		SelectionCanvasContentTemplate,
		HighlightSelectionColor,
		BarCheckItemStyle,
		PreviewEditItemStyle,
		BarZoomModeItemStyle,
		PageNumberItemStyle,
		ProgressItemStyle,
		ProgressEditSettings,
		MarqueeProgressEditSettings,
		ExportItemStyle,
		ExportPopupMenuItemTemplate,
		SendPopupMenuItemTemplate,
		ExportOptionsDialogStyle,
		ExportOptionsDialogTemplate,
		SendOptionsDialogTemplate,
		DataPagerTemplate,
		PrintDialogTemplate,
		ScaleDialogTemplate,
		DocumentMapTemplate,
		ThumbnailsTemplate,
		ThumbnailsPresenterTemplate,
		PrintStatusDialogTemplate,
	}
	/// <summary>
	/// ComboBoxEditPDFDialog is 0 and WatermarkPreviewWidth is 9, counted by position.
	/// </summary>
	public enum PrintingThemeKeys {
		 ComboBoxEditPDFDialog,
		 PasswordBoxEditPDFDialog,
		 clientAreaMargin, 
		 controlHorizontalSpacing, 
		 controlVerticalSpacing,
		 groupVerticalSpacing,
		 WatermarkCheckEditMargin,
		 WatermarkTextBlockMargin,
		 WatermarkEditorMargin,
		 WatermarkPreviewWidth,
	}
}
