/*
 * Named constants with no behavior. One group of ints numbers the layout styles from 0 to 7, and
 * the rest are string keys. Each key has four colon-separated fields: an area (layout, routing,
 * labeling or all), a style scope (all, hierarchical, orthogonal, symmetric or circular), an
 * object kind (graph, graphManager, node, edge, connector, label or a label kind) and a property
 * name. These are C# const fields, so their values are copied into every assembly compiled against
 * them. Editing a string here does not reach already built callers until they are rebuilt.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.drawing
{
	/// <summary>
	/// The class can be instantiated and derives from java.lang.Object, but every member is a const
	/// and therefore static, so an instance carries nothing.
	/// </summary>
	[SourceFile(null)]
	public class TSDInternalConstants : Object
	{
		/// <summary>
		/// Key for the graph's layout style. The ints that follow share its name prefix and run
		/// from 0 (NO_STYLE) to 7 (ROTATE) without gaps, so a new style constant would take 8.
		/// </summary>
		public const string TSI_LAYOUT_STYLE = "layout:all:graph:layoutStyle";

		public const int TSI_LAYOUT_STYLE_NO_STYLE = 0;

		public const int TSI_LAYOUT_STYLE_HIERARCHICAL = 1;

		public const int TSI_LAYOUT_STYLE_ORTHOGONAL = 2;

		public const int TSI_LAYOUT_STYLE_SYMMETRIC = 3;

		public const int TSI_LAYOUT_STYLE_CIRCULAR = 4;

		public const int TSI_LAYOUT_STYLE_TREE = 5;

		public const int TSI_LAYOUT_STYLE_GRID = 6;

		public const int TSI_LAYOUT_STYLE_ROTATE = 7;

		/// <summary>
		/// The first field is all rather than layout for keys like this one that are not limited to
		/// one area; here the object kind is connector.
		/// </summary>
		public const string TSI_MOVABLE = "all:all:connector:movable";

		public const string TSI_PERFORM_LABELING = "all:all:graphManager:performLabeling";

		/// <summary>
		/// The graph's fixed flag uses the layout area, while the four margin keys after it use all
		/// with the same graph object.
		/// </summary>
		public const string TSI_GRAPH_FIXED = "layout:all:graph:fixed";

		/// <summary>
		/// The four margin keys differ only in the last field, one per side.
		/// </summary>
		public const string TSI_MARGIN_BOTTOM = "all:all:graph:bottomMargin";

		public const string TSI_MARGIN_TOP = "all:all:graph:topMargin";

		public const string TSI_MARGIN_LEFT = "all:all:graph:leftMargin";

		public const string TSI_MARGIN_RIGHT = "all:all:graph:rightMargin";

		/// <summary>
		/// The center, size, clipping-point, bend-list and label-center keys share the same first
		/// two fields, all:all. They differ only in object kind and property.
		/// </summary>
		public const string TSI_NODE_CENTER = "all:all:node:center";

		public const string TSI_NODE_SIZE = "all:all:node:size";

		public const string TSI_CONNECTOR_CENTER = "all:all:connector:center";

		public const string TSI_SOURCE_CLIPPING_POINT = "all:all:edge:sourceClippingPoint";

		public const string TSI_TARGET_CLIPPING_POINT = "all:all:edge:targetClippingPoint";

		public const string TSI_BEND_LIST = "all:all:edge:bendList";

		public const string TSI_LABEL_CENTER = "all:all:label:center";

		/// <summary>
		/// Components and disconnected nodes each get a constant and a proportional spacing key.
		/// The two forms are separate strings, so setting one does not touch the other.
		/// </summary>
		public const string TSI_LAYOUT_DETECT_COMPONENTS = "layout:all:graph:detectComponents";

		public const string TSI_LAYOUT_COMPONENT_SPACING_CONSTANT = "layout:all:graph:componentConstantSpacing";

		public const string TSI_LAYOUT_COMPONENT_SPACING_PROPORTIONAL = "layout:all:graph:componentProportionalSpacing";

		public const string TSI_LAYOUT_INCREMENTAL_COMPONENT_COMPACTION = "layout:all:graph:incrementalCompaction";

		public const string TSI_LAYOUT_DETECT_DISCONNECTED_NODES = "layout:all:graph:detectDisconnectedNodes";

		public const string TSI_LAYOUT_DISCONNECTED_NODES_SPACING_CONSTANT = "layout:all:graph:disconnectedNodesConstantSpacing";

		public const string TSI_LAYOUT_DISCONNECTED_NODES_SPACING_PROPORTIONAL = "layout:all:graph:disconnectedNodesProportionalSpacing";

		/// <summary>
		/// Edges have separate source and target attachment-side keys, while nodes have one
		/// attachmentSide key.
		/// </summary>
		public const string TSI_LAYOUT_EDGE_SOURCE_ATTACHMENT = "all:all:edge:sourceAttachmentSide";

		public const string TSI_LAYOUT_EDGE_TARGET_ATTACHMENT = "all:all:edge:targetAttachmentSide";

		public const string TSI_LAYOUT_NODE_ATTACHMENT = "all:all:node:attachmentSide";

		/// <summary>
		/// The four quality keys share the property name quality and the graph object. Only the
		/// scope field tells them apart, so a lookup has to match the full string.
		/// </summary>
		public const string TSI_LAYOUT_HIERARCHICAL_QUALITY = "layout:hierarchical:graph:quality";

		public const string TSI_LAYOUT_ORTHOGONAL_QUALITY = "layout:orthogonal:graph:quality";

		public const string TSI_LAYOUT_SYMMETRIC_QUALITY = "layout:symmetric:graph:quality";

		public const string TSI_LAYOUT_CIRCULAR_QUALITY = "layout:circular:graph:quality";

		public const string TSI_LAYOUT_DRAWING_FITTING = "layout:all:graphManager:drawingFitting";

		public const string TSI_LAYOUT_ORTHOGONAL_STRICT_DRAWING_FITTING = "layout:orthogonal:graph:strictDrawingFitting";

		/// <summary>
		/// The three aspect-ratio keys carry System.Obsolete, so using them raises compiler
		/// warnings. The drawing-fitting keys above use the same areas, scopes and objects with a
		/// different property.
		/// </summary>
		[System.Obsolete]
		public const string TSI_LAYOUT_ASPECT_RATIO = "layout:all:graphManager:aspectRatio";

		[System.Obsolete]
		public const string TSI_LAYOUT_ORTHOGONAL_STRICT_ASPECT_RATIO = "layout:orthogonal:graph:strictAspectRatio";

		[System.Obsolete]
		public const string TSI_LAYOUT_ORTHOGONAL_ASPECT_RATIO = "layout:orthogonal:graph:aspectRatio";

		/// <summary>
		/// Embedded nodes and edges have two spellings: scope all here and scope hierarchical in
		/// the _OLD constants. Code that reads one string does not see values stored under the
		/// other.
		/// </summary>
		public const string TSI_LAYOUT_NODE_EMBEDDED = "layout:all:node:embedded";

		public const string TSI_LAYOUT_EDGE_EMBEDDED = "layout:all:edge:embedded";

		public const string TSI_LAYOUT_NODE_EMBEDDED_OLD = "layout:hierarchical:node:embedded";

		public const string TSI_LAYOUT_EDGE_EMBEDDED_OLD = "layout:hierarchical:edge:embedded";

		/// <summary>
		/// In hierarchical spacing, node spacing comes as a constant and a proportional key per
		/// direction. Edge spacing has one key per direction plus a general edgeSpacing key.
		/// </summary>
		public const string TSI_LAYOUT_CONSTANT_HORIZONTAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:constantHorizontalSpacingBetweenNodes";

		public const string TSI_LAYOUT_PROPORTIONAL_HORIZONTAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:proportionalHorizontalSpacingBetweenNodes";

		public const string TSI_LAYOUT_CONSTANT_VERTICAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:constantVerticalSpacingBetweenNodes";

		public const string TSI_LAYOUT_PROPORTIONAL_VERTICAL_SPACING_BETWEEN_NODES = "layout:hierarchical:graph:proportionalVerticalSpacingBetweenNodes";

		public const string TSI_LAYOUT_HORIZONTAL_SPACING_BETWEEN_EDGES = "layout:hierarchical:graph:horizontalSpacingBetweenEdges";

		public const string TSI_LAYOUT_VERTICAL_SPACING_BETWEEN_EDGES = "layout:hierarchical:graph:verticalSpacingBetweenEdges";

		public const string TSI_LAYOUT_EDGE_SPACING = "layout:hierarchical:graph:edgeSpacing";

		public const string TSI_LAYOUT_VARIABLE_LEVEL_SPACING = "layout:hierarchical:graph:variableLevelSpacing";

		public const string TSI_LAYOUT_KEEP_NODE_SIZES = "layout:hierarchical:graph:keepNodeSizes";

		public const string TSI_LAYOUT_ORTHOGONAL_ROUTING = "layout:hierarchical:graph:orthogonalRouting";

		public const string TSI_LAYOUT_UNDIRECTED = "layout:hierarchical:graph:undirected";

		public const string TSI_LAYOUT_LEVEL_ALIGNMENT = "layout:hierarchical:graph:levelAlignment";

		public const string TSI_LAYOUT_LEVEL_DIRECTION = "layout:hierarchical:graph:levelDirection";

		/// <summary>
		/// Of the hierarchical keys here, this is the only one whose object kind is node instead of
		/// graph.
		/// </summary>
		public const string TSI_LAYOUT_NODE_LEVEL_NUMBER = "layout:hierarchical:node:levelNumber";

		public const string TSI_LAYOUT_BACKWARD_EDGE_MODE = "layout:hierarchical:graph:backwardEdgeMode";

		/// <summary>
		/// Orthogonal spacing repeats the hierarchical property names under scope orthogonal,
		/// without the constant/proportional split.
		/// </summary>
		public const string TSI_LAYOUT_ORTHOGONAL_HORIZONTAL_SPACING_BETWEEN_NODES = "layout:orthogonal:graph:horizontalSpacingBetweenNodes";

		public const string TSI_LAYOUT_ORTHOGONAL_VERTICAL_SPACING_BETWEEN_NODES = "layout:orthogonal:graph:verticalSpacingBetweenNodes";

		public const string TSI_LAYOUT_ORTHOGONAL_HORIZONTAL_SPACING_BETWEEN_EDGES = "layout:orthogonal:graph:horizontalSpacingBetweenEdges";

		public const string TSI_LAYOUT_ORTHOGONAL_VERTICAL_SPACING_BETWEEN_EDGES = "layout:orthogonal:graph:verticalSpacingBetweenEdges";

		public const string TSI_LAYOUT_ORTHOGONAL_KEEP_NODE_SIZES = "layout:orthogonal:graph:keepNodeSizes";

		public const string TSI_LAYOUT_STRICT_INCREMENTAL = "layout:orthogonal:graph:strictIncremental";

		public const string TSI_LAYOUT_USE_COMB_LABELING = "layout:orthogonal:graph:useCombLabeling";

		/// <summary>
		/// Unlike its neighbors this constant has a JLAYOUT prefix, and its object kind is
		/// graphManager instead of graph.
		/// </summary>
		public const string TSI_JLAYOUT_BUNDLE_OPPOSITE_MULTIEDGES = "layout:orthogonal:graphManager:bundleOppositeMultiEdges";

		/// <summary>
		/// The symmetric keys list graph-wide settings first, then one per-edge key and one
		/// per-node key.
		/// </summary>
		public const string TSI_LAYOUT_NODE_SPACING = "layout:symmetric:graph:nodeSpacing";

		public const string TSI_LAYOUT_SPRING_CONSTANT = "layout:symmetric:graph:springConstant";

		public const string TSI_LAYOUT_RANDOM_SEED = "layout:symmetric:graph:randomSeed";

		public const string TSI_LAYOUT_EDGE_DESIRED_LENGTH = "layout:symmetric:edge:desiredLengthMultiplier";

		public const string TSI_LAYOUT_NODE_CONSTRAINED = "layout:symmetric:node:constrained";

		public const string TSI_LAYOUT_CIRCULAR_CLUSTER_SIZE_FACTOR = "layout:circular:graph:clusterSizeFactor";

		public const string TSI_LAYOUT_CIRCULAR_BALANCE = "layout:circular:graph:balance";

		public const string TSI_LAYOUT_CIRCULAR_MAX_CLUSTERS = "layout:circular:graph:maxNumberOfClusters";

		public const string TSI_LAYOUT_CIRCULAR_MIN_CLUSTERS = "layout:circular:graph:minNumberOfClusters";

		public const string TSI_LAYOUT_CIRCULAR_NODE_WEIGHT = "layout:circular:node:weight";

		public const string TSI_LAYOUT_CIRCULAR_EDGE_COST = "layout:circular:edge:cost";

		public const string TSI_LAYOUT_CIRCULAR_CLUSTER_SPACING = "layout:circular:graph:clusterSpacing";

		public const string TSI_LAYOUT_CIRCULAR_NODE_SPACING = "layout:circular:graph:nodeSpacing";

		/// <summary>
		/// The circular cluster style has two distinct strings: clusterGraphLayoutStyle in the _OLD
		/// constant and clusterLayoutStyle in the current one.
		/// </summary>
		public const string TSI_LAYOUT_CIRCULAR_CLUSTER_LAYOUT_STYLE_OLD = "layout:circular:graph:clusterGraphLayoutStyle";

		public const string TSI_LAYOUT_CIRCULAR_CLUSTER_LAYOUT_STYLE = "layout:circular:graph:clusterLayoutStyle";

		public const string TSI_LAYOUT_CIRCULAR_NODE_CLUSTER_NUMBER = "layout:circular:node:clusterNumber";

		/// <summary>
		/// These constants keep the LAYOUT prefix, but their first field is routing. Fixed position
		/// and fixed size each come in a graphManager-wide form and a per-node form.
		/// </summary>
		public const string TSI_LAYOUT_ROUTING_EDGE_LIST = "routing:all:graphManager:edgeList";

		public const string TSI_LAYOUT_ROUTING_HORIZONTAL_SPACING_BETWEEN_NODES = "routing:all:graphManager:horizontalSpacingBetweenNodes";

		public const string TSI_LAYOUT_ROUTING_VERTICAL_SPACING_BETWEEN_NODES = "routing:all:graphManager:verticalSpacingBetweenNodes";

		public const string TSI_LAYOUT_ROUTING_HORIZONTAL_SPACING_BETWEEN_EDGES = "routing:all:graphManager:horizontalSpacingBetweenEdges";

		public const string TSI_LAYOUT_ROUTING_VERTICAL_SPACING_BETWEEN_EDGES = "routing:all:graphManager:verticalSpacingBetweenEdges";

		public const string TSI_LAYOUT_GLOBAL_FIXED_POSITION = "routing:all:graphManager:fixedPosition";

		public const string TSI_LAYOUT_FIXED_POSITION = "routing:all:node:fixedPosition";

		public const string TSI_LAYOUT_GLOBAL_FIXED_SIZE = "routing:all:graphManager:fixedSize";

		public const string TSI_LAYOUT_FIXED_SIZE = "routing:all:node:fixedSize";

		/// <summary>
		/// Node, edge and connector labels each have a fixed flag. Orientation, region, location
		/// and association exist only for some label kinds: the node label has orientation, region
		/// and location; the edge label has region and association; the connector label has
		/// orientation and region.
		/// </summary>
		public const string TSI_LAYOUT_NODE_LABEL_FIXED = "labeling:all:nodeLabel:fixed";

		public const string TSI_LAYOUT_EDGE_LABEL_FIXED = "labeling:all:edgeLabel:fixed";

		public const string TSI_LAYOUT_CONNECTOR_LABEL_FIXED = "labeling:all:connectorLabel:fixed";

		public const string TSI_LAYOUT_NODE_LABEL_ORIENTATION = "labeling:all:nodeLabel:orientation";

		public const string TSI_LAYOUT_NODE_LABEL_REGION = "labeling:all:nodeLabel:region";

		public const string TSI_LAYOUT_NODE_LABEL_LOCATION = "labeling:all:nodeLabel:location";

		public const string TSI_LAYOUT_EDGE_LABEL_REGION = "labeling:all:edgeLabel:region";

		public const string TSI_LAYOUT_EDGE_LABEL_ASSOCIATION = "labeling:all:edgeLabel:association";

		public const string TSI_LAYOUT_CONNECTOR_LABEL_ORIENTATION = "labeling:all:connectorLabel:orientation";

		public const string TSI_LAYOUT_CONNECTOR_LABEL_REGION = "labeling:all:connectorLabel:region";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDInternalConstants()
			: base()
		{
		}
	}
}
