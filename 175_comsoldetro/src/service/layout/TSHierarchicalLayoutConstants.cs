/*
 * String keys for hierarchical layout settings, all with hierarchical as the second segment. They
 * cover node and edge spacing, level spacing, alignment and direction, routing, quality, backward
 * edge handling and the per-node level number.
 */
using System.Runtime.CompilerServices;
using com.soldetro.service;
using com.soldetro.service.layout;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout
{
	[SourceFile("TSHierarchicalLayoutConstants.java")]
	public class TSHierarchicalLayoutConstants : Object
	{
		/// <summary>
		/// Node spacing comes in constant and proportional forms for each of the horizontal and
		/// vertical axes, four keys in all.
		/// </summary>
		public const string CONSTANT_HORIZONTAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:constantHorizontalSpacingBetweenNodes";

		public const string PROPORTIONAL_HORIZONTAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:proportionalHorizontalSpacingBetweenNodes";

		public const string CONSTANT_VERTICAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:constantVerticalSpacingBetweenNodes";

		public const string PROPORTIONAL_VERTICAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:proportionalVerticalSpacingBetweenNodes";

		public const string HORIZONTAL_SPACING_BETWEEN_EDGES = "layout:hierarchical:graph:horizontalSpacingBetweenEdges";

		public const string VERTICAL_SPACING_BETWEEN_EDGES = "layout:hierarchical:graph:verticalSpacingBetweenEdges";

		/// <summary>
		/// EDGE_SPACING is a separate key from the horizontal and vertical edge spacing keys above.
		/// </summary>
		public const string EDGE_SPACING = "layout:hierarchical:graph:edgeSpacing";

		public const string VARIABLE_LEVEL_SPACING = "layout:hierarchical:graph:variableLevelSpacing";

		public const string KEEP_NODE_SIZES = "layout:hierarchical:graph:keepNodeSizes";

		public const string ORTHOGONAL_ROUTING = "layout:hierarchical:graph:orthogonalRouting";

		public const string UNDIRECTED = "layout:hierarchical:graph:undirected";

		public const string LEVEL_ALIGNMENT = "layout:hierarchical:graph:levelAlignment";

		/// <summary>
		/// Values are the DIRECTION_* codes in SynoFenConstants.
		/// </summary>
		public const string LEVEL_DIRECTION = "layout:hierarchical:graph:levelDirection";

		/// <summary>
		/// This string differs from TSCircularLayoutConstants.QUALITY, so the two classes' QUALITY
		/// constants can't be swapped even though their names match.
		/// </summary>
		public const string QUALITY = "layout:hierarchical:graph:quality";

		/// <summary>
		/// Values are the BACKWARD_EDGE_MODE_* codes in SynoFenConstants.
		/// </summary>
		public const string BACKWARD_EDGE_MODE = "layout:hierarchical:graph:backwardEdgeMode";

		/// <summary>
		/// The only node-level key here; TSHierarchicalLayoutOutputTailor reads and writes it for
		/// each node.
		/// </summary>
		public const string NODE_LEVEL_NUMBER = "layout:hierarchical:node:levelNumber";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSHierarchicalLayoutConstants()
		{
		}
	}
}
