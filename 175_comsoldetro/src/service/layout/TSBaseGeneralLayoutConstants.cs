/*
 * String keys for layout settings and results shared by all layout styles: style choice, fixed and
 * movable flags, graph margins, node and connector geometry, edge clipping points and bends, and
 * label centers. Each key has four colon-separated segments, and the third names the kind of
 * object the value belongs to.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("TSBaseGeneralLayoutConstants.java")]
	public class TSBaseGeneralLayoutConstants : Object
	{
		public const string LAYOUT_STYLE = "layout:all:graph:layoutStyle";

		public const string MOVABLE = "all:all:connector:movable";

		public const string PERFORM_LABELING = "all:all:graphManager:performLabeling";

		public const string GRAPH_FIXED = "layout:all:graph:fixed";

		/// <summary>
		/// Marked obsolete, so any use draws a compiler warning; the key string itself is still
		/// defined.
		/// </summary>
		[System.Obsolete]
		public const string LAYOUT_ASPECT_RATIO = "layout:all:graphManager:aspectRatio";

		public const string LAYOUT_DRAWING_FITTING = "layout:all:graphManager:drawingFitting";

		public const string MARGIN_BOTTOM = "all:all:graph:bottomMargin";

		public const string MARGIN_TOP = "all:all:graph:topMargin";

		public const string MARGIN_LEFT = "all:all:graph:leftMargin";

		public const string MARGIN_RIGHT = "all:all:graph:rightMargin";

		public const string NODE_CENTER = "all:all:node:center";

		public const string NODE_SIZE = "all:all:node:size";

		public const string CONNECTOR_CENTER = "all:all:connector:center";

		public const string SOURCE_CLIPPING_POINT = "all:all:edge:sourceClippingPoint";

		public const string TARGET_CLIPPING_POINT = "all:all:edge:targetClippingPoint";

		/// <summary>
		/// The calculated clipping point keys differ from SOURCE_CLIPPING_POINT and
		/// TARGET_CLIPPING_POINT only by the calculated prefix in the last segment, so they are
		/// separate entries.
		/// </summary>
		public const string CALCULATED_SOURCE_CLIPPING_POINT = "all:all:edge:calculatedSourceClippingPoint";

		public const string CALCULATED_TARGET_CLIPPING_POINT = "all:all:edge:calculatedTargetClippingPoint";

		public const string BEND_LIST = "all:all:edge:bendList";

		public const string LABEL_CENTER = "all:all:label:center";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBaseGeneralLayoutConstants()
		{
		}
	}
}
