/*
 * Integer codes the layout service uses for operations, layout styles, alignment, direction,
 * orientation, quality, label placement, edge attachment sides and backward edge handling. Each
 * family shares a name prefix, and a value is unique only within its family: 0, 1 and 2 appear in
 * many families, so a raw int means nothing without the key it is stored under. Operation codes
 * start at 1000, apart from the small values of the other families.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("SynoFenConstants.java")]
	public class SynoFenConstants : Object
	{
		public const int OPERATION_LAYOUT = 1000;

		public const int OPERATION_ROUTING = 1001;

		public const int OPERATION_LABELING = 1002;

		public const int LAYOUT_STYLE_NO_STYLE = 0;

		public const int LAYOUT_STYLE_HIERARCHICAL = 1;

		public const int LAYOUT_STYLE_ORTHOGONAL = 2;

		public const int LAYOUT_STYLE_SYMMETRIC = 3;

		public const int LAYOUT_STYLE_CIRCULAR = 4;

		public const int LAYOUT_STYLE_TREE = 5;

		public const int LAYOUT_STYLE_GRID = 6;

		/// <summary>
		/// TOP_ALIGNED and LEFT_ALIGNED share 1, and BOTTOM_ALIGNED and RIGHT_ALIGNED share 2, so
		/// an alignment value alone can't tell a vertical choice from a horizontal one.
		/// </summary>
		public const int CENTER_ALIGNED = 0;

		public const int TOP_ALIGNED = 1;

		public const int BOTTOM_ALIGNED = 2;

		public const int LEFT_ALIGNED = 1;

		public const int RIGHT_ALIGNED = 2;

		public const int DIRECTION_LEFT_TO_RIGHT = 0;

		public const int DIRECTION_BOTTOM_TO_TOP = 1;

		public const int DIRECTION_RIGHT_TO_LEFT = 2;

		public const int DIRECTION_TOP_TO_BOTTOM = 3;

		public const int ORIENTATION_VERTICAL = 0;

		public const int ORIENTATION_HORIZONTAL = 1;

		public const int LAYOUT_QUALITY_DRAFT = 0;

		public const int LAYOUT_QUALITY_MEDIUM = 1;

		public const int LAYOUT_QUALITY_PROOF = 2;

		public const int NODE_LABEL_ORIENTATION_INSIDE = 0;

		public const int NODE_LABEL_ORIENTATION_OUTSIDE = 1;

		public const int NODE_LABEL_REGION_ABOVE = 0;

		public const int NODE_LABEL_REGION_BELOW = 1;

		public const int NODE_LABEL_REGION_LEFT = 2;

		public const int NODE_LABEL_REGION_RIGHT = 3;

		public const int NODE_LABEL_REGION_ANY = 4;

		public const int NODE_LABEL_REGION_CENTER = 5;

		/// <summary>
		/// Location codes don't follow declaration order: TOP is 0, CENTER 1, BOTTOM 2, ANY 3, LEFT
		/// 4 and RIGHT 5, so a range check can't assume the sides come first.
		/// </summary>
		public const int NODE_LABEL_LOCATION_TOP = 0;

		public const int NODE_LABEL_LOCATION_BOTTOM = 2;

		public const int NODE_LABEL_LOCATION_LEFT = 4;

		public const int NODE_LABEL_LOCATION_RIGHT = 5;

		public const int NODE_LABEL_LOCATION_CENTER = 1;

		public const int NODE_LABEL_LOCATION_ANY = 3;

		public const int EDGE_LABEL_ASSOCIATION_SOURCE = 0;

		public const int EDGE_LABEL_ASSOCIATION_CENTER = 1;

		public const int EDGE_LABEL_ASSOCIATION_TARGET = 2;

		public const int EDGE_LABEL_ASSOCIATION_ANY = 3;

		public const int EDGE_LABEL_REGION_ABOVE = 0;

		public const int EDGE_LABEL_REGION_BELOW = 1;

		public const int EDGE_LABEL_REGION_LEFT = 2;

		public const int EDGE_LABEL_REGION_RIGHT = 3;

		public const int EDGE_LABEL_REGION_ANY = 4;

		public const int EDGE_LABEL_REGION_OVER = 5;

		public const int CONNECTOR_LABEL_ORIENTATION_INSIDE = 0;

		public const int CONNECTOR_LABEL_ORIENTATION_OUTSIDE = 1;

		public const int CONNECTOR_LABEL_ORIENTATION_ANY = 2;

		public const int CONNECTOR_LABEL_REGION_ABOVE = 0;

		public const int CONNECTOR_LABEL_REGION_BELOW = 1;

		public const int CONNECTOR_LABEL_REGION_LEFT = 2;

		public const int CONNECTOR_LABEL_REGION_RIGHT = 3;

		/// <summary>
		/// Here OVER is 4 and ANY is 5, the reverse of the node and edge label region families,
		/// where ANY is 4.
		/// </summary>
		public const int CONNECTOR_LABEL_REGION_OVER = 4;

		public const int CONNECTOR_LABEL_REGION_ANY = 5;

		/// <summary>
		/// Attachment sides are bit masks: LEFT 1, RIGHT 2, BOTTOM 4, TOP 8, and each combined
		/// value is the OR of its sides. For example, LEFT_OR_TOP_OR_BOTTOM is 1 | 8 | 4 = 13 and
		/// ANY is 15, so one side is tested with (value &amp; side) != 0.
		/// </summary>
		public const int ATTACHMENT_SIDE_LEFT = 1;

		public const int ATTACHMENT_SIDE_RIGHT = 2;

		public const int ATTACHMENT_SIDE_LEFT_OR_RIGHT = 3;

		public const int ATTACHMENT_SIDE_BOTTOM = 4;

		public const int ATTACHMENT_SIDE_LEFT_OR_BOTTOM = 5;

		public const int ATTACHMENT_SIDE_RIGHT_OR_BOTTOM = 6;

		public const int ATTACHMENT_SIDE_LEFT_OR_RIGHT_OR_BOTTOM = 7;

		public const int ATTACHMENT_SIDE_TOP = 8;

		public const int ATTACHMENT_SIDE_LEFT_OR_TOP = 9;

		public const int ATTACHMENT_SIDE_RIGHT_OR_TOP = 10;

		public const int ATTACHMENT_SIDE_LEFT_OR_RIGHT_OR_TOP = 11;

		public const int ATTACHMENT_SIDE_TOP_OR_BOTTOM = 12;

		public const int ATTACHMENT_SIDE_LEFT_OR_TOP_OR_BOTTOM = 13;

		public const int ATTACHMENT_SIDE_RIGHT_OR_TOP_OR_BOTTOM = 14;

		public const int ATTACHMENT_SIDE_ANY = 15;

		public const int BACKWARD_EDGE_MODE_MINIMIZE = 0;

		public const int BACKWARD_EDGE_MODE_FLOW_CHART = 1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenConstants()
		{
		}
	}
}
