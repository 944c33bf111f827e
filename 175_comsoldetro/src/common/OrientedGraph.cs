/*
 * Extends the base graph class so that the nodes and edges it creates are LayoutNode2 and
 * LayoutEdge, whose payloads carry cross-axis limits. AdjustEdgeDirection compares those limits at
 * an edge's two endpoints and, when needed, calls ReverseEdge. ReverseEdge flips the payload and
 * swaps the source and target nodes in place. UpdateNodes copies each node's originX into its
 * payload as the original start.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	[Serializable]
	public sealed class OrientedGraph : PrinoVan
	{
		private static bool debug;

		private LayoutGraph layoutGraph;

		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureLoaded()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateNodes()
		{
			java.util.Iterator enumerator = this.nodes().iterator();
			while (true)
			{
				if (!enumerator.hasNext())
				{
					break;
				}

				LayoutNode2 node = (LayoutNode2)enumerator.next();
				node.GetPayload().SetOriginalStart(node.originX);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutEdge ReverseEdge(LayoutEdge edge)
		{
			// The edge object keeps its identity; flipping the payload keeps its data consistent
			// with the swapped ends.
			edge.GetPayload().Flip();
			TSNode sourceNode = edge.getSourceNode();
			TSNode targetNode = edge.getTargetNode();
			edge.setSourceNode(targetNode);
			edge.setTargetNode(sourceNode);
			return edge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedGraph(LayoutGraph graph)
		{
			this.layoutGraph = graph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsSourceRightOfTarget(LayoutEdge edge)
		{
			// True when the source's low limit lies beyond the target's high limit on the cross
			// coordinate, so the two ranges do not overlap and the source is on the high side.
			return edge.GetSourceLayoutNode().GetPayload().GetLowLimit().GetCrossCoord() > edge.GetTargetLayoutNode().GetPayload().GetHighLimit().GetCrossCoord();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsTargetRightOfSource(LayoutEdge edge)
		{
			// True whenever the source's high limit exceeds the target's low limit, which also
			// holds when the ranges overlap.
			return edge.GetSourceLayoutNode().GetPayload().GetHighLimit().GetCrossCoord() > edge.GetTargetLayoutNode().GetPayload().GetLowLimit().GetCrossCoord();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			return base.clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSNode newNode()
		{
			return new LayoutNode2();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSEdge newEdge()
		{
			return new LayoutEdge();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AdjustEdgeDirection(LayoutEdge edge)
		{
			// Each gap runs from one endpoint's high value to the other's low value, one gap per
			// direction. They decide only the case where the source lies beyond the target.
			double forwardGap = (double)(edge.GetTargetLayoutNode().GetPayload().GetHighValue() - ((LimitRange)edge.GetSourceLayoutNode().GetPayload()).GetLowValue());
			double backwardGap = (double)(edge.GetSourceLayoutNode().GetPayload().GetHighValue() - ((LimitRange)edge.GetTargetLayoutNode().GetPayload()).GetLowValue());
			// Example: with IsTargetRightOfSource false and IsSourceRightOfTarget true, forwardGap
			// 2 and backwardGap 5 reverse the edge, while 5 and 2 leave it unchanged.
			if (this.IsTargetRightOfSource(edge) || (this.IsSourceRightOfTarget(edge) && forwardGap < backwardGap))
			{
				this.ReverseEdge(edge);
			}
		}

		static OrientedGraph()
		{
			OrientedGraph.debug = TSSystem.isDebugLevelOn(3);
		}
	}
}
