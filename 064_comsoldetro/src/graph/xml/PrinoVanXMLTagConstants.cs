/*
 * Holds the XML element names for graph managers, graphs, nodes, edges, child-graph relations and
 * attribute lists. It also inherits the general tag names from TSXMLTagConstants.
 */
using com.soldetro.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.graph.xml
{
	[SourceFile((string)null)]
	public class PrinoVanXMLTagConstants : com.soldetro.util.xml.TSXMLTagConstants
	{
		public const string GRAPH_MANAGER = "graphManager";

		public const string GRAPHS = "graphs";

		public const string GRAPH = "graph";

		public const string NODES = "nodes";

		public const string NODE = "node";

		public const string EDGES = "edges";

		public const string EDGE = "edge";

		public const string CHILD_GRAPH_RELATIONS = "childGraphRelations";

		public const string CHILD_GRAPH_RELATION = "childGraphRelation";

		public const string ATTRIBUTES = "attributes";

		/// <summary>
		/// The constructor does nothing; the class only carries constants.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrinoVanXMLTagConstants()
		{
		}
	}
}
