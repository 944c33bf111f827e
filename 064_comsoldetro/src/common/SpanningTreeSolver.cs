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
		/// Returns 1 when there is no owner, 3 when there is an owner but no parent owner, else 0.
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
			// Clears the previous result so a rerun does not mix old edges or cost with new ones.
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
					TSEdge tSEdge = (TSEdge)it.next();
					result.SetSelected(tSEdge, false);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			// Grows a tree from the first node, always taking the cheapest edge that reaches an
			// unvisited node (Prim's method).
			CostEdgeGraph costGraph = (CostEdgeGraph)GetOwner();
			PrinoVan prinoVan = costGraph.GetGraph();
			totalCost = 0;
			if (prinoVan.numberOfNodes() > 0)
			{
				TSNode tSNode = (TSNode)prinoVan.nodes().get(0);
				ObjectHashSet visited = new ObjectHashSet();
				treeEdges = new ObjectHashSet();
				TSTreeSet tSTreeSet = new TSTreeSet((java.util.Comparator)new EdgeCostComparator(this, costGraph));
				int done = 0;
				do
				{
					TSNode tSNode2 = tSNode;
					((java.util.Set)visited).add((object)tSNode2);
					Iterator it = tSNode2.outAndInEdgeIterator();
					while (true)
					{
						if (!it.hasNext())
						{
							break;
						}
						TSEdge tSEdge = (TSEdge)it.next();
						if (!((java.util.Set)visited).contains((object)tSEdge.getOtherNode(tSNode2)))
						{
							// Edges are queued only if they lead to an unvisited node, but the
							// queue can still hold edges whose far end was visited later; those
							// are skipped below.
							tSTreeSet.add((object)tSEdge);
						}
					}
					if (tSTreeSet.isEmpty())
					{
						done = 1;
						continue;
					}
					TSEdge tSEdge2;
					// Discards queued edges whose ends are both visited; the loop stops at the
					// last queued edge, which is then checked again below.
					do
					{
						tSEdge2 = (TSEdge)tSTreeSet.first();
						tSTreeSet.remove((object)tSEdge2);
					}
					while (!tSTreeSet.isEmpty() && (((java.util.Set)visited).contains((object)tSEdge2.getSourceNode()) && ((java.util.Set)visited).contains((object)tSEdge2.getTargetNode())));
					if (!((java.util.Set)visited).contains((object)tSEdge2.getSourceNode()))
					{
						tSNode = tSEdge2.getSourceNode();
						treeEdges.add((object)tSEdge2);
						totalCost += costGraph.GetEdgeValue(tSEdge2);
					}
					else if (!((java.util.Set)visited).contains((object)tSEdge2.getTargetNode()))
					{
						tSNode = tSEdge2.getTargetNode();
						treeEdges.add((object)tSEdge2);
						totalCost += costGraph.GetEdgeValue(tSEdge2);
					}
					else
					{
						// No remaining edge reaches a new node, so the graph is not connected from
						// the start node.
						done = 1;
					}
				}
				while (done == 0 && treeEdges.size() < prinoVan.numberOfNodes() - 1);
				// A partial tree (disconnected graph) is reported as no tree at all: cost 0 and no
				// edges.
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
			TSDList tSDList = (TSDList)result.GetEdges();
			// Iterating the graph's edges rather than treeEdges keeps the result list in graph
			// edge order.
			Iterator it = prinoVan.edges().iterator();
			while (true)
			{
				if (!it.hasNext())
				{
					break;
				}
				TSEdge tSEdge = (TSEdge)it.next();
				if (treeEdges.contains((object)tSEdge))
				{
					tSDList.add((object)tSEdge);
					result.SetSelected(tSEdge, true);
				}
			}
		}
	}
}
