/*
 * Performs a breadth-first traversal of the graph held by the owning TraversalGraph and records,
 * in the NodeLabelTable held by the parent owner, each node's visit order and the edge through
 * which it was first reached. When no start node is set, every node of the graph is tried in turn
 * as a root, so all components are covered. When a start node is set, only the region reachable
 * from it is labeled. Prepare clears the table, so labels from an earlier run do not mix with new
 * ones. GetStatus reports missing owners or a start node that does not belong to the graph.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class BreadthFirstTraversal : GraphProcessor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BreadthFirstTraversal()
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			TraversalGraph traversalGraph = (TraversalGraph)this.GetOwner();
			NodeLabelTable nodeLabelTable = (NodeLabelTable)this.GetParentOwner();
			TSArrayList tsarrayList;
			// Example with components {A,B} and {C} and no start node: roots are A, B, C; A labels
			// A=1 and B=2, B is skipped as already visited, and C gets 3.
			if (traversalGraph.GetStartNode() == null)
			{
				TSArrayList.InitializeStatics();
				tsarrayList = new TSArrayList(traversalGraph.GetGraph().nodes());
			}
			else
			{
				tsarrayList = new TSArrayList(1);
				tsarrayList.add(traversalGraph.GetStartNode());
			}
			ObjectHashSet.InitializeClass();
			// One visited set is shared across all roots, so each node is labeled at most once
			// even when many roots reach it.
			Set visited = new ObjectHashSet(traversalGraph.GetGraph().numberOfNodes());
			// Indices start at 1 and keep rising across roots rather than restarting for each
			// component.
			int index = 1;
			bool reversed = traversalGraph.IsReversed();
			bool undirected = traversalGraph.IsUndirected();
			List nodes = nodeLabelTable.NodeList();
			Iterator iterator = tsarrayList.iterator();
			while (iterator.hasNext())
			{
				TSNode root = (TSNode)iterator.next();
				if (!visited.contains(root))
				{
					ObjectLinkedList queue = new ObjectLinkedList();
					((IDeque)queue).add(root);
					// Nodes are marked visited when enqueued, not when dequeued, so no node can
					// sit in the queue twice.
					visited.add(root);
					while (!((List)queue).isEmpty())
					{
						TSNode node = (TSNode)((IDeque)queue).removeFirst();
						nodes.add(node);
						nodeLabelTable.SetNodeIndex(node, index);
						index++;
						Iterator edgeIterator = node.outEdges().iterator();
						while (edgeIterator.hasNext())
						{
							TSEdge outEdge = (TSEdge)edgeIterator.next();
							// An out-edge is followed forward unless the traversal is reversed, in
							// which case it is followed only if the graph is undirected or the
							// edge's flag is set.
							if (!reversed || undirected || traversalGraph.GetEdgeFlag(outEdge))
							{
								TSNode targetNode = outEdge.getTargetNode();
								if (!visited.contains(targetNode))
								{
									visited.add(targetNode);
									((IDeque)queue).add(targetNode);
									// The first discovering edge becomes the parent edge; roots
									// never receive one here.
									nodeLabelTable.SetParentEdge(targetNode, outEdge);
								}
							}
						}
						edgeIterator = node.inEdges().iterator();
						while (edgeIterator.hasNext())
						{
							TSEdge inEdge = (TSEdge)edgeIterator.next();
							// Mirror of the out-edge rule: in-edges are followed backward when
							// reversed or undirected, or when flagged, so a flagged edge is
							// walkable both ways.
							if (reversed || undirected || traversalGraph.GetEdgeFlag(inEdge))
							{
								TSNode sourceNode = inEdge.getSourceNode();
								if (!visited.contains(sourceNode))
								{
									visited.add(sourceNode);
									((IDeque)queue).add(sourceNode);
									nodeLabelTable.SetParentEdge(sourceNode, inEdge);
								}
							}
						}
					}
				}
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			AlgorithmData owner = this.GetOwner();
			AlgorithmData parentOwner = this.GetParentOwner();
			// Status codes: 1 no owner, 3 no parent owner, 5 start node outside the graph or not
			// owned, 0 otherwise; a null start node is accepted.
			if (owner == null)
			{
				return 1;
			}
			if (parentOwner == null)
			{
				return 3;
			}
			TSNode tsnode = ((TraversalGraph)owner).GetStartNode();
			if (tsnode != null && (tsnode.getOwnerGraph() != ((TraversalGraph)owner).GetGraph() || !tsnode.isOwned()))
			{
				return 5;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			NodeLabelTable nodeLabelTable = (NodeLabelTable)this.GetParentOwner();
			nodeLabelTable.ClearAll();
		}

		protected internal override void Finish()
		{
		}
	}
}
