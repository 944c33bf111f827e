/*
 * Temporarily orients every edge of a graph from lower to higher rank, runs the owner layout step
 * on that oriented graph, then restores the original directions. Execute assigns ranks per
 * connected component with a traversal from a chosen root, reverses each edge whose source rank
 * exceeds its target rank, calls the owner, and finally reverses the same edges again. The ranks
 * map and the settings field are shared state: AssignLayers must fill ranks before
 * CollectReversibleEdges reads them, and settings must be set before any ReverseEdge call. Because
 * ReverseEdge applied twice returns an edge to its former state, the recorded list is enough to
 * undo the change.
 */
namespace com.soldetro.common
{
	public class EdgeReverser : com.soldetro.common.OrthogonalConnectorRouter
	{
		/// <summary>
		/// Maps each node to a boxed Integer rank; filled by SetRank and unboxed by GetRank.
		/// </summary>
		private java.util.Map ranks;

		/// <summary>
		/// Taken from the owner's input in Execute; supplies label kinds and edge weight and cost
		/// for ReverseEdge.
		/// </summary>
		private com.soldetro.common.LayoutSettings2 settings;

		internal virtual void ReverseEdge(com.soldetro.drawing.TSDEdge edge)
		{
			// Label centers are saved before the endpoints change and written back at the end, so
			// the labels keep their positions after the reversal.
			java.util.List labels = edge.labels();
			com.soldetro.util.TSHashMap centers = new com.soldetro.util.TSHashMap();
			java.util.Iterator labelIter = labels.iterator();
			while (labelIter.hasNext())
			{
				com.soldetro.drawing.TSEdgeLabel label = (com.soldetro.drawing.TSEdgeLabel)labelIter.next();
				((java.util.Map)centers).put(label, label.getCenter());
				int kind = ((com.soldetro.common.LabelStore)settings.Options()).GetEdgeLabelKind(label);
				// Kinds 0 and 2 are exchanged so each label's kind follows the new direction; any
				// other kind is left as it is.
				if (kind == 0)
				{
					settings.Options().SetEdgeLabelKind(label, 2);
				}
				else if (kind == 2)
				{
					settings.Options().SetEdgeLabelKind(label, 0);
				}
			}
			com.soldetro.drawing.TSConnector sourceConnector = edge.getSourceConnector();
			com.soldetro.drawing.TSConnector targetConnector = edge.getTargetConnector();
			com.soldetro.drawing.TSDNode sourceNode = (com.soldetro.drawing.TSDNode)edge.getSourceNode();
			com.soldetro.drawing.TSDNode targetNode = (com.soldetro.drawing.TSDNode)edge.getTargetNode();
			java.util.List bendPoints = (java.util.List)(object)edge.bendPoints();
			// The bend points are reversed so the route runs from the new source to the new target
			// before it is passed to reroute.
			java.util.Collections.reverse((java.util.List)bendPoints);
			// Both clippings are copied before any setter runs, so the later swap uses the values
			// the edge had before the reversal.
			com.soldetro.drawing.TSClippingOffset sourceClipping = new com.soldetro.drawing.TSClippingOffset(edge.getSourceClipping());
			com.soldetro.drawing.TSClippingOffset targetClipping = new com.soldetro.drawing.TSClippingOffset(edge.getTargetClipping());
			edge.setSourceNode(targetNode);
			edge.setTargetNode(sourceNode);
			edge.setSourceConnector(targetConnector);
			edge.setTargetConnector(sourceConnector);
			edge.reroute((java.util.List)bendPoints);
			edge.setSourceClipping(targetClipping);
			edge.setTargetClipping(sourceClipping);
			// Weight and cost are exchanged; a second reversal exchanges them back.
			int weight = settings.GetEdgeWeight(edge);
			settings.SetEdgeWeight(edge, settings.GetEdgeCost(edge));
			settings.SetEdgeCost(edge, weight);
			java.util.Iterator centerIter = labels.iterator();
			while (centerIter.hasNext())
			{
				com.soldetro.drawing.TSEdgeLabel label = (com.soldetro.drawing.TSEdgeLabel)centerIter.next();
				label.setCenter((com.soldetro.drawing.geometry.TSConstPoint)((java.util.Map)centers).get(label));
			}
		}

		/// <summary>
		/// Reverses each edge whose source rank is strictly greater than its target rank and
		/// returns those edges in graph iteration order. For example, an edge from rank 3 to rank 1
		/// becomes an edge from rank 1 to rank 3, while an edge between two nodes of equal rank is
		/// left alone. Every endpoint must already have a rank, since GetRank unboxes the stored
		/// value.
		/// </summary>
		internal virtual java.util.List CollectReversibleEdges(com.soldetro.drawing.TSDGraph graph)
		{
			com.soldetro.util.TSArrayList reversed = new com.soldetro.util.TSArrayList(graph.numberOfEdges());
			java.util.Iterator edgeIter = graph.edges().iterator();
			while (edgeIter.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIter.next();
				if (GetRank(edge.getSourceNode()) > GetRank(edge.getTargetNode()))
				{
					ReverseEdge(edge);
					((java.util.List)reversed).add(edge);
				}
			}
			return reversed;
		}

		/// <summary>
		/// A clustering pass with the graph as source and a collector as sink yields the components
		/// as node lists. Each component is traversed from its own root, with edges treated as
		/// undirected, and every node in it gets the index that the traversal recorded for it. The
		/// preferred root is used only in the component that contains it; every other component
		/// gets a root from PickRoot.
		/// </summary>
		internal virtual void AssignLayers(com.soldetro.drawing.TSDGraph graph, com.soldetro.drawing.TSDNode preferredRoot)
		{
			com.soldetro.common.ClusterLayoutPass pass = new com.soldetro.common.ClusterLayoutPass();
			((com.soldetro.common.LayoutPipeline)pass).SetSource((com.soldetro.common.IStepInput)new com.soldetro.common.GraphWrapper(graph));
			com.soldetro.common.CollectorStage collector = new com.soldetro.common.CollectorStage();
			((com.soldetro.common.LayoutPipeline)pass).SetSink((com.soldetro.common.IStepInput)collector);
			((com.soldetro.common.LayoutPipeline)pass).Run();
			java.util.Iterator componentIter = collector.GetComponents().iterator();
			while (componentIter.hasNext())
			{
				java.util.List component = (java.util.List)componentIter.next();
				com.soldetro.drawing.TSDNode root = preferredRoot;
				if (preferredRoot == null || !component.contains(preferredRoot))
				{
					root = PickRoot(component);
				}
				// A new traversal and output table are created for each component, so one
				// component's results never carry into the next.
				com.soldetro.common.BreadthFirstTraversal traversal = new com.soldetro.common.BreadthFirstTraversal();
				com.soldetro.common.TraversalGraph input = new com.soldetro.common.TraversalGraph(graph);
				com.soldetro.common.NodeLabelTable output = new com.soldetro.common.NodeLabelTable(graph.numberOfNodes());
				input.SetStartNode(root);
				input.SetUndirected(true);
				traversal.SetOwner(input);
				traversal.SetParentOwner(output);
				traversal.Run();
				java.util.Iterator nodeIter = component.iterator();
				while (nodeIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIter.next();
					SetRank(node, output.GetNodeIndex(node));
				}
			}
		}

		internal virtual void SetRank(com.soldetro.drawing.TSDNode node, int rank)
		{
			ranks.put(node, new java.lang.Integer(rank));
		}

		internal virtual int GetRank(com.soldetro.graph.TSNode node)
		{
			return ((java.lang.Integer)ranks.get(node)).intValue();
		}

		/// <summary>
		/// Returns the node with the largest degree. The strict comparison keeps the first of any
		/// tie: for degrees 2, 5, 5 the first node of degree 5 wins. An empty list returns null.
		/// </summary>
		internal virtual com.soldetro.drawing.TSDNode PickRoot(java.util.List nodes)
		{
			int maxDegree = -1;
			com.soldetro.drawing.TSDNode best = null;
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIter.next();
				if (node.degree() > maxDegree)
				{
					best = node;
					maxDegree = node.degree();
				}
			}
			return best;
		}

		public EdgeReverser() : base()
		{
			ranks = new com.soldetro.util.TSHashMap();
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// The order matters: ranks, then the reversals, then handing the graph to settings and
		/// running the owner, then undoing the reversals in the recorded list.
		/// </summary>
		protected internal override void Execute()
		{
			com.soldetro.common.LayoutContext4 context = (com.soldetro.common.LayoutContext4)(object)GetInput();
			com.soldetro.drawing.TSDGraph graph = context.Graph();
			com.soldetro.common.OrthogonalConnectorRouter owner = context.GetOwner();
			// The settings must be stored before CollectReversibleEdges, because ReverseEdge reads
			// them.
			settings = (com.soldetro.common.LayoutSettings2)(object)owner.GetInput();
			AssignLayers(graph, context.GetNode());
			java.util.List reversed = CollectReversibleEdges(graph);
			settings.Graph(graph);
			owner.RunStep();
			java.util.Iterator edgeIter = reversed.iterator();
			while (edgeIter.hasNext())
			{
				ReverseEdge((com.soldetro.drawing.TSDEdge)edgeIter.next());
			}
		}
	}
}
