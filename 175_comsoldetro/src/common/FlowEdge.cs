/*
 * An arc of the flow network built over flipped segments. Each arc runs from a source segment to a
 * target segment and carries a cost, capacity, rank and priority, and it may point at a reverse
 * partner arc. Reconnect finds or creates that partner once every vertex is in the FlowNetwork,
 * and arcs order by cost, then rank.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[Implements(new string[] { "java.lang.Comparable" })]
	public sealed class FlowEdge : java.lang.Object, java.lang.Comparable
	{
		// Partner arc in the opposite direction; null when Reconnect found or made none.
		public FlowEdge reverse;

		public double cost;

		public double capacity;

		public FlowVertex vertex;

		public CoordinateEntry tag;

		public EditableSegment sourceNode;

		public EditableSegment targetNode;

		public int direction;

		public int kind;

		public int rank;

		public int priority;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowEdge()
		{
		}

		// When the target's start neighbor is this arc's own source, reverse is cleared, and if
		// the target has no reverse neighbor a new direction -1 arc from the end neighbor's vertex
		// takes this arc as its partner. Otherwise the start neighbor's vertex gives the partner:
		// its forward or backward arc if either targets the same segment, else a new direction 1
		// arc.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Reconnect(FlowNetwork network)
		{
			OrientedSegment start = targetNode.GetStartNeighbor();
			if (start == sourceNode)
			{
				reverse = (null);
				if (targetNode.GetReverseNeighbor() == null)
				{
					OrientedSegment end = targetNode.GetEndNeighbor();
					FlowVertex endVertex = network.GetVertex(end);
					FlowEdge edge = new FlowEdge();
					edge.cost = cost;
					edge.capacity = endVertex.level;
					edge.vertex = endVertex;
					edge.sourceNode = (EditableSegment)end;
					edge.targetNode = targetNode;
					edge.kind = 0;
					edge.rank = rank;
					edge.priority = endVertex.order;
					edge.reverse = this;
					edge.direction = -1;
					endVertex.arcs.add(edge);
				}
			}
			else
			{
				FlowVertex startVertex = network.GetVertex(start);
				if (startVertex.forwardArc.targetNode == targetNode)
				{
					reverse = (startVertex.forwardArc);
				}
				else if (startVertex.backwardArc.targetNode == targetNode)
				{
					reverse = (startVertex.backwardArc);
				}
				else
				{
					FlowEdge edge2 = new FlowEdge();
					edge2.cost = cost;
					edge2.capacity = startVertex.level;
					edge2.vertex = startVertex;
					edge2.sourceNode = (EditableSegment)start;
					edge2.targetNode = targetNode;
					edge2.kind = 0;
					edge2.rank = rank;
					edge2.priority = startVertex.order;
					edge2.reverse = null;
					reverse = (edge2);
					edge2.direction = 1;
					startVertex.arcs.add(edge2);
				}
			}
		}

		public void Reset()
		{
			vertex = null;
			tag = null;
			sourceNode = null;
			targetNode = null;
		}

		// Example: costs 4.0 and 4.0 with ranks 2 and 5 give -1; equal cost and equal rank give 0.
		public int compareTo(object obj)
		{
			FlowEdge other = (FlowEdge)obj;
			int result;
			if (other == this)
			{
				result = 0;
			}
			else if (cost > other.cost)
			{
				result = 1;
			}
			else if (cost < other.cost)
			{
				result = -1;
			}
			else if (rank < other.rank)
			{
				result = -1;
			}
			else if (rank > other.rank)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		[HideFromJava]
		int System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}
}
