/*
 * Collects the nodes and edges reachable from a start node by walking outgoing edges, incoming
 * edges or both, within a depth limit. find records the current node and edge, lowers the
 * remaining depth, then hands each candidate edge to followEdgeIfNecessary, which filters it and
 * recurses back into find. Candidates are the node's out or in edges, its disconnected edges and,
 * if enabled, the graph manager's intergraph edges. A depth of -2 is never decremented and always
 * passes the depth checks, so it sets no limit. The visited test, the collect calls and the
 * findChildren, findParents and traverseIntergraph flags come from the base class.
 */
namespace com.soldetro.drawing
{
	public class TSDFindChildParent : com.soldetro.graph.TSFindChildParent
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSDFindChildParent(com.soldetro.graph.TSNode startNode, global::java.util.List newNodeList, global::java.util.List newEdgeList, long traversalDepth, int childOrParent, bool intergraph) : base(startNode, newNodeList, newEdgeList, traversalDepth, childOrParent, intergraph)
		{
		}


		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void find(com.soldetro.graph.TSEdge edge, com.soldetro.graph.TSNode node, long depth)
		{
			// Any negative depth other than -2 collects nothing. Example: a start depth of 1
			// collects the node, drops to 0 and follows its edges; neighbours are collected at 0,
			// drop to -1 and are not expanded.
			if (depth >= 0L || depth == -2L)
			{
				// A node reached a second time is not collected again, but the edge that reached
				// it still is.
				if (!hasVisitedNode(node))
				{
					collectNode(node);
				}
				collectEdge(edge);
				if (depth != -2L)
				{
					depth -= 1L;
				}
			}
			// Checked again after the decrement, so a node entered with depth 0 is collected but
			// its edges are not followed.
			if (depth >= 0L || depth == -2L)
			{
				global::java.util.Iterator edges;
				if (findChildren)
				{
					edges = node.outEdges().iterator();
					while (edges.hasNext())
					{
						followEdgeIfNecessary(node, (TSDEdge)edges.next(), true, depth);
					}
					// Disconnected edges are offered in both directions; followEdgeIfNecessary
					// keeps only those whose source (children) or target (parents) is this node.
					edges = node.disconnectedEdges().iterator();
					while (edges.hasNext())
					{
						followEdgeIfNecessary(node, (TSDEdge)edges.next(), true, depth);
					}
				}
				if (findParents)
				{
					edges = node.inEdges().iterator();
					while (edges.hasNext())
					{
						followEdgeIfNecessary(node, (TSDEdge)edges.next(), false, depth);
					}
					edges = node.disconnectedEdges().iterator();
					while (edges.hasNext())
					{
						followEdgeIfNecessary(node, (TSDEdge)edges.next(), false, depth);
					}
				}
				if (traverseIntergraph)
				{
					// Uses the start node's graph manager rather than the current node's, and
					// scans all of its intergraph edges for each expanded node.
					com.soldetro.graph.PrinoVanManager graphManager = startNode.getOwnerGraphManager();
					if ((object)graphManager != null && (object)graphManager.queryIntergraph() != null)
					{
						global::java.util.Iterator intergraphEdges = graphManager.intergraphEdges().iterator();
						while (intergraphEdges.hasNext())
						{
							TSDEdge intergraphEdge = (TSDEdge)intergraphEdges.next();
							if (findChildren && (object)intergraphEdge.getSourceNode() == (object)node)
							{
								followEdgeIfNecessary(node, intergraphEdge, true, depth);
							}
							if (findParents && (object)intergraphEdge.getTargetNode() == (object)node)
							{
								followEdgeIfNecessary(node, intergraphEdge, false, depth);
							}
						}
					}
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void followEdgeIfNecessary(com.soldetro.graph.TSNode node, TSDEdge edge, bool towardChildren, long depth)
		{
			int forward = towardChildren ? 1 : 0;
			if (edge.isMarked())
			{
				return;
			}
			com.soldetro.graph.TSNode fromNode;
			com.soldetro.graph.TSNode toNode;
			if (forward != 0)
			{
				fromNode = edge.getSourceNode();
				toNode = edge.getTargetNode();
			}
			else
			{
				fromNode = edge.getTargetNode();
				toNode = edge.getSourceNode();
			}
			// Skips edges with no far end, edges the hiding manager reports as not viewable, and
			// edges that do not leave this node in the requested direction.
			if ((object)toNode != null && com.soldetro.drawing.complexity.TSHidingManager.isEdgeViewable(edge) && (object)fromNode == (object)node)
			{
				// With a limited depth, visited nodes are entered again so their edges are
				// explored with the depth left on this path; with -2, a visited node only has the
				// edge collected, which stops recursion around cycles.
				if (!hasVisitedNode(toNode) || depth != -2L)
				{
					find(edge, toNode, depth);
				}
				else
				{
					collectEdge(edge);
				}
			}
		}
	}
}
