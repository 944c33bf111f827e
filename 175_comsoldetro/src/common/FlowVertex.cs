/*
 * Represents one flipped segment as a flow network vertex: its cross coordinate (level), its span
 * from low to high coordinate, and its order. The constructor makes a forward arc toward the
 * start-side neighbor and a backward arc toward the reverse neighbor, and on a path segment falls
 * back to the path's ports when a neighbor is missing. FlowNetwork later calls UpdateArcs to pair
 * those arcs and AddArc to hang extra arcs on the vertex. Release detaches everything when the
 * network is cleared.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.util;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[Implements(new string[] { "java.lang.Comparable" })]
	public sealed class FlowVertex : java.lang.Object, java.lang.Comparable
	{
		public EditableSegment node;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public double level;

		public FlowEdge forwardArc;

		public FlowEdge backwardArc;

		public TSTreeSet arcs;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public int order;

		public double offset;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public double lowerBound;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public double upperBound;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FlowVertex(EditableSegment segment)
		{
			lowerBound = segment.GetLowCoord();
			upperBound = segment.GetHighCoord();
			level = segment.GetCrossCoord();
			order = segment.GetOrder();
			node = segment;
			OrientedSegment start = segment.GetStartSideNeighbor();
			OrientedSegment end = segment.GetReverseNeighbor();
			// A direction stays 0 for a missing neighbor and is decided before the port fallback
			// below, so a port never sets one.
			int startDirection = 0;
			int endDirection = 0;
			int pointsRight = (segment.GetOrientation().GetOrdinal() == 1) ? 1 : 0;
			if (start != null)
			{
				// Example: a segment of ordinal 1 with a start neighbor of ordinal 0 gives 1 == 1,
				// so the start direction is -1; the same pair would give an end direction of 1
				// below.
				if (pointsRight == ((start.GetOrientation().GetOrdinal() != 0) ? 0 : 1))
				{
					startDirection = -1;
				}
				else
				{
					startDirection = 1;
				}
			}
			if (end != null)
			{
				if (pointsRight == ((end.GetOrientation().GetOrdinal() != 0) ? 0 : 1))
				{
					endDirection = 1;
				}
				else
				{
					endDirection = -1;
				}
			}
			if (segment.GetEndpointPair().IsPolygon())
			{
				TBox box = (TBox)segment.GetEndpointPair();
				if (segment.GetOrientation() == Direction.Right)
				{
					// Orientations other than Right and Left leave offset at 0.
					offset = -box.Environment;
				}
				else if (segment.GetOrientation() == Direction.Left)
				{
					offset = box.Environment;
				}
			}
			else
			{
				offset = 0.0;
				RoutedPath path = (RoutedPath)segment.GetEndpointPair();
				// Ordinal 3 uses the ports the other way round from ordinal 1; other ordinals get
				// no fallback.
				if (segment.GetOrientation().GetOrdinal() == 1)
				{
					if (start == null)
					{
						start = path.GetStartPort();
					}
					if (end == null)
					{
						end = path.GetEndPort();
					}
				}
				else if (segment.GetOrientation().GetOrdinal() == 3)
				{
					if (start == null)
					{
						start = path.GetEndPort();
					}
					if (end == null)
					{
						end = path.GetStartPort();
					}
				}
			}
			arcs = new TSTreeSet();
			forwardArc = new FlowEdge();
			backwardArc = new FlowEdge();
			forwardArc.cost = lowerBound;
			forwardArc.capacity = level;
			forwardArc.vertex = this;
			forwardArc.reverse = null;
			forwardArc.tag = null;
			forwardArc.sourceNode = segment;
			forwardArc.targetNode = (EditableSegment)start;
			forwardArc.direction = startDirection;
			forwardArc.kind = 1;
			// start and end are dereferenced here, so by now each must be a neighbor or a port.
			forwardArc.rank = start.GetOrder();
			forwardArc.priority = order;
			backwardArc.cost = upperBound;
			backwardArc.capacity = level;
			backwardArc.vertex = this;
			backwardArc.reverse = null;
			backwardArc.tag = null;
			backwardArc.sourceNode = segment;
			backwardArc.targetNode = (EditableSegment)end;
			backwardArc.direction = endDirection;
			backwardArc.kind = -1;
			backwardArc.rank = end.GetOrder();
			backwardArc.priority = order;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Release()
		{
			if (forwardArc != null)
			{
				forwardArc.Reset();
				forwardArc = null;
			}
			if (backwardArc != null)
			{
				backwardArc.Reset();
				backwardArc = null;
			}
			// After this the vertex can't be reused, since arcs and node are null.
			arcs.clear();
			arcs = null;
			node = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void UpdateArcs(FlowNetwork network)
		{
			forwardArc.Reconnect(network);
			backwardArc.Reconnect(network);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowEdge AddArc(EditableSegment segment)
		{
			FlowEdge edge = new FlowEdge();
			edge.cost = segment.GetCrossCoord();
			edge.capacity = level;
			edge.vertex = this;
			edge.tag = (null);
			edge.sourceNode = node;
			edge.targetNode = segment;
			edge.rank = segment.GetOrder();
			edge.priority = order;
			edge.kind = 0;
			edge.reverse = (null);
			if (segment.GetStartNeighbor() == node)
			{
				edge.direction = 1;
			}
			else
			{
				edge.direction = -1;
			}
			arcs.add(edge);
			return edge;
		}

		// Orders by level, then by order; e.g. equal levels with orders 3 and 1 give 1.
		public int compareTo(object obj)
		{
			FlowVertex other = (FlowVertex)obj;
			if (other != this)
			{
				if (level > other.level)
				{
					return 1;
				}
				if (level < other.level)
				{
					return -1;
				}
				if (order > other.order)
				{
					return 1;
				}
				if (order < other.order)
				{
					return -1;
				}
			}
			return 0;
		}

		[HideFromJava]
		int System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}
}
