/*
 * Cursor pairing a RouteGroup with an index that selects one end or side of it, which FlipIndex
 * changes through LayoutMath.SwapBits. Matches tests an endpoint against the group's element, flow
 * and index, and MatchesWithIndex does the same against the swapped endpoint side. BuildResult
 * turns the cursor into a LayoutSlot through a FlowRouter and, when the route has a cluster, sets
 * the left and right ports on the slots for the box segments clockwise and counter-clockwise of
 * the cluster's direction.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common {

	public sealed class PathCursor : java.lang.Object {
		internal int GetIndex() => index;


		internal RouteGroup GetRoute() => route;


		private int index;

		private RouteGroup route;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PathCursor(EndpointRef endpoint) {
			route = new RouteGroup(endpoint);
			index = endpoint.Side;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PathCursor(RouteGroup group, int startIndex) {
			route = group;
			index = startIndex;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Render(RouteBundle bundle, bool flag) {
			int value = flag ? 1 : 0;
			route.AddMember(bundle, index, value != 0);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutSlot BuildResult(FlowRouter router) {
			TBox box = route.GetElement();
			LayoutSlot slot;
			slot = router.AddEdge(
				(PathShape) box,
				index
			);
			router.ApplyCosts(slot, route.GetFlow());
			slot.Extent = (double)box.GetTotalOffset();
			// For index 1 the extent comes from the box's parent instead of the box itself.
			if (index == 1) {
				slot.Extent = (double)
						box.GetParent().GetTotalOffset()
					;
			}

			RouteCluster cluster = route.GetCluster();
			if (cluster is null) {
				return slot;
			}

			OrientedSegment segment;
			segment =
				((RectangularShape) box).GetSegmentForEdge(
						cluster.Direction.Clockwise()
					)
					;
			// FindSlot is looked up again for each assignment; a null result skips that side
			// entirely.
			if (slot.FindSlot(segment) is {}) {
				slot.FindSlot(segment).LeftEdge = (
					GetPortForDirection(cluster.Direction, cluster.GetStartLimit())
				);
				slot.FindSlot(segment).RightEdge = (
					GetPortForOppositeDirection(
						cluster.Direction,
						cluster.GetEndLimit()
					)
				);
			}


			segment =
				((RectangularShape) box).GetSegmentForEdge(
						cluster.Direction.CounterClockwise()
					)
					;
			if (slot.FindSlot(segment) is {}) {
				slot.FindSlot(segment).LeftEdge = (
					GetPortForDirection(
						cluster.Direction.Opposite(),
						cluster.GetEndLimit()
					)
				);
				slot.FindSlot(segment).RightEdge = (
					GetPortForOppositeDirection(
						cluster.Direction.Opposite(),
						cluster.GetStartLimit()
					)
				);
			}


			return slot;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private Port GetPortForDirection(Direction direction, OrientedSegment segment) {
			Port result = segment.GetRoute();
			// The segment's route port is used as is only when its orientation equals the
			// requested direction; otherwise its Twin is returned.
			if (segment.GetOrientation() != direction) {
				result = result.Twin;
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool Matches(EndpointRef endpoint) => ((((1 & (route.GetElement() == endpoint.Element
				? 1
				: 0)) & (
				((route.GetFlow().HasFiniteSumWith(
					endpoint.Flow)) ? 1 : 0)
				
			)) & (
			index == endpoint.Side
				? 1
				: 0)) != 0);


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool TryReplaceRoute(RouteGroup other) {
			bool same = route.GetElement() == other.GetElement();
			if (same) {
				route = other;
			}

			return same;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private Port GetPortForOppositeDirection(Direction direction, OrientedSegment segment) =>
			GetPortForDirection(direction.Opposite(), segment);


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool MatchesWithIndex(EndpointRef endpoint) => ((((1 & (route.GetElement() == endpoint.Element
				? 1
				: 0)) & (
				((route.GetFlow().HasFiniteSumWith(
					endpoint.Flow)) ? 1 : 0)
				
			)) & (
			index == LayoutMath.SwapBits(endpoint.Side)
				? 1
				: 0)) != 0);


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal java.util.List GetPrimaryList() {
			java.util.List result;
			// Primary members come back here only for index 2 but from GetSecondaryList only for
			// index 1, so the two calls give different lists for index 1 or 2 and both give the
			// secondary members for any other index.
			if (index == 2) {
				result = route.GetPrimaryMembers();
			} else {
				result = route.GetSecondaryMembers();
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal java.util.List GetSecondaryList() {
			java.util.List result;
			if (index == 1) {
				result = route.GetPrimaryMembers();
			} else {
				result = route.GetSecondaryMembers();
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void FlipIndex() {
			index = LayoutMath.SwapBits(index);
		}


		internal bool SameRouteAs(PathCursor other) => route == other.route;
	}
}
