/*
 * Defines the string keys used to look up preference values, each written as a group prefix, a
 * colon and a setting name. It also holds the bare prefixes and the resource paths of the XML
 * files that describe each group. The groups cover the grid, rendering, the JPEG, PNG, SVG, PDF
 * and GIF image canvases, page setup, the printer canvas, the base and interactive canvases,
 * tools, editing commands and animation. Every key except the mouse wheel factor is a compile-time
 * constant; that one is a static field set in the static constructor.
 */
using System;
using IKVM.Attributes;
namespace com.soldetro.util.preference
{
	/// <summary>
	/// Holds only static members. All keys, prefixes and paths are plain strings, so code comparing
	/// them must match case and spelling exactly: the image canvas prefixes start with an
	/// upper-case format name, while the other prefixes start in lower case.
	/// </summary>
	[SourceFile("TSInternalPreferenceConstants.java")]
	public class TSInternalPreferenceConstants : java.lang.Object
	{
		/// <summary>
		/// Unlike the const keys below, this is a public writable static field, so code outside the
		/// class can reassign it. Its value is read at run time and is null only until the static
		/// constructor has run. Its key uses the tool prefix, the same group as the two tool keys
		/// further down.
		/// </summary>
		public static string MOUSE_WHEEL_SCROLLING_FACTOR;
		/// <summary>
		/// Grid keys, all under the grid prefix. Spacing is split into separate horizontal and
		/// vertical keys, and the subgrid settings are kept apart from the cell spacing.
		/// </summary>
		public const string GRID_TYPE = "grid:type";
		public const string GRID_SPACING_X = "grid:spacingX";
		public const string GRID_SPACING_Y = "grid:spacingY";
		public const string GRID_CELLS_PER_SUBGRID = "grid:cellsPerSubgrid";
		public const string GRID_DROPOUT_THRESHOLD = "grid:dropoutThreshold";
		public const string GRID_SUBGRID_COUNT = "grid:subgridCount";
		public const string GRID_COLORS = "grid:colors";
		/// <summary>
		/// Rendering keys that control what is drawn and in which order; each name reads as a
		/// switch for one drawing step, such as painting nodes before edges.
		/// </summary>
		public const string DRAW_GRAPH_BACKGROUND_COLOR = "rendering:drawGraphBackgroundColor";
		public const string DRAW_GRAPH_BACKGROUND_IMAGE = "rendering:drawGraphBackgroundImage";
		public const string DRAW_GRID = "rendering:drawGrid";
		public const string DRAW_NODES_BEFORE_EDGES = "rendering:drawNodesBeforeEdges";
		public const string DRAW_SELECTED_ONLY = "rendering:drawSelectedOnly";
		public const string DRAW_SELECTION_STATE = "rendering:drawSelectionState";
		public const string ANTI_ALIASING_ENABLED = "rendering:antiAliasingEnabled";
		/// <summary>
		/// Marked obsolete, so any use raises a compiler warning, but the key string is still
		/// defined and can still be looked up.
		/// </summary>
		[Obsolete]
		public const string OPAQUE_MOVEMENT = "rendering:opaqueMovement";

		/// <summary>
		/// JPEG export keys. The JPEG, PNG, SVG, PDF and GIF groups share width, height, image
		/// columns and rows, export range with its bounds, scaling and a scaling zoom level. Each
		/// group then adds settings of its own; here that is quality and a minimum and maximum zoom
		/// level.
		/// </summary>
		public const string JPEG_IMAGE_CANVAS_WIDTH = "JPEGImageCanvas:width";
		public const string JPEG_IMAGE_CANVAS_HEIGHT = "JPEGImageCanvas:height";
		public const string JPEG_IMAGE_CANVAS_IMAGE_COLUMNS = "JPEGImageCanvas:imageColumns";
		public const string JPEG_IMAGE_CANVAS_IMAGE_ROWS = "JPEGImageCanvas:imageRows";
		public const string JPEG_IMAGE_CANVAS_QUALITY = "JPEGImageCanvas:quality";
		public const string JPEG_IMAGE_CANVAS_EXPORT_RANGE = "JPEGImageCanvas:exportRange";
		public const string JPEG_IMAGE_CANVAS_EXPORT_RANGE_BOUNDS = "JPEGImageCanvas:exportRangeBounds";
		public const string JPEG_IMAGE_CANVAS_SCALING = "JPEGImageCanvas:scaling";
		public const string JPEG_IMAGE_CANVAS_SCALING_ZOOM_LEVEL = "JPEGImageCanvas:scalingZoomLevel";
		public const string JPEG_IMAGE_MAXIMUM_ZOOM_LEVEL = "JPEGImageCanvas:maximumZoomLevel";
		public const string JPEG_IMAGE_MINIMUM_ZOOM_LEVEL = "JPEGImageCanvas:minimumZoomLevel";

		/// <summary>
		/// PNG export keys. The scaling zoom constant has EXPORT in its name, but its string is
		/// scalingZoomLevel, the same suffix the other formats use. This group adds alpha, filter
		/// depth and compression level and has no zoom range keys.
		/// </summary>
		public const string PNG_IMAGE_CANVAS_WIDTH = "PNGImageCanvas:width";
		public const string PNG_IMAGE_CANVAS_HEIGHT = "PNGImageCanvas:height";
		public const string PNG_IMAGE_CANVAS_IMAGE_COLUMNS = "PNGImageCanvas:imageColumns";
		public const string PNG_IMAGE_CANVAS_IMAGE_ROWS = "PNGImageCanvas:imageRows";
		public const string PNG_IMAGE_CANVAS_USE_ALPHA = "PNGImageCanvas:useAlpha";
		public const string PNG_IMAGE_CANVAS_FILTER_DEPTH = "PNGImageCanvas:filterDepth";
		public const string PNG_IMAGE_CANVAS_COMPRESSION_LEVEL = "PNGImageCanvas:compressionLevel";
		public const string PNG_IMAGE_CANVAS_EXPORT_RANGE = "PNGImageCanvas:exportRange";
		public const string PNG_IMAGE_CANVAS_EXPORT_RANGE_BOUNDS = "PNGImageCanvas:exportRangeBounds";
		public const string PNG_IMAGE_CANVAS_SCALING = "PNGImageCanvas:scaling";
		public const string PNG_IMAGE_CANVAS_EXPORT_SCALING_ZOOM_LEVEL = "PNGImageCanvas:scalingZoomLevel";

		/// <summary>
		/// SVG export keys, adding a compression switch, an embedded script switch, two view box
		/// keys and a zoom range.
		/// </summary>
		public const string SVG_IMAGE_CANVAS_WIDTH = "SVGImageCanvas:width";
		public const string SVG_IMAGE_CANVAS_HEIGHT = "SVGImageCanvas:height";
		public const string SVG_IMAGE_CANVAS_IMAGE_COLUMNS = "SVGImageCanvas:imageColumns";
		public const string SVG_IMAGE_CANVAS_IMAGE_ROWS = "SVGImageCanvas:imageRows";
		public const string SVG_IMAGE_CANVAS_EXPORT_RANGE = "SVGImageCanvas:exportRange";
		public const string SVG_IMAGE_CANVAS_EXPORT_RANGE_BOUNDS = "SVGImageCanvas:exportRangeBounds";
		public const string SVG_IMAGE_CANVAS_SCALING = "SVGImageCanvas:scaling";
		public const string SVG_IMAGE_CANVAS_EXPORT_SCALING_ZOOM_LEVEL = "SVGImageCanvas:scalingZoomLevel";
		public const string SVG_IMAGE_CANVAS_COMPRESSED = "SVGImageCanvas:compressed";
		public const string SVG_IMAGE_CANVAS_CONTAINS_JAVASCRIPT = "SVGImageCanvas:containsJavaScript";
		public const string SVG_IMAGE_VIEW_BOX = "SVGImageCanvas:viewBox";
		public const string SVG_IMAGE_WORLD_VIEW_BOX = "SVGImageCanvas:worldViewBox";
		/// <summary>
		/// These two property filter constants lack SVG in their names, but their strings sit under
		/// the SVGImageCanvas prefix, so they belong to the SVG group.
		/// </summary>
		public const string NODE_PROPERTIES_FILTER = "SVGImageCanvas:nodePropertiesFilter";
		public const string EDGE_PROPERTIES_FILTER = "SVGImageCanvas:edgePropertiesFilter";
		public const string SVG_IMAGE_MINIMUM_ZOOM_LEVEL = "SVGImageCanvas:minimumZoomLevel";
		public const string SVG_IMAGE_MAXIMUM_ZOOM_LEVEL = "SVGImageCanvas:maximumZoomLevel";

		/// <summary>
		/// PDF export keys; the only format-specific entry is the switch for rendering text as
		/// shapes.
		/// </summary>
		public const string PDF_IMAGE_CANVAS_WIDTH = "PDFImageCanvas:width";
		public const string PDF_IMAGE_CANVAS_HEIGHT = "PDFImageCanvas:height";
		public const string PDF_IMAGE_CANVAS_IMAGE_COLUMNS = "PDFImageCanvas:imageColumns";
		public const string PDF_IMAGE_CANVAS_IMAGE_ROWS = "PDFImageCanvas:imageRows";
		public const string PDF_IMAGE_CANVAS_EXPORT_RANGE = "PDFImageCanvas:exportRange";
		public const string PDF_IMAGE_CANVAS_EXPORT_RANGE_BOUNDS = "PDFImageCanvas:exportRangeBounds";
		public const string PDF_IMAGE_CANVAS_SCALING = "PDFImageCanvas:scaling";
		public const string PDF_IMAGE_CANVAS_SCALING_ZOOM_LEVEL = "PDFImageCanvas:scalingZoomLevel";
		public const string PDF_IMAGE_CANVAS_RENDER_TEXT_AS_SHAPES = "PDFImageCanvas:renderTextAsShapes";

		/// <summary>
		/// GIF export keys, with the same zoom range pair as the JPEG group.
		/// </summary>
		public const string GIF_IMAGE_CANVAS_WIDTH = "GIFImageCanvas:width";
		public const string GIF_IMAGE_CANVAS_HEIGHT = "GIFImageCanvas:height";
		public const string GIF_IMAGE_CANVAS_IMAGE_COLUMNS = "GIFImageCanvas:imageColumns";
		public const string GIF_IMAGE_CANVAS_IMAGE_ROWS = "GIFImageCanvas:imageRows";
		public const string GIF_IMAGE_CANVAS_EXPORT_RANGE = "GIFImageCanvas:exportRange";
		public const string GIF_IMAGE_CANVAS_EXPORT_RANGE_BOUNDS = "GIFImageCanvas:exportRangeBounds";
		public const string GIF_IMAGE_CANVAS_SCALING = "GIFImageCanvas:scaling";
		public const string GIF_IMAGE_CANVAS_SCALING_ZOOM_LEVEL = "GIFImageCanvas:scalingZoomLevel";
		public const string GIF_IMAGE_MAXIMUM_ZOOM_LEVEL = "GIFImageCanvas:maximumZoomLevel";
		public const string GIF_IMAGE_MINIMUM_ZOOM_LEVEL = "GIFImageCanvas:minimumZoomLevel";

		/// <summary>
		/// Page setup keys for size, four margins, caption text, position and font, and
		/// orientation. The constant names put MARGIN before the side, while the strings put the
		/// side first; for example, PAGE_MARGIN_TOP maps to page:topMargin.
		/// </summary>
		public const string PAGE_WIDTH = "page:width";
		public const string PAGE_HEIGHT = "page:height";
		public const string PAGE_MARGIN_TOP = "page:topMargin";
		public const string PAGE_MARGIN_BOTTOM = "page:bottomMargin";
		public const string PAGE_MARGIN_RIGHT = "page:rightMargin";
		public const string PAGE_MARGIN_LEFT = "page:leftMargin";
		public const string PAGE_CAPTION = "page:caption";
		public const string PAGE_CAPTION_POSITION = "page:captionPosition";
		public const string PAGE_CAPTION_FONT = "page:captionFont";
		public const string PAGE_ORIENTATION = "page:orientation";

		/// <summary>
		/// Printer canvas keys covering which extras get printed, the print range and scaling, and
		/// the page grid given as columns and rows.
		/// </summary>
		public const string PRINTER_CANVAS_BORDER_PRINTED = "printerCanvas:borderPrinted";
		public const string PRINTER_CANVAS_BORDER_COLOR = "printerCanvas:borderColor";
		public const string PRINTER_CANVAS_CROP_MARK_LENGTH = "printerCanvas:cropMarkLength";
		public const string PRINTER_CANVAS_CROP_MARK_PRINTED = "printerCanvas:cropMarkPrinted";
		public const string PRINTER_CANVAS_PAGE_NUMBER_PRINTED = "printerCanvas:pageNumberPrinted";
		public const string PRINTER_CANVAS_PRINT_RANGE = "printerCanvas:printRange";
		public const string PRINTER_CANVAS_PRINT_RANGE_BOUNDS = "printerCanvas:printRangeBounds";
		public const string PRINTER_CANVAS_SCALING = "printerCanvas:scaling";
		public const string PRINTER_CANVAS_SCALING_ZOOM_LEVEL = "printerCanvas:scalingZoomLevel";
		public const string PRINTER_CANVAS_PAGE_COLUMNS = "printerCanvas:pageColumns";
		public const string PRINTER_CANVAS_PAGE_ROWS = "printerCanvas:pageRows";
		public const string PRINTER_CANVAS_BACKGROUND_PRINTED = "printerCanvas:backgroundPrinted";
		public const string PRINTER_CANVAS_CAPTION_PRINTED = "printerCanvas:captionPrinted";
		public const string PRINTER_CANVAS_GRID_PRINTED = "printerCanvas:gridPrinted";
		/// <summary>
		/// From here the keys change prefix without blank lines, so the prefix inside each string,
		/// not its position in the list, decides the group. These four fall under baseSwingCanvas.
		/// The zoom level pair here, which has no format name, belongs to this group and not to an
		/// image canvas.
		/// </summary>
		public const string AUTO_HIDE_SCROLL_BARS = "baseSwingCanvas:autoHideScrollBars";
		public const string MINIMUM_ZOOM_LEVEL = "baseSwingCanvas:minimumZoomLevel";
		public const string MAXIMUM_ZOOM_LEVEL = "baseSwingCanvas:maximumZoomLevel";
		public const string DISABLE_SCROLL_RANGE_GROWING = "baseSwingCanvas:disableScrollRangeGrowing";
		/// <summary>
		/// Interactive keys for the undo limit, hit tolerance and layout behaviour such as progress
		/// display, cancel delay, focus and threading.
		/// </summary>
		public const string UNDO_LIMIT = "interactive:undoLimit";
		public const string HIT_TOLERANCE = "interactive:hitTolerance";
		public const string HIT_TOLERANCE_THRESHOLD = "interactive:hitToleranceThreshold";
		public const string SHOW_LAYOUT_PROGRESS = "interactive:showLayoutProgress";
		public const string LAYOUT_CANCEL_DELAY = "interactive:layoutCancelDelay";
		public const string LAYOUT_PRESERVE_FOCUS = "interactive:layoutPreserveFocus";
		public const string THREADED_LAYOUT = "interactive:threadedLayout";
		public const string DRAWING_FITTING = "interactive:layoutDrawingFitting";
		public const string APPLY_LAYOUT_STYLE_DEEPLY = "interactive:applyLayoutStyleDeeply";
		/// <summary>
		/// Editing command keys.
		/// </summary>
		public const string APPLY_GEOMETRIC_ADJUSTMENT = "editingCommand:applyGeometricAdjustment";
		public const string COMPRESS_META_EDGES = "editingCommand:compressMetaEdges";
		/// <summary>
		/// The single swingCanvas key, a separate group from baseSwingCanvas above.
		/// </summary>
		public const string TOOLTIPS_ENABLED = "swingCanvas:tooltipsEnabled";
		/// <summary>
		/// Tool keys, in the same group as the mouse wheel factor declared at the top.
		/// </summary>
		public const string NESTED_GRAPH_INTERACTION_ENABLED = "tool:nestedGraphInteractionEnabled";
		public const string IN_PLACE_TEXT_EDITING_ENABLED = "tool:inPlaceTextEditingEnabled";
		/// <summary>
		/// Viewing tool keys for link navigation timing and speed, zoom and pan sensitivity, and
		/// partial selection.
		/// </summary>
		public const string LINK_NAVIGATION_BLINK_COUNT = "viewingTool:linkNavigationBlinkCount";
		public const string LINK_NAVIGATION_BLINK_DURATION = "viewingTool:linkNavigationBlinkDuration";
		public const string LINK_NAVIGATION_FRAME_INTERVAL = "viewingTool:linkNavigationFrameInterval";
		public const string LINK_NAVIGATION_SPEED = "viewingTool:linkNavigationSpeed";
		public const string INTERACTIVE_ZOOM_SENSITIVITY = "viewingTool:interactiveZoomSensitivity";
		public const string PANNING_SENSITIVITY = "viewingTool:panningSensitivity";
		public const string PARTIAL_SELECTION = "viewingTool:partialSelection";
		/// <summary>
		/// Editing tool keys for dragging, resizing, edge reconnection and connector movement.
		/// </summary>
		public const string DRAW_INVISIBLE_OBJECTS_ON_DRAGGING = "editingTool:drawInvisibleObjectsOnDragging";
		public const string RESIZE_INVERSION_ALLOWED = "editingTool:resizeInversionAllowed";
		public const string RECONNECT_EDGE_SENSITIVITY = "editingTool:reconnectEdgeSensitivity";
		public const string MOVE_CONNECTORS_ENABLED = "editingTool:moveConnectorsEnabled";
		/// <summary>
		/// Animation keys: two durations and three switches for layout and viewport animations.
		/// </summary>
		public const string LAYOUT_ANIMATION_DURATION = "animation:layoutAnimationDuration";
		public const string VIEWPORT_CHANGE_ANIMATION_DURATION = "animation:viewportChangeAnimationDuration";
		public const string LAYOUT_INTERPOLATION_ANIMATION = "animation:layoutInterpolationAnimation";
		public const string LAYOUT_FADE_ANIMATION = "animation:layoutFadeAnimation";
		public const string VIEWPORT_CHANGE_ANIMATION = "animation:viewportChangeAnimation";
		/// <summary>
		/// Each prefix equals the text before the colon in the keys of its group, so a key is the
		/// prefix plus a colon plus the setting name. For example, ANIMATION_PREFERENCE_PREFIX
		/// followed by ":layoutAnimationDuration" gives the string of LAYOUT_ANIMATION_DURATION.
		/// </summary>
		public const string GRID_PREFERENCE_PREFIX = "grid";
		public const string RENDERING_PREFERENCE_PREFIX = "rendering";
		public const string GIF_IMAGE_CANVAS_PREFERENCE_PREFIX = "GIFImageCanvas";
		public const string JPEG_IMAGE_CANVAS_PREFERENCE_PREFIX = "JPEGImageCanvas";
		public const string PDF_IMAGE_CANVAS_PREFERENCE_PREFIX = "PDFImageCanvas";
		public const string PNG_IMAGE_CANVAS_PREFERENCE_PREFIX = "PNGImageCanvas";
		public const string SVG_IMAGE_CANVAS_PREFERENCE_PREFIX = "SVGImageCanvas";
		public const string PAGE_PREFERENCE_PREFIX = "page";
		public const string PRINTER_CANVAS_PREFERENCE_PREFIX = "printerCanvas";
		public const string BASE_SWING_CANVAS_PREFERENCE_PREFIX = "baseSwingCanvas";
		public const string EDITING_COMMAND_PREFERENCE_PREFIX = "editingCommand";
		public const string INTERACTIVE_PREFERENCE_PREFIX = "interactive";
		public const string SWING_CANVAS_PREFERENCE_PREFIX = "swingCanvas";
		public const string TOOL_PREFERENCE_PREFIX = "tool";
		public const string VIEWING_TOOL_PREFERENCE_PREFIX = "viewingTool";
		public const string EDITING_TOOL_PREFERENCE_PREFIX = "editingTool";
		public const string ANIMATION_PREFERENCE_PREFIX = "animation";
		/// <summary>
		/// Resource paths of the XML preference descriptions, one for each of the seventeen
		/// prefixes above and named after the same groups.
		/// </summary>
		public const string GRID_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/graphicaldrawing/grid/preferences.xml";
		public const string RENDERING_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/rendering/preferences.xml";
		public const string GIF_IMAGE_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/image/gif/preferences.xml";
		public const string JPEG_IMAGE_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/image/jpeg/preferences.xml";
		public const string PDF_IMAGE_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/image/pdf/preferences.xml";
		public const string PNG_IMAGE_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/image/png/preferences.xml";
		public const string SVG_IMAGE_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/image/svg/preferences.xml";
		public const string PAGE_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/printer/page/preferences.xml";
		public const string PRINTER_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/printer/preferences.xml";
		public const string BASE_SWING_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/canvas/swing/preferences.xml";
		public const string INTERACTIVE_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/preferences.xml";
		public const string EDITING_COMMAND_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/command/editing/preferences.xml";
		public const string SWING_CANVAS_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/swing/preferences.xml";
		public const string TOOL_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/swing/tool/preferences.xml";
		public const string VIEWING_TOOL_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/swing/viewing/tool/preferences.xml";
		public const string EDITING_TOOL_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/swing/editing/tool/preferences.xml";
		public const string ANIMATION_PREFERENCE_DESCRIPTION_FILE = "/com/soldetro/interactive/animation/preferences.xml";

		/// <summary>
		/// Runs once before the class is first used and gives the mouse wheel key its value; it
		/// sets no other static state.
		/// </summary>
		static TSInternalPreferenceConstants()
		{
			MOUSE_WHEEL_SCROLLING_FACTOR = "tool:mouseWheelScrollingFactor";
		}

		/// <summary>
		/// Public and empty, so the class can be instantiated even though every member is static.
		/// </summary>
		public TSInternalPreferenceConstants()
		{
		}
	}
}
