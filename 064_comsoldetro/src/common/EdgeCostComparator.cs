/*
 * Orders spanning-tree candidate edges by ascending cost, as given by CostEdgeGraph.GetEdgeValue,
 * and breaks ties by edge ID so that different edges with equal cost still have a strict order.
 * SpanningTreeSolver.Compute creates one of these for each run to order its queue of candidate
 * edges.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using com.soldetro.graph;

namespace com.soldetro.common
{
	[Implements(new string[] { "java.util.Comparator" })]
	[SourceFile((string)null)]
	internal class EdgeCostComparator : java.lang.Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal CostEdgeGraph costModel;

		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SpanningTreeSolver owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EdgeCostComparator(SpanningTreeSolver solver, CostEdgeGraph costGraph)
		{
			owner = solver;
			costModel = costGraph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			TSEdge firstEdge = (TSEdge)first;
			TSEdge secondEdge = (TSEdge)second;
			int firstCost = costModel.GetEdgeValue(firstEdge);
			int secondCost = costModel.GetEdgeValue(secondEdge);
			if (firstCost < secondCost)
			{
				return -1;
			}
			if (firstCost > secondCost)
			{
				return 1;
			}
			// When costs are equal the edge ID decides. Costs 5 and 5 with IDs 3 and 7 return -1,
			// so the ID-3 edge sorts first. The method returns 0 only when both cost and ID match.
			if (firstEdge.getID() > secondEdge.getID())
			{
				return 1;
			}
			if (firstEdge.getID() < secondEdge.getID())
			{
				return -1;
			}
			return 0;
		}

		[HideFromJava]
		bool Comparator.equals(object other)
		{
			return equals(other);
		}
	}
}
