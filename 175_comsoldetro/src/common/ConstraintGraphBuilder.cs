/*
 * Builds ordering constraints between segments on one axis and collects them as edges of a graph
 * over the axis group's nodes. ApplyOrdering keeps the segments on the group's axis, sorts them by
 * start and has OrderingFactory build an ordering graph over them. When the route filter rejects a
 * segment or the constraint system refuses a pair joined by an edge, AddReachabilityEdges uses
 * interval sweeps in CollectCovered to link segments directly across the blocked stretch, then
 * drops the unpairable edges. The remaining edges are copied by node value into the graph returned
 * by GetResultGraph.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	/// <summary>
	/// Orders segments by ascending low coordinate; segments with equal low coordinates compare as
	/// equal.
	/// </summary>
	internal class YOrderComparer : java.lang.Object, java.util.Comparator
	{
		internal ConstraintGraphBuilder owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		internal YOrderComparer(ConstraintGraphBuilder builder)
		{
			owner = builder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object a, object b)
		{
			EditableSegment first = (EditableSegment)a;
			EditableSegment second = (EditableSegment)b;
			if (first.GetLowCoord() != second.GetLowCoord())
			{
				if (first.GetLowCoord() < second.GetLowCoord())
				{
					return -1;
				}
				return 1;
			}
			return 0;
		}

		bool java.util.Comparator.equals(object obj)
		{
			return base.equals(obj);
		}
	}

	public class ConstraintGraphBuilder : java.lang.Object
	{
		private AxisGroup axisGroup;

		private CollectionGraph resultGraph;

		private ConstraintSystem constraintSystem;

		private IRouteFilter routeFilter;

		private bool strictOrdering;

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		private void CopyEdges(CollectionGraph graph)
		{
			foreach (com.soldetro.graph.TSEdge item in graph.edges())
			{
				object source = ((DataNode)item.getSourceNode()).GetValue();
				object target = ((DataNode)item.getTargetNode()).GetValue();
				resultGraph.addEdge((com.soldetro.graph.TSNode)resultGraph.GetNodeFor(source), (com.soldetro.graph.TSNode)resultGraph.GetNodeFor(target));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddReachabilityEdges(CollectionGraph graph, java.util.List segments)
		{
			// The edge count of this second ordering over the same segments only sizes the pair
			// set further down.
			CollectionGraph orderingGraph = OrderingFactory.SortNodes(segments, true, strictOrdering);
			com.soldetro.util.TSHashMap nodeByValue = new com.soldetro.util.TSHashMap(segments.size());
			com.soldetro.util.TSHashMap incoming = new com.soldetro.util.TSHashMap();
			com.soldetro.util.TSHashMap outgoing = new com.soldetro.util.TSHashMap();
			foreach (DataNode node in graph.nodes())
			{
				nodeByValue.put(node.GetValue(), node);
			}
			java.util.Iterator segmentIterator = segments.iterator();
			while (segmentIterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)segmentIterator.next();
				DataNode segmentNode = (DataNode)nodeByValue.get(segment);
				// The scan stops at the first out-edge whose target cannot pair with this segment;
				// the outgoing side is skipped only when every out-edge pairs and the filter
				// rejects the segment.
				int blocked = 0;
				java.util.Iterator outIterator = segmentNode.outEdges().iterator();
				while (outIterator.hasNext() && blocked == 0)
				{
					com.soldetro.graph.TSEdge outEdge = (com.soldetro.graph.TSEdge)outIterator.next();
					DataNode targetNode = (DataNode)outEdge.getTargetNode();
					EditableSegment targetSegment = (EditableSegment)targetNode.GetValue();
					blocked = (CanPair(segment, targetSegment) ? 0 : 1);
				}
				if (blocked != 0 || IsAccepted(segment))
				{
					// HasBlockingEdge must hold before CollectCovered, because BuildIntervals
					// reads the first blocking neighbour without checking that one exists.
					if (HasBlockingEdge(nodeByValue, segment, true))
					{
						java.util.List covered = CollectCovered(segment, nodeByValue, true);
						if (covered != null && covered.size() > 0)
						{
							outgoing.put(nodeByValue.get(segment), covered);
						}
					}
				}
				blocked = 0;
				java.util.Iterator inIterator = segmentNode.inEdges().iterator();
				while (inIterator.hasNext() && blocked == 0)
				{
					com.soldetro.graph.TSEdge inEdge = (com.soldetro.graph.TSEdge)inIterator.next();
					DataNode sourceNode = (DataNode)inEdge.getSourceNode();
					EditableSegment sourceSegment = (EditableSegment)sourceNode.GetValue();
					blocked = (CanPair(sourceSegment, segment) ? 0 : 1);
				}
				if (blocked == 0 && !IsAccepted(segment))
				{
					continue;
				}
				if (HasBlockingEdge(nodeByValue, segment, false))
				{
					java.util.List covered = CollectCovered(segment, nodeByValue, false);
					if (covered != null && covered.size() > 0)
					{
						incoming.put(nodeByValue.get(segment), covered);
					}
				}
			}
			// Unpairable edges are removed only after every covered list is gathered, since
			// CollectCovered walks the graph's edges, unpairable ones included, to reach segments
			// beyond them.
			com.soldetro.util.TSArrayList removable = new com.soldetro.util.TSArrayList();
			foreach (com.soldetro.graph.TSEdge edge in graph.edges())
			{
				if (IsRemovable(edge))
				{
					removable.add(edge);
				}
			}
			java.util.Iterator removeIterator = removable.iterator();
			while (removeIterator.hasNext())
			{
				com.soldetro.graph.TSEdge removedEdge = (com.soldetro.graph.TSEdge)removeIterator.next();
				graph.remove(removedEdge);
			}
			NodeSet.EnsureInitialized();
			// Holds every (source, target) node pair already joined, so each gathered link is
			// added at most once and never duplicates a surviving edge.
			NodeSet existingPairs = new NodeSet(orderingGraph.numberOfEdges());
			java.util.Iterator edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				com.soldetro.graph.TSEdge existingEdge = (com.soldetro.graph.TSEdge)edgeIterator.next();
				com.soldetro.util.TSPair pair = new com.soldetro.util.TSPair(existingEdge.getSourceNode(), existingEdge.getTargetNode());
				existingPairs.add(pair);
			}
			foreach (DataNode node in graph.nodes())
			{
				java.util.List targets = (java.util.List)outgoing.get(node);
				if (targets != null)
				{
					java.util.Iterator targetIterator = targets.iterator();
					while (targetIterator.hasNext())
					{
						com.soldetro.graph.TSNode targetNode = (com.soldetro.graph.TSNode)targetIterator.next();
						com.soldetro.util.TSPair outPair = new com.soldetro.util.TSPair(node, targetNode);
						if (!existingPairs.contains(outPair))
						{
							existingPairs.add(outPair);
							graph.addEdge(node, targetNode);
						}
					}
				}
				targets = (java.util.List)incoming.get(node);
				if (targets == null)
				{
					continue;
				}
				java.util.Iterator sourceIterator = targets.iterator();
				while (sourceIterator.hasNext())
				{
					com.soldetro.graph.TSNode sourceNode = (com.soldetro.graph.TSNode)sourceIterator.next();
					com.soldetro.util.TSPair inPair = new com.soldetro.util.TSPair(sourceNode, node);
					if (!existingPairs.contains(inPair))
					{
						existingPairs.add(inPair);
						graph.addEdge(sourceNode, node);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.util.List CollectCovered(EditableSegment segment, java.util.Map nodeMap, bool forward)
		{
			com.soldetro.util.TSArrayList result = new com.soldetro.util.TSArrayList();
			// Forward walks take pending segments in start order, backward walks in end order.
			com.soldetro.util.TSTreeSet queue = (!forward ? new com.soldetro.util.TSTreeSet(OrientedSegment.EndComparer) : new com.soldetro.util.TSTreeSet(OrientedSegment.StartComparer));
			com.soldetro.util.TSTreeSet intervals = BuildIntervals(segment, nodeMap, forward);
			IntervalEndpoint lowest = (IntervalEndpoint)intervals.first();
			IntervalEndpoint highest = (IntervalEndpoint)intervals.last();
			if (!intervals.isEmpty() && !IsAlternating(intervals))
			{
				BuildIntervals(segment, nodeMap, forward);
			}
			queue.add(segment);
			// The walk stops once nothing is pending or the coverage has been cut away entirely.
			while (!queue.isEmpty() && !intervals.isEmpty())
			{
				EditableSegment current = (EditableSegment)queue.first();
				queue.remove(current);
				if (current != segment && CanPair(segment, current))
				{
					// The query bounds use the flag pairs that sort outermost at their value: an
					// open end sorts before everything at the low coordinate and an open start
					// after everything at the high one, so subSet also picks up endpoints lying
					// exactly at current's ends. Added to the coverage, the same objects bound a
					// cut-out gap.
					IntervalEndpoint start = new IntervalEndpoint(current.GetLowCoord(), false, false);
					IntervalEndpoint end = new IntervalEndpoint(current.GetHighCoord(), true, false);
					int accepted = (IsAccepted(current) ? 1 : 0);
					if (!lowest.IsAfter(end) && !start.IsAfter(highest))
					{
						com.soldetro.util.TSTreeSet sortedSet = intervals.subSet(start, end);
						if (sortedSet.isEmpty())
						{
							// No endpoint falls within current, so it lies in a gap or inside one
							// interval; the next endpoint being an end means the latter. Example:
							// coverage [0,10] and current [3,5] give an empty subset and next
							// endpoint the end at 10, so current is collected and, if accepted,
							// the coverage becomes [0,3) and (5,10].
							if (lowest.IsBefore(start) && !highest.IsBefore(end))
							{
								sortedSet = intervals.tailSet(end);
								if (!sortedSet.isEmpty() && !((IntervalEndpoint)sortedSet.first()).IsStart())
								{
									if (accepted != 0)
									{
										intervals.add(start);
										intervals.add(end);
									}
									result.add(nodeMap.get(current));
								}
							}
						}
						else
						{
							// Current is collected only when every endpoint inside its range is
							// closed, meaning it came from BuildIntervals and not from a cut by an
							// earlier accepted segment.
							int allClosed = 1;
							java.util.Iterator iterator = sortedSet.iterator();
							while (allClosed != 0 && iterator.hasNext())
							{
								allClosed = (((IntervalEndpoint)iterator.next()).IsClosed() ? 1 : 0);
							}
							if (allClosed != 0)
							{
								result.add(nodeMap.get(current));
							}
							// An accepted segment removes the endpoints it spans and seals the
							// coverage at its borders: an open end at its low coordinate if it
							// began inside an interval, and an open start at its high coordinate
							// if an interval continues past it.
							if (accepted != 0)
							{
								IntervalEndpoint first = (IntervalEndpoint)sortedSet.first();
								IntervalEndpoint last = (IntervalEndpoint)sortedSet.last();
								java.util.ArrayList elements = new com.soldetro.util.TSArrayList((java.util.Collection)sortedSet);
								intervals.removeAll(elements);
								if (!first.IsStart())
								{
									intervals.add(start);
								}
								if (last.IsStart())
								{
									intervals.add(end);
								}
							}
						}
					}
					if (accepted != 0 && !intervals.isEmpty())
					{
						lowest = (IntervalEndpoint)intervals.first();
						highest = (IntervalEndpoint)intervals.last();
					}
				}
				DataNode currentNode = (DataNode)nodeMap.get(current);
				// Neighbours are queued whether or not current was collected, so the walk passes
				// through segments that do not pair.
				java.util.Iterator neighborEdgeIterator = (forward ? currentNode.outEdges().iterator() : currentNode.inEdges().iterator());
				while (neighborEdgeIterator.hasNext())
				{
					com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)neighborEdgeIterator.next();
					object o = (forward ? edge.getTargetNode() : edge.getSourceNode());
					queue.add(((DataNode)o).GetValue());
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsAccepted(OrientedSegment segment)
		{
			return routeFilter.Accepts(constraintSystem, segment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPair(OrientedSegment first, OrientedSegment second)
		{
			return constraintSystem.CanAddPair(first, second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsRemovable(com.soldetro.graph.TSEdge edge)
		{
			EditableSegment source = (EditableSegment)((DataNode)edge.getSourceNode()).GetValue();
			EditableSegment target = (EditableSegment)((DataNode)edge.getTargetNode()).GetValue();
			return !CanPair(source, target);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsAlternating(com.soldetro.util.TSTreeSet intervals)
		{
			int alternating = 1;
			int expectStart = 1;
			java.util.Iterator iterator = intervals.tailSet(intervals.first()).iterator();
			while (alternating != 0 && iterator.hasNext())
			{
				alternating = ((expectStart == ((((IntervalEndpoint)iterator.next()).IsStart() ? 1 : 0)) ? 1 : 0));
				expectStart = ((expectStart == 0) ? 1 : 0);
			}
			return alternating != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasBlockingEdge(java.util.Map nodeMap, EditableSegment segment, bool forward)
		{
			int blocking = 0;
			java.util.Iterator iterator = (forward ? ((com.soldetro.graph.TSNode)nodeMap.get(segment)).outEdges().iterator() : ((com.soldetro.graph.TSNode)nodeMap.get(segment)).inEdges().iterator());
			while (blocking == 0 && iterator.hasNext())
			{
				com.soldetro.graph.TSEdge e = (com.soldetro.graph.TSEdge)iterator.next();
				blocking = (IsBlocking(e) ? 1 : 0);
			}
			return blocking != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasUnpairedEdge(CollectionGraph graph)
		{
			int unpaired = 0;
			java.util.Iterator iterator = graph.edges().iterator();
			while (unpaired == 0 && iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				unpaired = (CanPair((EditableSegment)((DataNode)edge.getSourceNode()).GetValue(), (EditableSegment)((DataNode)edge.getTargetNode()).GetValue()) ? 0 : 1);
			}
			return unpaired != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.soldetro.util.TSTreeSet BuildIntervals(EditableSegment segment, java.util.Map nodeMap, bool forward)
		{
			com.soldetro.util.TSTreeSet result = new com.soldetro.util.TSTreeSet();
			com.soldetro.util.TSArrayList neighbors = new com.soldetro.util.TSArrayList();
			DataNode node = (DataNode)nodeMap.get(segment);
			java.util.Iterator iterator = (forward ? node.outEdges().iterator() : node.inEdges().iterator());
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				if (!IsBlocking(edge))
				{
					continue;
				}
				object o = (forward ? ((DataNode)edge.getTargetNode()).GetValue() : ((DataNode)edge.getSourceNode()).GetValue());
				EditableSegment neighbor = (EditableSegment)o;
				neighbors.add(neighbor);
			}
			com.soldetro.util.TSSort.sort(neighbors, new YOrderComparer(this));
			java.util.Iterator neighborIterator = neighbors.iterator();
			EditableSegment current = (EditableSegment)neighborIterator.next();
			EditableSegment previous = current;
			result.add(new IntervalEndpoint(java.lang.Math.max(current.GetLowCoord(), segment.GetLowCoord()), true, true));
			while (neighborIterator.hasNext())
			{
				current = (EditableSegment)neighborIterator.next();
				// A neighbour that starts at or before the highest end seen so far is merged
				// into the same interval.
				if (current.GetLowCoord() > previous.GetHighCoord())
				{
					result.add(new IntervalEndpoint(previous.GetHighCoord(), false, true));
					result.add(new IntervalEndpoint(current.GetLowCoord(), true, true));
				}
				// previous keeps the neighbour with the highest end so far, so a range nested
				// inside a longer one does not end the interval early.
				if (current.GetHighCoord() > previous.GetHighCoord())
				{
					previous = current;
				}
			}
			result.add(new IntervalEndpoint(java.lang.Math.min(previous.GetHighCoord(), segment.GetHighCoord()), false, true));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsBlocking(com.soldetro.graph.TSEdge edge)
		{
			EditableSegment source = (EditableSegment)((DataNode)edge.getSourceNode()).GetValue();
			EditableSegment target = (EditableSegment)((DataNode)edge.getTargetNode()).GetValue();
			return !(IsAccepted(source) && IsAccepted(target) && CanPair(source, target));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CollectionGraph BuildSegmentGraph(java.util.List segments)
		{
			com.soldetro.util.TSArrayList axisSegments = new com.soldetro.util.TSArrayList();
			java.util.Iterator iterator = segments.iterator();
			while (iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				if (segment.GetOrientationNode() == axisGroup.GetAxis())
				{
					axisSegments.add(segment);
				}
			}
			com.soldetro.util.TSSort.sort(axisSegments, OrientedSegment.StartComparer);
			CollectionGraph graph = OrderingFactory.SortNodes(axisSegments, false, strictOrdering);
			if (HasRejectedSegment(axisSegments) || HasUnpairedEdge(graph))
			{
				AddReachabilityEdges(graph, axisSegments);
			}
			return graph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasRejectedSegment(java.util.List segments)
		{
			int rejected = 0;
			java.util.Iterator iterator = segments.iterator();
			while (rejected == 0 && iterator.hasNext())
			{
				EditableSegment segment = (EditableSegment)iterator.next();
				rejected = (IsAccepted(segment) ? 0 : 1);
			}
			return rejected != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public ConstraintGraphBuilder(ConstraintSystem system, IRouteFilter filter, AxisGroup group, bool strict)
		{
			strictOrdering = strict;
			routeFilter = filter;
			constraintSystem = system;
			axisGroup = group;
			CollectionGraph.InitializeGraphTypes();
			resultGraph = new CollectionGraph((java.util.Collection)axisGroup.GetNodes());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ApplyOrdering(java.util.List l)
		{
			CollectionGraph graph = BuildSegmentGraph(l);
			CopyEdges(graph);
		}

		public virtual CollectionGraph GetResultGraph()
		{
			return resultGraph;
		}

		/// <summary>
		/// One end of an interval on the axis: a coordinate, whether it starts or ends an interval,
		/// and whether it is closed. Closed endpoints come from merged blocking ranges, open ones
		/// from cuts made by accepted segments.
		/// </summary>
		internal sealed class IntervalEndpoint : java.lang.Object, java.lang.Comparable
		{
			private readonly bool isStart;

			private readonly bool isClosed;

			private readonly double value;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IntervalEndpoint(double value, bool isStart, bool isClosed)
			{
				this.isStart = isStart;
				this.isClosed = isClosed;
				this.value = value;
			}

			public bool IsStart()
			{
				return isStart;
			}

			public bool IsClosed()
			{
				return isClosed;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IsBefore(IntervalEndpoint other)
			{
				return compareTo(other) == -1;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			
			public bool IsAfter(IntervalEndpoint other)
			{
				return compareTo(other) == 1;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			
			public bool IsEquivalentTo(IntervalEndpoint other)
			{
				return HasSameValue(other) && IsStart() == other.IsStart() && IsClosed() == other.IsClosed();
			}

			public double Value()
			{
				return value;
			}

			public bool HasSameValue(IntervalEndpoint other)
			{
				return value == other.value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int compareTo(object obj)
			{
				int order = 0;
				IntervalEndpoint other = (IntervalEndpoint)obj;
				if (!HasSameValue(other))
				{
					if (Value() > other.Value())
					{
						order = 1;
					}
					else
					{
						order = -1;
					}
				}
				else if (!IsEquivalentTo(other))
				{
					// At equal values an open end sorts first, then a closed start, then a closed
					// end, then an open start. Closed intervals that touch at a value therefore
					// overlap, and open ones do not.
					if (IsStart() == other.IsStart())
					{
						if (IsStart() == IsClosed())
						{
							order = -1;
						}
						else
						{
							order = 1;
						}
					}
					else if (IsClosed() == other.IsClosed())
					{
						if (IsStart() == IsClosed())
						{
							order = -1;
						}
						else
						{
							order = 1;
						}
					}
					else if (IsStart())
					{
						order = 1;
					}
					else
					{
						order = -1;
					}
				}
				return order;
			}

			int System.IComparable.CompareTo(object f)
			{
				return compareTo(f);
			}
		}
	}
}
