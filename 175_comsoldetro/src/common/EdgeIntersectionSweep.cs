/*
 * Builds an overlap graph over a group of items by sweeping them, in the order of the group's
 * items, against a set of active intervals. Each item's span comes from the group's target
 * provider, with the weight as its start and the penalty as its end. Each active interval that
 * meets the span gets an edge from its item's node to the new item's node. It is then trimmed so
 * that only its parts outside the span stay active. The group must be set as input first; the
 * graph comes back wrapped in a GraphHolder as the output.
 */
namespace com.soldetro.common {

	using System;
	using com.soldetro.graph;
	using com.soldetro.util;

	public class EdgeIntersectionSweep : AlgorithmBase {

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public  EdgeIntersectionSweep() {
				GC.KeepAlive(this);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private   bool Intersects(Interval interval, double start, double end) {
				return !(!(interval.GetStart() < end) && interval.IsStartInclusive() || !(interval.GetEnd() > start) && interval.IsEndInclusive());
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private   bool IsInsideRange(Interval interval, double start, double end) {
				return interval.GetStart() >= start && interval.IsStartInclusive() || interval.GetEnd() <= end && interval.IsEndInclusive();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override   void BuildIntersections() {
				ItemGroup    group = (ItemGroup)((AlgorithmBase)this).GetInput();
				CollectionGraph.InitializeGraphTypes();
				CollectionGraph graph = new CollectionGraph(group.GetItems());
				TSTreeSet active = new TSTreeSet();
				java.util.Iterator itemIterator = group.GetItems().iterator();
				while (itemIterator.hasNext()) {
					object item = itemIterator.next();
					DataNode node = graph.GetNodeFor(item);
					double start = (double)group.GetTarget().GetWeight(item);
					double end = (double)group.GetTarget().GetPenalty(item);
					TSTreeSet tail = active.tailSet(new Interval(double.NegativeInfinity, start));
					Interval first = null;
					Interval last = null;
					bool done = false;
					while (!tail.isEmpty() && !done) {
						Interval current = (Interval)tail.first();
						// Once an interval starts beyond end the scan stops, and that interval and
						// the rest stay active untouched.
						if (current.GetStart() > end) {
							done = true;
						} else {
							if (first == null) {
								first = current;
							}
							last = current;
							if (this.Intersects(current, start, end)) {
								// With the group disabled, as EdgeSpacingLayout sets it, intervals
								// that pass IsInsideRange get no edge; when enabled, every
								// intersecting interval is linked.
								if (group.IsEnabled() || !this.IsInsideRange(current, start, end)) {
									graph.addEdge((TSNode)graph.GetNodeFor(current.GetTag()), (TSNode)node);
								}
							}
							// Each visited interval leaves the active set here, and that removal
							// is what lets tail.first() move on to a later interval.
							active.remove(current);
						}
					}
					// Only the outer leftovers of the first and last visited intervals are
					// re-added, with their tags and outer inclusivity. Example: active [0,10] and
					// item [4,6] leave [0,4], [6,10] and the new (4,6).
					if (first != null && first.GetStart() < start) {
						active.add(new Interval(first.GetStart(), start, first.IsStartInclusive(), true, first.GetTag()));
					}
					if (last != null && last.GetEnd() > end) {
						active.add(new Interval(end, last.GetEnd(), true, last.IsEndInclusive(), last.GetTag()));
					}
					// The new span enters with both bounds exclusive. A later item that only
					// touches it at an endpoint, such as [6,8] after (4,6), still passes
					// Intersects.
					active.add(new Interval(start, end, false, false, item));
				}
				GraphHolder holder = new GraphHolder();
				holder.SetGraph(graph);
				this.SetOutput((GraphObjectBase)holder);
			}
		}
}
