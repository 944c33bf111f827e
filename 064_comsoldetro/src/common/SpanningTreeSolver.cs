/*
 * Builds a minimum spanning tree over a CostEdgeGraph using Prim's algorithm and writes it into a
 * TreeResult. The owner supplies the graph and its edge costs, and the parent owner receives the
 * result. Prepare clears the result, Compute fills the treeEdges and totalCost fields, and Finish
 * copies those fields into the result, so the three must run in that order on the same instance.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile((string)null)]
	public class SpanningTreeSolver : GraphProcessor
	{
		public int totalCost;

		public Set treeEdges;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpanningTreeSolver()
		{
		}

		/// <summary>
		/// Returns 1 when there is no owner, 3 when there is an owner but no parent owner, and 0
		/// when both exist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int status = 0;
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			if (owner == null)
			{
				status = 1;
			}
			else if (parentOwner == null)
			{
				status = 3;
			}
			return status;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			TreeResult result = (TreeResult)GetParentOwner();
			PrinoVan prinoVan = result.GetGraph();
			result.GetEdges().clear();
			result.SetCost(0);
			if (prinoVan != null)
			{
				Iterator it = prinoVan.edges().iterator();
				while (true)
				{
					if (!it.hasNext())
					{
						break;
					}
					TSEdge edge = (TSEdge)it.next();
					result.SetSelected(edge, false);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			// Grows the tree from the first listed node. Each newly visited node adds its edges to
			// unvisited neighbours to the cost-ordered queue, and the cheapest edge that reaches a
			// new node joins the tree. Example: a triangle with A-B cost 1, B-C cost 2 and A-C
			// cost 4, started at A, takes A-B and then B-C, for a total of 3.
			CostEdgeGraph costGraph = (CostEdgeGraph)GetOwner();
			PrinoVan prinoVan = costGraph.GetGraph();
			totalCost = 0;
			if (prinoVan.numberOfNodes() > 0)
			{
				TSNode nextNode = (TSNode)prinoVan.nodes().get(0);
				ObjectHashSet visited = new ObjectHashSet();
				treeEdges = new ObjectHashSet();
				TSTreeSet queue = new TSTreeSet((java.util.Comparator)new EdgeCostComparator(this, costGraph));
				int done = 0;
				do
				{
					TSNode current = nextNode;
					((java.util.Set)visited).add((object)current);
					Iterator it = current.outAndInEdgeIterator();
					while (true)
					{
						if (!it.hasNext())
						{
							break;
						}
						TSEdge edge = (TSEdge)it.next();
						if (!((java.util.Set)visited).contains((object)edge.getOtherNode(current)))
						{
							queue.add((object)edge);
						}
					}
					if (queue.isEmpty())
					{
						done = 1;
						continue;
					}
					TSEdge cheapest;
					// Discards queued edges whose two ends have both been visited since the edge
					// was queued. If the queue runs out, the last edge popped may still be one of
					// these, and the final else branch below then ends the loop.
					do
					{
						cheapest = (TSEdge)queue.first();
						queue.remove((object)cheapest);
					}
					while (!queue.isEmpty() && (((java.util.Set)visited).contains((object)cheapest.getSourceNode()) && ((java.util.Set)visited).contains((object)cheapest.getTargetNode())));
					if (!((java.util.Set)visited).contains((object)cheapest.getSourceNode()))
					{
						nextNode = cheapest.getSourceNode();
						treeEdges.add((object)cheapest);
						totalCost += costGraph.GetEdgeValue(cheapest);
					}
					else if (!((java.util.Set)visited).contains((object)cheapest.getTargetNode()))
					{
						nextNode = cheapest.getTargetNode();
						treeEdges.add((object)cheapest);
						totalCost += costGraph.GetEdgeValue(cheapest);
					}
					else
					{
						done = 1;
					}
				}
				while (done == 0 && treeEdges.size() < prinoVan.numberOfNodes() - 1);
				// Fewer than n-1 edges means the graph is disconnected and has no spanning tree,
				// so the cost and the edge set are cleared. A graph with a single node gives zero
				// edges and a cost of 0.
				if (treeEdges.size() < prinoVan.numberOfNodes() - 1)
				{
					totalCost = 0;
					treeEdges.clear();
				}
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			TreeResult result = (TreeResult)GetParentOwner();
			CostEdgeGraph costGraph = (CostEdgeGraph)GetOwner();
			PrinoVan prinoVan = costGraph.GetGraph();
			((GraphAlgorithmData)result).Initialize(prinoVan);
			result.SetCost(totalCost);
			TSDList resultEdges = (TSDList)result.GetEdges();
			// Tree edges are added in the graph's own edge order, not in the order Compute
			// selected them.
			Iterator it = prinoVan.edges().iterator();
			while (true)
			{
				if (!it.hasNext())
				{
					break;
				}
				TSEdge edge = (TSEdge)it.next();
				if (treeEdges.contains((object)edge))
				{
					resultEdges.add((object)edge);
					result.SetSelected(edge, true);
				}
			}
		}
	}
}
