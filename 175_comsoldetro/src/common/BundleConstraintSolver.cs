/*
 * Checks whether the edges of a bundle constraint are laid out as an evenly spaced bundle, and
 * records the answer on the constraint. ApplyConstraint cuts each edge into route segments through
 * CollectSegments. CollectSegments walks the edge's drawn path using shared walk state (current
 * edge, path edge and point), which CollectPoints and AdvancePathEdge move forward, so those calls
 * must happen in path order. Segments that IsSameRoute pairs up are grouped, and IsUniformlySpaced
 * tests each group against the cache's paddings.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	
	public class BundleConstraintSolver : global::java.lang.Object
	{
		/// <summary>Initializes a new instance of the <see cref="BundleConstraintSolver"/> class. </summary>
		/// <param name="cache">The route cache that supplies the bundle settings.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BundleConstraintSolver(EdgeRouteCache cache)
		{
			this.cache = cache;
			// This flag is passed to every IsSameRoute call, so it decides how segments from
			// different edges are grouped.
			this.hasBundles = cache.HasBundles();
			// Vertical padding is the required x gap between neighbouring segments on a mostly
			// vertical leg. Horizontal padding is the required y gap on a mostly horizontal leg.
			this.verticalPadding = (double)cache.GetVerticalPadding();
			this.horizontalPadding = (double)cache.GetHorizontalPadding();
		}
		
		/// <summary>Checks whether the edges in the specified bundle run at the required spacing and marks the constraint accordingly.</summary>
		/// <param name="tsbc">The bundle constraint.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ApplyConstraint(global::com.soldetro.service.layout.TSBundleConstraint tsbc)
		{
			// Segments from all edges go into one list so that grouping can match segments across
			// edges.
			global::java.util.List edgeList = tsbc.getEdgeList();
			global::com.soldetro.util.TSArrayList segments = new global::com.soldetro.util.TSArrayList();
			global::java.util.Iterator iterator = edgeList.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				segments.addAll(this.CollectSegments(edge));
			}
			// An empty edge list leaves this true, so a constraint with no edges is marked
			// fulfilled.
			bool isFulfilled = true;
			// Each pass takes the first remaining segment, then removes it and every later segment
			// on the same route, and tests that group. The loop stops at the first group that
			// fails, so later groups are never tested.
			while (segments.size() > 0 && isFulfilled)
			{
				global::com.soldetro.util.TSArrayList sameRouteSegments = new global::com.soldetro.util.TSArrayList();
				global::java.util.Iterator segmentIterator = segments.iterator();
				global::com.soldetro.common.RouteSegment2 firstSegment = (global::com.soldetro.common.RouteSegment2)segmentIterator.next();
				segmentIterator.remove();
				sameRouteSegments.add(firstSegment);
				while (segmentIterator.hasNext())
				{
					global::com.soldetro.common.RouteSegment2 segment = (global::com.soldetro.common.RouteSegment2)segmentIterator.next();
					// Segments not on the first segment's route stay in the list for a later pass.
					if (!segment.IsSameRoute(firstSegment, this.hasBundles))
					{
						continue;
					}
					sameRouteSegments.add(segment);
					// Removing through the iterator keeps the iteration valid while the list
					// shrinks.
					segmentIterator.remove();
				}
				// The group always holds at least firstSegment, which IsUniformlySpaced relies on
				// when it reads element 0.
				isFulfilled = this.IsUniformlySpaced(sameRouteSegments);
			}
			tsbc.setFulfilled(isFulfilled);
		}
		
		/// <summary>Moves to the next path edge of the current edge.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AdvancePathEdge()
		{
			// Null means the walk has already passed the last path edge, and further calls keep it
			// null.
			if (this.currentPathEdge == null)
			{
				return;
			}
			// The edge's target path edge ends the path, so reaching it sets the cursor to null,
			// which stops every walking loop in CollectPoints.
			if (object.ReferenceEquals(this.currentPathEdge, this.currentEdge.getTargetEdge()))
			{
				this.currentPathEdge = null;
			}
			else
			{
				// Otherwise the walk follows the outgoing path edge of the node at the end of the
				// current one.
				this.currentPathEdge = (global::com.soldetro.drawing.TSPEdge)this.currentPathEdge.getTargetNode().outEdge();
			}
		}
		
		/// <summary>Determines whether two values are almost equal.</summary>
		/// <param name="d1">The first value.</param>
		/// <param name="d2">The second value.</param>
		/// <returns>True if the values differ by less than 0.0001.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AlmostEqual(double d1, double d2)
		{
			// Tolerance used when comparing gaps to the paddings: with a padding of 10, a gap of
			// 10.00005 matches and 10.001 does not.
			return global::java.lang.Math.abs(d1 - d2) < 0.0001;
		}
		
		/// <summary>Collects the route segments of the specified edge.</summary>
		/// <param name="tsde">The edge.</param>
		/// <returns>The list of route segments.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List CollectSegments(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::com.soldetro.util.TSArrayList segments = new global::com.soldetro.util.TSArrayList();
			// Resets the walk state to the start of this edge, with the current point built anew
			// from the first path edge's source point.
			this.currentEdge = tsde;
			this.currentPathEdge = tsde.getSourceEdge();
			this.currentPoint = new global::com.soldetro.drawing.geometry.TSPoint(this.currentPathEdge.getSourcePoint());
			// Path nodes are the source node, then the cache's route nodes for the edge, then the
			// target node. The list therefore has at least two entries, and the first next()
			// cannot fail.
			global::java.util.List list = this.GetPathNodes(tsde);
			global::java.util.Iterator iterator = list.iterator();
			global::com.soldetro.drawing.TSDNode previousNode = null;
			global::com.soldetro.drawing.TSDNode currentNode = (global::com.soldetro.drawing.TSDNode)iterator.next();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode nextNode = (global::com.soldetro.drawing.TSDNode)iterator.next();
				// A pass segment (kind 1) is made for every node that has both a predecessor and a
				// successor, which means each route node but neither end node. It is built before
				// the pair advances, so segments stay in path order.
				if (previousNode != null)
				{
					global::com.soldetro.common.RouteSegment2 passSegment = new global::com.soldetro.common.RouteSegment2(currentNode, currentNode, previousNode, nextNode, tsde, 1);
					passSegment.SetPoints(this.CollectPoints(currentNode, currentNode, 1));
					segments.add(passSegment);
				}
				previousNode = currentNode;
				currentNode = nextNode;
				// Moving from previousNode to currentNode can cross nesting levels. The common
				// owner graph is where the walk switches from leaving graphs to entering them.
				global::com.soldetro.graph.PrinoVan commonOwnerGraph = tsde.getOwnerGraphManager().getCommonOwnerGraph(previousNode, currentNode);
				global::com.soldetro.drawing.TSDNode fromNode = previousNode;
				// Exit segments (kind 2) climb from previousNode through each enclosing parent
				// node until they reach a node owned by the common graph.
				while (fromNode.getOwnerGraph() != commonOwnerGraph)
				{
					global::com.soldetro.drawing.TSDNode parentNode = (global::com.soldetro.drawing.TSDNode)fromNode.getOwnerGraph().getParent();
					global::com.soldetro.common.RouteSegment2 exitSegment = new global::com.soldetro.common.RouteSegment2(fromNode, parentNode, previousNode, currentNode, tsde, 2);
					exitSegment.SetPoints(this.CollectPoints(fromNode, parentNode, 2));
					segments.add(exitSegment);
					fromNode = parentNode;
				}
				global::com.soldetro.drawing.TSDNode toNode = currentNode;
				global::com.soldetro.util.TSArrayList enteredNodes = new global::com.soldetro.util.TSArrayList();
				// Ancestors of currentNode are gathered upward but inserted at the front, so
				// enteredNodes lists them outermost first, which is the order the walk enters
				// them. Example: if currentNode lies in graph G of top-level node P, and the
				// common graph is the top level, enteredNodes is [currentNode] and toNode ends as
				// P.
				while (toNode.getOwnerGraph() != commonOwnerGraph)
				{
					enteredNodes.add(0, toNode);
					toNode = (global::com.soldetro.drawing.TSDNode)toNode.getOwnerGraph().getParent();
				}
				// The cross segment (kind 0) joins the two ancestors that share the common graph.
				// In the example above it runs from previousNode to P, and an enter segment then
				// runs from P to currentNode.
				global::com.soldetro.common.RouteSegment2 crossSegment = new global::com.soldetro.common.RouteSegment2(fromNode, toNode, previousNode, currentNode, tsde, 0);
				crossSegment.SetPoints(this.CollectPoints(fromNode, toNode, 0));
				segments.add(crossSegment);
				global::java.util.Iterator enteredIterator = enteredNodes.iterator();
				while (enteredIterator.hasNext())
				{
					fromNode = toNode;
					toNode = (global::com.soldetro.drawing.TSDNode)enteredIterator.next();
					// Each enter segment (kind 3) goes down one nesting level, from the previous
					// node to the next entry in enteredNodes.
					global::com.soldetro.common.RouteSegment2 enterSegment = new global::com.soldetro.common.RouteSegment2(fromNode, toNode, previousNode, currentNode, tsde, 3);
					enterSegment.SetPoints(this.CollectPoints(fromNode, toNode, 3));
					segments.add(enterSegment);
				}
			}
			return segments;
		}
		
		/// <summary>Collects the route points between the specified nodes.</summary>
		/// <param name="tsdn1">The first node.</param>
		/// <param name="tsdn2">The second node.</param>
		/// <param name="num">The segment kind.</param>
		/// <returns>The list of points.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List CollectPoints(global::com.soldetro.drawing.TSDNode tsdn1, global::com.soldetro.drawing.TSDNode tsdn2, int num)
		{
			global::com.soldetro.util.TSArrayList points = new global::com.soldetro.util.TSArrayList();
			global::com.soldetro.drawing.geometry.TSConstRect bounds = tsdn1.getBounds();
			global::com.soldetro.drawing.geometry.TSConstRect tsConstRect = tsdn2.getBounds();
			// Every point list begins at the walk's current point, which is where the previous
			// segment ended.
			points.add(this.currentPoint);
			// This applies only to a kind 0 segment whose two nodes are the same. Path edges are
			// skipped while the current point is still inside that node's bounds, and each new
			// source point is added.
			if (num == 0 && object.ReferenceEquals(tsdn1, tsdn2))
			{
				while (this.currentPathEdge != null && bounds.contains(this.currentPoint))
				{
					this.AdvancePathEdge();
					if (this.currentPathEdge != null)
					{
						this.currentPoint = this.currentPathEdge.getSourcePoint();
						points.add(this.currentPoint);
					}
				}
			}
			// Kinds 0 and 3 head into tsdn2. Whole path edges are added until one would meet its
			// bounds, and then the current point becomes the boundary point from intersection, so
			// the next segment starts there.
			if (num == 0 || num == 3)
			{
				while (this.currentPathEdge != null && !tsConstRect.intersectsLine(this.currentPoint.getX(), this.currentPoint.getY(), this.currentPathEdge.getTargetX(), this.currentPathEdge.getTargetY()))
				{
					this.currentPoint = this.currentPathEdge.getTargetPoint();
					points.add(this.currentPoint);
					this.AdvancePathEdge();
				}
				// If the path ran out, no boundary point is added and the list ends at the last
				// point reached.
				if (this.currentPathEdge != null)
				{
					this.currentPoint = tsConstRect.intersection(this.currentPathEdge.getTargetPoint(), this.currentPoint);
					points.add(this.currentPoint);
				}
			}
			// Kinds 1 and 2 leave tsdn2. Path edges that end inside its bounds are skipped, adding
			// the start point of each following edge, and then the boundary point on the edge that
			// leaves it is added.
			if (num == 1 || num == 2)
			{
				while (this.currentPathEdge != null && tsConstRect.contains(this.currentPathEdge.getTargetPoint()))
				{
					this.AdvancePathEdge();
					if (this.currentPathEdge != null)
					{
						this.currentPoint = this.currentPathEdge.getSourcePoint();
						points.add(this.currentPoint);
					}
				}
				if (this.currentPathEdge != null)
				{
					this.currentPoint = tsConstRect.intersection(this.currentPoint, this.currentPathEdge.getTargetPoint());
					points.add(this.currentPoint);
				}
			}
			return points;
		}
		
		/// <summary>Determines whether the specified segments run at the required spacing.</summary>
		/// <param name="list">The segments of one route.</param>
		/// <returns>True if the segments are evenly spaced.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsUniformlySpaced(global::java.util.List list)
		{
			// The list is never empty here, because ApplyConstraint always adds firstSegment.
			global::com.soldetro.common.RouteSegment2[] segments = new global::com.soldetro.common.RouteSegment2[list.size()];
			list.toArray(segments);
			// This flag first holds the point-count check and is then reused for every spacing
			// check, so any failure ends both loops.
			bool isSameLength = true;
			int pointCount = segments[0].GetPointCount();
			int index = 1;
			// Segments with different point counts cannot be compared point by point, so the group
			// fails.
			while (index < (int)segments.Length && isSameLength)
			{
				if (segments[index].GetPointCount() != pointCount)
				{
					isSameLength = false;
				}
				index++;
			}
			if (isSameLength)
			{
				// Sorting by RouteSegment2's own ordering decides which segments count as adjacent
				// in the pair checks below. It is skipped when the counts differ, since the result
				// is already false.
				global::java.util.Arrays.sort(segments);
			}
			int pointIndex = 0;
			// Each pass handles the leg from pointIndex to pointIndex+1, comparing only the points
			// at pointIndex. A single segment, or segments with fewer than two points, pass.
			while (pointIndex < pointCount - 1 && isSameLength)
			{
				// flag is true when the first segment's leg is more vertical than horizontal (|dx|
				// < |dy|). A tie counts as horizontal.
				bool flag = global::java.lang.Math.abs(segments[0].GetPoint(pointIndex).getX() - segments[0].GetPoint(pointIndex + 1).getX()) < global::java.lang.Math.abs(segments[0].GetPoint(pointIndex).getY() - segments[0].GetPoint(pointIndex + 1).getY());
				int segmentIndex = 0;
				while (segmentIndex < (int)segments.Length - 1 && isSameLength)
				{
					double x = (double)(segments[segmentIndex].GetPoint(pointIndex).getX() - segments[segmentIndex + 1].GetPoint(pointIndex).getX());
					// On a vertical leg the x gap must equal verticalPadding. With a padding of
					// 10, segments at x = 100 and x = 110 pass, while x = 100 and x = 112 fail.
					isSameLength = this.AlmostEqual(global::java.lang.Math.abs(x), this.verticalPadding);
					if (!flag)
					{
						// On a horizontal leg this y-gap check replaces the x result above.
						x = (double)(segments[segmentIndex].GetPoint(pointIndex).getY() - segments[segmentIndex + 1].GetPoint(pointIndex).getY());
						isSameLength = this.AlmostEqual(global::java.lang.Math.abs(x), this.horizontalPadding);
					}
					segmentIndex++;
				}
				pointIndex++;
			}
			return isSameLength;
		}
		
		/// <summary>Gets the path nodes.</summary>
		/// <param name="tsde">The edge.</param>
		/// <returns>The source node, the routed nodes and the target node.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List GetPathNodes(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::com.soldetro.util.TSArrayList pathNodes = new global::com.soldetro.util.TSArrayList();
			pathNodes.add(tsde.getSourceNode());
			// The cast requires the cache to also be a LayoutSettings4. A null route gives a
			// direct source-to-target path.
			if (((global::com.soldetro.common.LayoutSettings4)this.cache).GetEdgeRoute(tsde) != null)
			{
				pathNodes.addAll((global::java.util.Collection)((global::com.soldetro.common.LayoutSettings4)this.cache).GetEdgeRoute(tsde));
			}
			pathNodes.add(tsde.getTargetNode());
			return pathNodes;
		}
		/// <summary>The route cache.</summary>
		private global::com.soldetro.common.EdgeRouteCache cache;

		/// <summary>Whether bundles are enabled.</summary>
		private bool hasBundles;

		/// <summary>The vertical padding.</summary>
		private double verticalPadding;

		/// <summary>The horizontal padding.</summary>
		private double horizontalPadding;

		/// <summary>The edge being walked.</summary>
		private global::com.soldetro.drawing.TSDEdge currentEdge;

		/// <summary>The current path edge.</summary>
		private global::com.soldetro.drawing.TSPEdge currentPathEdge;

		/// <summary>The current point.</summary>
		private global::com.soldetro.drawing.geometry.TSConstPoint currentPoint;

	}
}
