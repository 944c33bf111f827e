/*
 * Tests whether any other node of a graph sits inside the convex hull formed by the centers of a
 * constraint's nodes. It gathers the centers and a bounding box and runs ConvexHullAlgorithm on
 * the centers. Each remaining node of the first node's graph is then checked, first against the
 * box and then against every hull edge.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class NodeConvexityChecker : global::java.lang.Object
	{
		/// <summary>
		/// True when second lies left of or on the turn origin to first, that is, the cross
		/// product is zero or above. Points on the line count as counterclockwise.
		/// </summary>
		private static bool IsCounterClockwise(com.soldetro.drawing.geometry.TSConstPoint origin, com.soldetro.drawing.geometry.TSConstPoint first, com.soldetro.drawing.geometry.TSConstPoint second)
		{
			return (first.getX() - origin.getX()) * (second.getY() - origin.getY()) - (first.getY() - origin.getY()) * (second.getX() - origin.getX()) >= 0;
		}

		public NodeConvexityChecker() : base()
		{
		}

		public static bool AreNodesOutsideHull(com.soldetro.service.layout.TSNodeListConstraint tsnlc)
		{
			// The list must hold at least one node, because the first one supplies the graph.
			global::java.util.List nodes = tsnlc.getNodeList();
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)nodes.get(0);
			com.soldetro.drawing.TSDGraph graph = (com.soldetro.drawing.TSDGraph)firstNode.getOwnerGraph();
			double minX = double.PositiveInfinity;
			double maxX = double.NegativeInfinity;
			double minY = double.PositiveInfinity;
			double maxY = double.NegativeInfinity;
			bool outside = true;
			com.soldetro.util.TSArrayList centers = new com.soldetro.util.TSArrayList(nodes.size());
			for (global::java.util.Iterator it = nodes.iterator(); it.hasNext(); )
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)it.next();
				// The box uses node edges rather than centers, so it encloses the hull and serves
				// only as a quick reject.
				minX = global::java.lang.Math.min(minX, node.getLocalLeft());
				maxX = global::java.lang.Math.max(maxX, node.getLocalRight());
				minY = global::java.lang.Math.min(minY, node.getLocalBottom());
				maxY = global::java.lang.Math.max(maxY, node.getLocalTop());
				((global::java.util.List)centers).add(node.getLocalCenter());
			}
			com.soldetro.common.ItemListHolder input = new com.soldetro.common.ItemListHolder();
			input.SetItems(centers);
			com.soldetro.common.ConvexHullAlgorithm hullAlgorithm = new com.soldetro.common.ConvexHullAlgorithm();
			hullAlgorithm.Initialize((com.soldetro.common.GraphObjectBase)input);
			hullAlgorithm.RunStep();
			com.soldetro.common.HullResult result = (com.soldetro.common.HullResult)hullAlgorithm.GetOutput();
			global::java.util.List hull = result.GetPoints();
			com.soldetro.common.NodeList otherNodes = new com.soldetro.common.NodeList((global::java.util.Collection)graph.nodes());
			((global::java.util.List)otherNodes).removeAll((global::java.util.Collection)new com.soldetro.common.NodeSet((global::java.util.Collection)tsnlc.getNodeList()));
			// With fewer than three hull points there is no area, and the method returns true.
			if (hull.size() >= 3)
			{
				for (global::java.util.Iterator it = ((global::java.util.List)otherNodes).iterator(); it.hasNext(); )
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)it.next();
					double x = node.getLocalCenterX();
					double y = node.getLocalCenterY();
					bool inBounds = minX <= x && x <= maxX && minY <= y && y <= maxY;
					bool inside = false;
					if (inBounds)
					{
						global::java.util.Iterator hullIt = hull.iterator();
						com.soldetro.drawing.geometry.TSConstPoint center = node.getLocalCenter();
						com.soldetro.drawing.geometry.TSConstPoint previous = (com.soldetro.drawing.geometry.TSConstPoint)hullIt.next();
						inside = true;
						com.soldetro.drawing.geometry.TSConstPoint current;
						// A center counts as inside only when it lies strictly right of every hull
						// edge. For a hull listed (0,0), (0,10), (10,10), (10,0) and center (5,5),
						// the first edge gives a cross product of -50, so the center stays inside.
						// A center on an edge counts as outside.
						do
						{
							current = (com.soldetro.drawing.geometry.TSConstPoint)hullIt.next();
							if (IsCounterClockwise(previous, current, center))
							{
								inside = false;
							}
							previous = current;
						}
						while (hullIt.hasNext() && inside);
						// The closing edge, from the last visited point back to the first, is
						// checked after the loop.
						if (IsCounterClockwise(current, (com.soldetro.drawing.geometry.TSConstPoint)hull.get(0), center))
						{
							inside = false;
						}
					}
					outside = outside && !inside;
				}
			}
			return outside;
		}
	}
}
