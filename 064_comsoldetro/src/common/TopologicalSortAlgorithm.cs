/*
 * Orders a graph's nodes so every edge points forward, using Kahn's method. Nodes with no incoming
 * edges seed the order, and a node joins once all its incoming edges come from nodes already
 * placed. When every node is placed, the result is marked acyclic and receives the order and
 * 1-based numbers; otherwise it is only marked not acyclic.
 */
using System.Runtime.CompilerServices;
using java.util;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.licensing;

namespace com.soldetro.common
{
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	public class TopologicalSortAlgorithm:GraphProcessor
	{

		private Map inDegrees;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TopologicalSortAlgorithm()
		{

			inDegrees = new TSHashMap();
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetInDegree(TSNode node)
		{
			return ((java.lang.Integer) inDegrees.get(node)).intValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetInDegree(TSNode node, int degree)
		{
			inDegrees.put(node, new java.lang.Integer(degree));
		}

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
			((AcyclicCheck) GetParentOwner()).Reset();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			TopologicalOrderSettings settings = (TopologicalOrderSettings) GetOwner();
			AcyclicCheck result = (AcyclicCheck) GetParentOwner();
			PrinoVan graph = settings.GetGraph();
			// Graphs of up to 16 nodes reuse the constructor's map. Its old entries do not matter,
			// because every node's degree is written below before any lookup.
			inDegrees = (graph.numberOfNodes() <= 16)?this.inDegrees:new TSHashMap(graph.numberOfNodes());
			TSArrayList.InitializeStatics();
			TSArrayList order = new TSArrayList(graph.numberOfNodes());
			Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode) nodeIterator.next();
				SetInDegree(node, node.inDegree());
				if (node.inDegree() == 0)
				{
					order.add(node);
				}
			}
			// The order list doubles as the work queue: the index walks forward while targets are
			// appended behind it.
			for (int index = 0; index < order.size(); index++)
			{
				TSNode node = (TSNode) order.get(index);
				Iterator edgeIterator = node.outEdges().iterator();
				while (edgeIterator.hasNext())
				{
					TSEdge edge = (TSEdge) edgeIterator.next();
					TSNode target = edge.getTargetNode();
					int degree = GetInDegree(target);
					// A stored degree of 1 means this edge is the target's last unplaced incoming
					// edge, so the target is appended instead of decremented. For example, A->B,
					// A->C and B->C yield A, B, C.
					if (degree == 1)
					{
						order.add(target);
					}
					else
					{
						SetInDegree(target, degree - 1);
					}
				}
			}
			// Nodes on a cycle never reach degree 1, which leaves the order shorter than the node
			// count.
			if (order.size() == graph.numberOfNodes())
			{
				result.SetAcyclic(true);
				result.GetNodeList().addAll(order);
				for (int number = 0; number < order.size(); number++)
				{
					TSNode node = (TSNode) order.get(number);
					result.SetNodeNumber(node, number + 1);
				}
			}
			else
			{
				result.SetAcyclic(false);
			}
			return 0;
		}

		protected internal override void Finish()
		{
		}
	}
}
