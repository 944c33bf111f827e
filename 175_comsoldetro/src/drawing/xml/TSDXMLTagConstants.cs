/*
 * String constants for the element tag names of the drawing XML format, so readers and writers
 * share one spelling of each tag. Many come as a plural and singular pair, such as shapes and
 * shape, connectors and connector, or folders and folder. Because these are const fields, C#
 * copies each value into the code that uses it when that code is compiled, so changing a value
 * needs every user rebuilt. XML matches tag names as case-sensitive strings, so changing one also
 * changes the file format.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.drawing.xml
{
	[SourceFile("TSDXMLTagConstants.java")]
	public class TSDXMLTagConstants : Object
	{
		public const string SOURCE_CONNECTOR = "sourceConnector";

		public const string TARGET_CONNECTOR = "targetConnector";

		public const string RESOURCES = "resources";

		public const string SHAPES = "shapes";

		public const string SHAPE = "shape";

		public const string RECTANGLE_SHAPE = "rectangleShape";

		public const string POLYGON_SHAPE = "polygonShape";

		public const string OVAL_SHAPE = "ovalShape";

		public const string SHAPE_INNER_RECT = "innerRect";

		public const string POINT = "point";

		public const string TEMPLATE = "template";

		public const string SIZE = "size";

		public const string CENTER = "center";

		public const string CONSTANT_OFFSET = "constantOffset";

		public const string PROPORTIONAL_OFFSET = "proportionalOffset";

		public const string ORIGINAL_SIZE = "originalSize";

		public const string NODE_LABELS = "nodeLabels";

		public const string EDGE_LABELS = "edgeLabels";

		public const string CONNECTOR_LABELS = "connectorLabels";

		public const string LABEL = "label";

		public const string LABELS = "labels";

		/// <summary>
		/// TSNodeLabelXMLReader and TSNodeLabelXMLWriter pass the literal "nodeLabel" to setTagName
		/// rather than this constant, so a change here has to be made there as well.
		/// </summary>
		public const string NODE_LABEL = "nodeLabel";

		public const string EDGE_LABEL = "edgeLabel";

		public const string CONNECTOR_LABEL = "connectorLabel";

		public const string MARGINS = "margins";

		/// <summary>
		/// CONSTANT, PROPORTIONAL and ORIGINAL are distinct strings from the longer
		/// CONSTANT_OFFSET, PROPORTIONAL_OFFSET and ORIGINAL_SIZE tags, so the two sets can't stand
		/// in for each other.
		/// </summary>
		public const string CONSTANT = "constant";

		public const string PROPORTIONAL = "proportional";

		public const string ORIGINAL = "original";

		public const string BENDS = "bends";

		public const string COMPLEXITY = "complexity";

		public const string OFFSET = "offset";

		public const string DISTANCE_FROM_SOURCE = "distanceFromSource";

		public const string CONNECTORS = "connectors";

		public const string CONNECTOR = "connector";

		public const string SOURCE_CLIPPING = "sourceClipping";

		public const string TARGET_CLIPPING = "targetClipping";

		public const string NESTING_RELATIONS = "nestingRelations";

		public const string NESTING_RELATION = "nestingRelation";

		public const string META_EDGES = "metaEdges";

		public const string META_EDGE = "metaEdge";

		public const string HIDDEN_OBJECTS = "hiddenObjects";

		public const string HIDDEN = "hidden";

		public const string FOLDERS = "folders";

		public const string FOLDER = "folder";

		public const string EXPANDED = "expanded";

		public const string CALCULATED_MARGINS = "calculatedMargins";

		public const string NESTED_MARGINS = "nestedMargins";

		public const string ROOT_GRAPH = "rootGraph";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDXMLTagConstants()
		{
		}
	}
}
