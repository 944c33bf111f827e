/*
 * Routes a graph's visible edges and reorders paired connectors so that routes meeting at the same
 * node do not cross. Run checks the input, resets defaults, and hands the visible edges to
 * LayoutEdges. LayoutEdges detaches connectors that several edges share, pairs connectors with
 * their routing data, and adds temporary connectors. It then runs one, two or three routing
 * sessions, swapping crossing routes and restoring shared connectors between them, and finishes
 * with labeling, padding and indexed options. Connector user objects serve as scratch slots in
 * turn, holding a TSPair, an opposite point and a negative Integer, so the order of these steps
 * matters.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service.layout;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using Math = System.Math;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ConnectorOrderLayout : EdgeLabelLayout
	{
		/// <summary>
		/// Maps each connector made by CreateMissingConnectors to the edge it was made for. Each
		/// call replaces the map, and NumberTemporaryConnectors reads it to find every connector's
		/// edge.
		/// </summary>
		private Map temporaryConnectorEdges;

		public const int NoCrossing = 0;

		private const double DefaultEdgeWeight = 5;

		/// <summary>
		/// Returns the side code of the connector's center against its owner's bounds, as computed
		/// by GetPointSide. The owner must be a TSDNode, or the cast throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetConnectorSide(
			TSConnector connector)
		{
			TSDNode node = (TSDNode)connector.getOwner();
			TSConstPoint center = connector.getCenter();
			TSConstRect bounds = node.getBounds();
			return GetPointSide(center, bounds);
		}

		/// <summary>
		/// Tests the point against the rectangle's sides within 1E-08, in the order left (0),
		/// bottom (2), right (1), top (3), and the first match wins. A corner point therefore gets
		/// the earlier code: a point on both the left and bottom sides returns 0. A point on no
		/// side, such as an interior point, returns -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetPointSide(
			TSConstPoint point,
			TSConstRect rect)
		{
			int result;
			if (Math.Abs(rect.getLeft() - point.getX()) <= 1E-08)
			{
				result = 0;
			}
			else if (Math.Abs(rect.getBottom() - point.getY()) <= 1E-08)
			{
				result = 2;
			}
			else if (Math.Abs(rect.getRight() - point.getX()) <= 1E-08)
			{
				result = 1;
			}
			else if (Math.Abs(rect.getTop() - point.getY()) <= 1E-08)
			{
				result = 3;
			}
			else
			{
				result = -1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectorOrderLayout()
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Swaps the routes of edges taken pairwise from the two lists, and the walk stops when
		/// either list runs out. For each pair it saves both edges' endpoints and bend lists, gives
		/// each edge the other's endpoints, and re-adds the other edge's bends. A direction of 0
		/// reads an edge from source to target, and any other value reads it reversed. Returns 1 if
		/// at least one pair was processed and 0 if either list was empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int SwapEdgeRoutes(
			EdgeList firstEdges,
			int firstDirection,
			EdgeList secondEdges,
			int secondDirection)
		{
			int result = 0;
			Iterator firstIterator = firstEdges.iterator();
			Iterator secondIterator = secondEdges.iterator();
			int done = 0;
			while (true)
			{
				if (!firstIterator.hasNext() || !secondIterator.hasNext() || done != 0)
				{
					break;
				}
				TSDEdge firstEdge = (TSDEdge)firstIterator.next();
				TSDEdge secondEdge = (TSDEdge)secondIterator.next();
				TSConstPoint firstStart;
				TSConstPoint firstEnd;
				// The endpoints are cloned so that the saved coordinates keep their values after
				// the edges and connectors are changed below.
				if (firstDirection == 0)
				{
					firstStart = (TSConstPoint)firstEdge.getSourceClippingPoint().clone();
					firstEnd = (TSConstPoint)firstEdge.getTargetClippingPoint().clone();
				}
				else
				{
					firstStart = (TSConstPoint)firstEdge.getTargetClippingPoint().clone();
					firstEnd = (TSConstPoint)firstEdge.getSourceClippingPoint().clone();
				}
				TSConstPoint secondStart;
				TSConstPoint secondEnd;
				if (secondDirection == 0)
				{
					secondStart = (TSConstPoint)secondEdge.getSourceClippingPoint().clone();
					secondEnd = (TSConstPoint)secondEdge.getTargetClippingPoint().clone();
				}
				else
				{
					secondStart = (TSConstPoint)secondEdge.getTargetClippingPoint().clone();
					secondEnd = (TSConstPoint)secondEdge.getSourceClippingPoint().clone();
				}
				result = 1;
				// The bend lists are copied before reroute is called because they are read only
				// after both edges have been changed.
				TSArrayList firstPath = new TSArrayList(firstEdge.pathNodes());
				TSArrayList secondPath = new TSArrayList(secondEdge.pathNodes());
				firstEdge.reroute(firstEdge.pathNodes());
				secondEdge.reroute(secondEdge.pathNodes());
				// Only directions 0 and 1 assign new endpoints. With any other value, this edge's
				// ends are left where they are, but its bends are still replaced.
				if (firstDirection == 0)
				{
					// An end with no connector takes the point as its clipping point. An end with
					// a connector moves that connector's center instead.
					if (firstEdge.getSourceConnector() == null)
					{
						firstEdge.setSourceClipping(secondStart, true);
					}
					else
					{
						firstEdge.getSourceConnector().setCenter(secondStart);
					}
					if (firstEdge.getTargetConnector() == null)
					{
						firstEdge.setTargetClipping(secondEnd, true);
					}
					else
					{
						firstEdge.getTargetConnector().setCenter(secondEnd);
					}
				}
				else if (firstDirection == 1)
				{
					if (firstEdge.getSourceConnector() == null)
					{
						firstEdge.setSourceClipping(secondEnd, true);
					}
					else
					{
						firstEdge.getSourceConnector().setCenter(secondEnd);
					}
					if (firstEdge.getTargetConnector() == null)
					{
						firstEdge.setTargetClipping(secondStart, true);
					}
					else
					{
						firstEdge.getTargetConnector().setCenter(secondStart);
					}
				}
				if (secondDirection == 0)
				{
					if (secondEdge.getSourceConnector() == null)
					{
						secondEdge.setSourceClipping(firstStart, true);
					}
					else
					{
						secondEdge.getSourceConnector().setCenter(firstStart);
					}
					if (secondEdge.getTargetConnector() == null)
					{
						secondEdge.setTargetClipping(firstEnd, true);
					}
					else
					{
						secondEdge.getTargetConnector().setCenter(firstEnd);
					}
				}
				else if (secondDirection == 1)
				{
					// Direction 1 mirrors direction 0: the first edge's start goes to the second
					// edge's target end, and the first edge's end goes to its source end.
					if (secondEdge.getTargetConnector() == null)
					{
						secondEdge.setTargetClipping(firstStart, true);
					}
					else
					{
						secondEdge.getTargetConnector().setCenter(firstStart);
					}
					if (secondEdge.getSourceConnector() == null)
					{
						secondEdge.setSourceClipping(firstEnd, true);
					}
					else
					{
						secondEdge.getSourceConnector().setCenter(firstEnd);
					}
				}
				Iterator firstPathIterator = firstPath.iterator();
				Iterator secondPathIterator = secondPath.iterator();
				// Bend insertion starts at the source-side path edge of each route.
				TSPEdge firstPathEdge = firstEdge.getSourceEdge();
				TSPEdge secondPathEdge = secondEdge.getSourceEdge();
				while (true)
				{
					if (!secondPathIterator.hasNext())
					{
						break;
					}
					TSPNode pathNode = (TSPNode)secondPathIterator.next();
					firstEdge.addPathNode(firstPathEdge, pathNode.getCenter());
					// When both edges run the same way, the insertion point moves one path edge
					// forward after each bend. Otherwise every bend is added at the same
					// source-side edge.
					if (firstDirection == secondDirection)
					{
						TSPNode nextNode = (TSPNode)firstPathEdge.getTargetNode();
						firstPathEdge = nextNode.getOutEdge();
					}
				}
				while (true)
				{
					if (!firstPathIterator.hasNext())
					{
						break;
					}
					TSPNode pathNode = (TSPNode)firstPathIterator.next();
					secondEdge.addPathNode(secondPathEdge, pathNode.getCenter());
					if (secondDirection == firstDirection)
					{
						TSPNode nextNode = (TSPNode)secondPathEdge.getTargetNode();
						secondPathEdge = nextNode.getOutEdge();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gathers the root graph and all of its child graphs, then checks every connector of every
		/// node with the clipper. Returns true if any connector is rejected. The flags are ORed, so
		/// the scan does not stop at the first rejected connector.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasUnselectableConnectors(EdgeEndpointClipper clipper)
		{
			int found = 0;
			List graphs = new NodeList();
			this.GetLayoutContext().Graph().buildAllChildGraphList(graphs);
			graphs.add(this.GetLayoutContext().Graph());
			Iterator graphIterator = graphs.iterator();
			while (true)
			{
				if (!graphIterator.hasNext())
				{
					break;
				}
				TSDGraph graph = (TSDGraph)graphIterator.next();
				List nodes = graph.nodes();
				Iterator nodeIterator = nodes.iterator();
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					TSDNode node = (TSDNode)nodeIterator.next();
					List connectors = node.connectors();
					Iterator connectorIterator = connectors.iterator();
					while (true)
					{
						if (!connectorIterator.hasNext())
						{
							break;
						}
						TSConnector connector = (TSConnector)connectorIterator.next();
						found |= ((!clipper.IsSelectableConnector(connector)) ? 1 : 0);
					}
				}
			}
			return found != 0;
		}

		/// <summary>
		/// Adds to the session each layout item whose IsSet is true for the given index. Every item
		/// must be an IIndexedLayoutOption, or the cast throws. LayoutEdges calls this with index 0
		/// just before the final run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddIndexedOptions(LayoutSession session, int index)
		{
			Iterator iterator = this.GetLayoutContext().GetItems().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				IIndexedLayoutOption option = (IIndexedLayoutOption)iterator.next();
				if (option.IsSet(index))
				{
					session.Accept((ILayoutOption)option);
				}
			}
		}

		/// <summary>
		/// True when the clipper rejects the source connector, the target connector, or both. Null
		/// connectors are passed to the clipper unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasUnselectableEnd(TSDEdge edge, EdgeEndpointClipper clipper)
		{
			int result = 0;
			if (!clipper.IsSelectableConnector(edge.getSourceConnector()) || !clipper.IsSelectableConnector(edge.getTargetConnector()))
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// A rejected source connector registers the edge as forward, and a rejected target
		/// connector registers it as reverse. An edge with both ends rejected is registered both
		/// ways.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterUnselectableEnds(TSDEdge edge, EdgeEndpointClipper clipper, EdgeSpacingCalculator calculator)
		{
			if (!clipper.IsSelectableConnector(edge.getSourceConnector()))
			{
				calculator.AddForwardEdge(edge);
			}
			if (!clipper.IsSelectableConnector(edge.getTargetConnector()))
			{
				calculator.AddReverseEdge(edge);
			}
		}

		/// <summary>
		/// Registers rejected ends only for edges that have no extra data in the cache, in the
		/// collection's order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterEdges(Collection edges, EdgeEndpointClipper clipper, EdgeSpacingCalculator calculator, EdgeRouteCache cache)
		{
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				if (!cache.HasExtraData(edge))
				{
					this.RegisterUnselectableEnds(edge, clipper, calculator);
				}
			}
		}

		/// <summary>
		/// Gives each edge an end connector where the edge has neither a connector nor routing data
		/// on that end. Aux data covers the source end and extra data covers the target end. Each
		/// new connector is appended to the list and recorded in temporaryConnectorEdges, so that
		/// it can later be numbered and removed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateMissingConnectors(List edges, EdgeList createdConnectors)
		{
			this.temporaryConnectorEdges = new TSHashMap();
			EdgeRouteCache cache = this.GetLayoutContext();
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				EdgeRouting sourceRouting = (EdgeRouting)cache.GetAuxData(edge);
				EdgeRouting targetRouting = (EdgeRouting)cache.GetExtraData(edge);
				if (edge.getSourceConnector() == null && sourceRouting == null)
				{
					// The source point is moved onto the node's bounds before the connector is
					// placed. The target point below takes the clipping point as it is.
					TSPoint sourcePoint = new TSPoint(edge.getSourceClippingPoint());
					TSDNode node = (TSDNode)edge.getSourceNode();
					sourcePoint.moveOnBounds(node.getBounds());
					TSConnector connector = node.addConnector();
					edge.setSourceConnector(connector);
					connector.setCenter(sourcePoint);
					createdConnectors.addLast(connector);
					this.temporaryConnectorEdges.put(connector, edge);
				}
				if (edge.getTargetConnector() == null && targetRouting == null)
				{
					TSConstPoint targetPoint = new TSConstPoint(edge.getTargetClippingPoint());
					TSDNode node = (TSDNode)edge.getTargetNode();
					TSConnector connector = node.addConnector();
					edge.setTargetConnector(connector);
					connector.setCenter(targetPoint);
					createdConnectors.addLast(connector);
					this.temporaryConnectorEdges.put(connector, edge);
				}
			}
		}

		/// <summary>
		/// Finds connectors used by more than one edge end, among edges whose ends the clipper
		/// accepts. The first end to use a connector is recorded as its owner. Each later end using
		/// it is detached and recorded in the maps, and the first owner's matching end is recorded
		/// too, but left attached. Example: if edges A, B and C all start at connector k, then B
		/// and C are detached, all three get k in the source map, and the set {A, B, C} is
		/// returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Set DetachSharedConnectors(List edges, EdgeEndpointClipper clipper, Map detachedSources, Map detachedTargets)
		{
			NodeSet detachedEdges = new NodeSet();
			NodeSet seenConnectors = new NodeSet();
			TSHashMap connectorOwners = new TSHashMap();
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				if (!this.HasUnselectableEnd(edge, clipper))
				{
					if (edge.getSourceConnector() != null)
					{
						TSConnector sourceConnector = edge.getSourceConnector();
						if (seenConnectors.contains(sourceConnector))
						{
							detachedEdges.add(edge);
							detachedSources.put(edge, edge.getSourceConnector());
							edge.setSourceConnector(null);
							detachedEdges.add(edge);
							// The owner entry is removed after its first use, so a third edge on
							// the same connector records only its own end.
							if (connectorOwners.containsKey(sourceConnector))
							{
								TSDEdge otherEdge = (TSDEdge)connectorOwners.get(sourceConnector);
								detachedEdges.add(otherEdge);
								connectorOwners.remove(sourceConnector);
								if (otherEdge.getSourceConnector() == sourceConnector)
								{
									detachedSources.put(otherEdge, sourceConnector);
								}
								if (otherEdge.getTargetConnector() == sourceConnector)
								{
									detachedTargets.put(otherEdge, sourceConnector);
								}
							}
						}
						else
						{
							connectorOwners.put(sourceConnector, edge);
							seenConnectors.add(sourceConnector);
						}
					}
					if (edge.getTargetConnector() != null)
					{
						TSConnector targetConnector = edge.getTargetConnector();
						if (seenConnectors.contains(targetConnector))
						{
							detachedTargets.put(edge, targetConnector);
							edge.setTargetConnector(null);
							detachedEdges.add(edge);
							if (connectorOwners.containsKey(targetConnector))
							{
								TSDEdge otherEdge = (TSDEdge)connectorOwners.get(targetConnector);
								detachedEdges.add(otherEdge);
								connectorOwners.remove(targetConnector);
								if (otherEdge.getSourceConnector() == targetConnector)
								{
									detachedSources.put(otherEdge, targetConnector);
								}
								if (otherEdge.getTargetConnector() == targetConnector)
								{
									detachedTargets.put(otherEdge, targetConnector);
								}
							}
						}
						else
						{
							seenConnectors.add(targetConnector);
							connectorOwners.put(targetConnector, edge);
						}
					}
				}
			}
			return detachedEdges;
		}

		/// <summary>
		/// Moves each connector to the end of the routed path of its first incident edge. A target
		/// connector goes to the path's last child's end point, and a source connector goes to its
		/// first child's point. The edge's path must be present in the session's constraint graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceConnectorsAtPathEnds(List connectors, LayoutSession session)
		{
			Iterator iterator = connectors.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSConnector connector = (TSConnector)iterator.next();
				TSDEdge edge = (TSDEdge)connector.buildIncidentEdges(1).get(0);
				RoutedPath path = (RoutedPath)session.GetConstraintGraph().FindNode(edge);
				if (connector == edge.getTargetConnector())
				{
					connector.setCenter(new TSConstPoint(path.GetLastChild().GetEndPoint()));
				}
				else if (connector == edge.getSourceConnector())
				{
					connector.setCenter(new TSConstPoint(path.GetFirstChild().GetConstPoint()));
				}
			}
		}

		/// <summary>
		/// Walks the original and the sorted connector lists in step; the two lists hold the same
		/// connectors. At each position holding two different connectors that both carry a TSPair,
		/// it finds the node each routing reaches. If it is the same node, it swaps the two routes
		/// and the two connector centers. Each sorted connector has its user object cleared once
		/// visited, so a connector met later in the original list is skipped once cleared.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SwapCrossingConnectors(List original, List sorted)
		{
			Iterator originalIterator = original.iterator();
			Iterator sortedIterator = sorted.iterator();
			int swapCount = 0;
			while (true)
			{
				if (!sortedIterator.hasNext())
				{
					break;
				}
				TSConnector first = (TSConnector)originalIterator.next();
				TSConnector second = (TSConnector)sortedIterator.next();
				int swapped = 0;
				TSPair pair;
				if (first.getUserObject() != null && second.getUserObject() != null && first != second)
				{
					pair = (TSPair)first.getUserObject();
					TSPair secondPair = (TSPair)second.getUserObject();
					EdgeRouting firstRouting = (EdgeRouting)pair.getFirstObject();
					EdgeRouting secondRouting = (EdgeRouting)secondPair.getFirstObject();
					TSDNode firstTarget = null;
					TSDNode secondTarget = null;
					TSDNode firstSource = null;
					TSDNode secondSource = null;
					List firstInEdges = firstRouting.GetInEdges();
					List firstOutEdges = firstRouting.GetOutEdges();
					List secondInEdges = secondRouting.GetInEdges();
					List secondOutEdges = secondRouting.GetOutEdges();
					// The node a routing reaches is the target node of its last in-edge. It stays
					// null when the routing has no in-edges.
					if (firstInEdges.size() > 0)
					{
						firstTarget = (TSDNode)((TSDEdge)((EdgeList)firstRouting.GetInEdges()).getLast()).getTargetNode();
					}
					if (secondInEdges.size() > 0)
					{
						secondTarget = (TSDNode)((TSDEdge)((EdgeList)secondRouting.GetInEdges()).getLast()).getTargetNode();
					}
					if (firstOutEdges.size() > 0)
					{
						firstSource = (TSDNode)((TSDEdge)((EdgeList)firstRouting.GetOutEdges()).getLast()).getSourceNode();
					}
					if (secondOutEdges.size() > 0)
					{
						secondSource = (TSDNode)((TSDEdge)((EdgeList)secondRouting.GetOutEdges()).getLast()).getSourceNode();
					}
					// For mode 1, the out-edges and the source node of their last edge replace the
					// in-edges and target node, so both routings are compared by the node they end
					// at.
					if (secondRouting.GetMode() == 1)
					{
						secondTarget = secondSource;
						secondInEdges = secondRouting.GetOutEdges();
					}
					if (firstRouting.GetMode() == 1)
					{
						firstTarget = firstSource;
						firstInEdges = firstRouting.GetOutEdges();
					}
					// Two null nodes also compare equal. In that case both lists are empty,
					// SwapEdgeRoutes returns 0, and nothing is swapped.
					if (firstTarget == secondTarget)
					{
						int changed = SwapEdgeRoutes((EdgeList)secondInEdges, secondRouting.GetMode(), (EdgeList)firstInEdges, firstRouting.GetMode());
						changed += swapCount;
						if (changed != 0)
						{
							swapped = 1;
							// The second center is copied before it is overwritten, so the two
							// connectors fully trade places.
							TSConstPoint center = new TSConstPoint(second.getCenter());
							second.setCenter(first.getCenter());
							first.setCenter(center);
						}
					}
				}
				if (swapped != 0)
				{
					// After a swap, the connector at the other end of the pair's edge loses its
					// user object, which makes later iterations skip it.
					pair = (TSPair)second.getUserObject();
					TSDEdge edge = (TSDEdge)pair.getSecondObject();
					if (first != second && edge != null && second == edge.getSourceConnector())
					{
						if (edge.getTargetConnector() != null)
						{
							edge.getTargetConnector().setUserObject(null);
						}
					}
					else if (first != second && edge != null && second == edge.getTargetConnector() && edge.getSourceConnector() != null)
					{
						edge.getSourceConnector().setUserObject(null);
					}
				}
				second.setUserObject(null);
			}
		}

		/// <summary>
		/// Builds routing settings for the edges in input order. A null filter includes every edge,
		/// and otherwise only edges in the set are kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateRoutingParams(Set filter, List edges)
		{
			TSArrayList result = new TSArrayList();
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				if (filter == null || filter.contains(edge))
				{
					EdgeRoutingParams routingParams = this.GetLayoutContext().CreateEdgeSettings(edge);
					result.add(routingParams);
				}
			}
			return result;
		}

		/// <summary>
		/// Reattaches each detached end, then narrows that end's side mask to one side wherever the
		/// connector's shape lies within the tolerance of the node's shape on that side. Target
		/// ends use the edge cost and source ends use the edge weight. Sides map to bits as
		/// first→1, third→2, second→8 and fourth→4. Each check reads the mask again, so once one
		/// check has narrowed it, a later check passes only if its bit is still set. Example: with
		/// mask 15 and only the third side within 0.1, the mask becomes 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreSharedConnectors(Set edges, Map detachedSources, Map detachedTargets, ConstraintSystem constraints, EdgeEndpointClipper clipper, double tolerance)
		{
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				if (detachedTargets.get(edge) != null)
				{
					TSConnector connector = (TSConnector)detachedTargets.get(edge);
					edge.setTargetConnector(connector);
					TSDNode node = (TSDNode)connector.getOwner();
					RectangularShape connectorShape = (RectangularShape)constraints.FindNode(connector);
					RectangularShape nodeShape = (RectangularShape)constraints.FindNode(node);
					if (StrictMath.abs(connectorShape.GetFirstSideCoordinate() - nodeShape.GetFirstSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeCost(edge) & 1) > 0)
					{
						this.GetLayoutContext().SetEdgeCost(edge, 1);
					}
					if (StrictMath.abs(connectorShape.GetThirdSideCoordinate() - nodeShape.GetThirdSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeCost(edge) & 2) > 0)
					{
						this.GetLayoutContext().SetEdgeCost(edge, 2);
					}
					if (StrictMath.abs(connectorShape.GetSecondSideCoordinate() - nodeShape.GetSecondSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeCost(edge) & 8) > 0)
					{
						this.GetLayoutContext().SetEdgeCost(edge, 8);
					}
					if (StrictMath.abs(connectorShape.GetFourthSideCoordinate() - nodeShape.GetFourthSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeCost(edge) & 4) > 0)
					{
						this.GetLayoutContext().SetEdgeCost(edge, 4);
					}
					// The connector is taken out of the clipper's connector table once it is back
					// on its edge.
					clipper.GetEdgeConnectorTable().GetConnectors().remove(connector);
				}
				if (detachedSources.get(edge) != null)
				{
					TSConnector connector = (TSConnector)detachedSources.get(edge);
					edge.setSourceConnector(connector);
					TSDNode node = (TSDNode)connector.getOwner();
					RectangularShape connectorShape = (RectangularShape)constraints.FindNode(connector);
					RectangularShape nodeShape = (RectangularShape)constraints.FindNode(node);
					if (StrictMath.abs(connectorShape.GetFirstSideCoordinate() - nodeShape.GetFirstSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeWeight(edge) & 1) > 0)
					{
						this.GetLayoutContext().SetEdgeWeight(edge, 1);
					}
					if (StrictMath.abs(connectorShape.GetThirdSideCoordinate() - nodeShape.GetThirdSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeWeight(edge) & 2) > 0)
					{
						this.GetLayoutContext().SetEdgeWeight(edge, 2);
					}
					if (StrictMath.abs(connectorShape.GetSecondSideCoordinate() - nodeShape.GetSecondSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeWeight(edge) & 8) > 0)
					{
						this.GetLayoutContext().SetEdgeWeight(edge, 8);
					}
					if (StrictMath.abs(connectorShape.GetFourthSideCoordinate() - nodeShape.GetFourthSideCoordinate()) < tolerance && (this.GetLayoutContext().GetEdgeWeight(edge) & 4) > 0)
					{
						this.GetLayoutContext().SetEdgeWeight(edge, 4);
					}
					clipper.GetEdgeConnectorTable().GetConnectors().remove(connector);
				}
			}
		}

		/// <summary>
		/// Returns the items of all that are not in excluded. The size difference is only a
		/// capacity hint with a floor of 16, so a negative difference is harmless: 40 items with 10
		/// excluded gives 30, and 5 items with 10 excluded gives 16.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Set Difference(Set all, Set excluded)
		{
			int initialCapacity = all.size() - excluded.size();
			NodeSet result = new NodeSet(Math.Max(16, initialCapacity));
			Iterator iterator = all.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object item = iterator.next();
				if (!excluded.contains(item))
				{
					result.add(item);
				}
			}
			return result;
		}

		/// <summary>
		/// Copies each edge's side masks onto its routing settings, the weight as horizontal flags
		/// and the cost as vertical flags. A mask of 15, with all four bits set, leaves the
		/// settings as they are.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplySideRestrictions(List routingParamsList)
		{
			Iterator iterator = routingParamsList.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				EdgeRoutingParams routingParams = (EdgeRoutingParams)iterator.next();
				TSDEdge edge = routingParams.edge;
				int sides = this.GetLayoutContext().GetEdgeWeight(edge);
				if (sides != 15)
				{
					routingParams.SetHorizontalFlags(sides);
				}
				sides = this.GetLayoutContext().GetEdgeCost(edge);
				if (sides != 15)
				{
					routingParams.SetVerticalFlags(sides);
				}
			}
		}

		/// <summary>
		/// Returns the list's items that are in the set, keeping the list's order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List FilterEdges(Set included, List edges)
		{
			TSArrayList result = new TSArrayList();
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object item = iterator.next();
				if (included.contains(item))
				{
					result.add(item);
				}
			}
			return result;
		}

		/// <summary>
		/// Routes the edges in up to three sessions and then applies labeling, padding and indexed
		/// options in one final run. A second session is set up only when a connector is rejected
		/// or a shared connector was detached. A third is added when the final session has visited
		/// any edges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutEdges(List edges)
		{
			// Collects the edges that take part in the second pass: those with a rejected end,
			// those with a detached shared end, and those the first session visits.
			NodeSet reroutedEdges = new NodeSet();
			EdgeEndpointClipper clipper = new EdgeEndpointClipper(this.GetLayoutContext().CreateLayoutState());
			// Dangling connectors are collected before any routing and reinserted only after the
			// final run.
			DanglingConnectorTracker tracker = new DanglingConnectorTracker();
			tracker.CollectDanglingConnectors(clipper, this.GetLayoutContext());
			TSHashMap detachedSources = new TSHashMap();
			TSHashMap detachedTargets = new TSHashMap();
			// Shared ends are detached before routing so that each is routed on its own.
			// RestoreSharedConnectors puts them back after the first session.
			Set sharedEdges = this.DetachSharedConnectors(edges, clipper, detachedSources, detachedTargets);
			TSArrayList graphs = new TSArrayList(this.GetLayoutContext().Graph().getOwnerGraphManager().numberOfGraphs());
			graphs.add(this.GetLayoutContext().Graph());
			this.GetLayoutContext().Graph().buildAllChildGraphList(graphs);
			// Reversing the list puts the root graph last, so its bounds are updated after those
			// of its child graphs.
			Collections.reverse(graphs);
			Iterator graphIterator = graphs.iterator();
			while (true)
			{
				if (!graphIterator.hasNext())
				{
					break;
				}
				TSDGraph graph = (TSDGraph)graphIterator.next();
				graph.updateBounds(true);
			}
			// Three routers are prepared: the first two with the flag true and the third with
			// false. Which of them is used depends on the branch taken below.
			EdgeRouter2.EnsureTypeInitialized();
			EdgeRouter2 firstRouter = new EdgeRouter2(clipper, this.GetLayoutContext(), true);
			EdgeRouter2.EnsureTypeInitialized();
			EdgeRouter2 secondRouter = new EdgeRouter2(clipper, this.GetLayoutContext(), true);
			EdgeRouter2.EnsureTypeInitialized();
			EdgeRouter2 thirdRouter = new EdgeRouter2(clipper, this.GetLayoutContext(), false);
			NodeList pendingEdges = new NodeList();
			Iterator edgeIterator = edges.iterator();
			while (true)
			{
				if (!edgeIterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				// An edge with a rejected end waits for pairing and rerouting. Every other edge
				// gets weight 5 in the second and third routers.
				if (this.HasUnselectableEnd(edge, clipper))
				{
					reroutedEdges.add(edge);
					pendingEdges.add(edge);
				}
				else
				{
					secondRouter.SetEdgeWeight(edge, 5.0);
					thirdRouter.SetEdgeWeight(edge, 5.0);
				}
			}
			reroutedEdges.addAll(sharedEdges);
			TSArrayList pairedConnectors = new TSArrayList();
			TSArrayList pairedEdges = new TSArrayList();
			Iterator pendingIterator = pendingEdges.iterator();
			while (true)
			{
				if (!pendingIterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)pendingIterator.next();
				int paired = 0;
				// A pair of (routing data, edge) is stored in the connector's user object.
				// ConnectorComparer and SwapCrossingConnectors read it back from there.
				if (this.GetLayoutContext().GetAuxData(edge) != null && edge.getSourceConnector() != null)
				{
					paired = 1;
					TSConnector sourceConnector = edge.getSourceConnector();
					TSPair pair = new TSPair();
					pair.setFirstObject(this.GetLayoutContext().GetAuxData(edge));
					pair.setSecondObject(edge);
					sourceConnector.setUserObject(pair);
					pairedConnectors.add(sourceConnector);
				}
				if (this.GetLayoutContext().GetExtraData(edge) != null && edge.getTargetConnector() != null)
				{
					paired = 1;
					TSConnector targetConnector = edge.getTargetConnector();
					TSPair pair = new TSPair();
					pair.setFirstObject(this.GetLayoutContext().GetExtraData(edge));
					pair.setSecondObject(edge);
					targetConnector.setUserObject(pair);
					pairedConnectors.add(targetConnector);
				}
				if (paired != 0)
				{
					pairedEdges.add(edge);
				}
			}
			// This sort uses the namespace-level ConnectorComparer, not the nested comparer used
			// after the first session.
			TSSort.sort(pairedConnectors, new global::com.soldetro.common.ConnectorComparer());
			NodeList temporaryConnectors = new NodeList();
			// Temporary connectors are added only on paired edges, at ends that have neither a
			// connector nor routing data.
			this.CreateMissingConnectors(pairedEdges, temporaryConnectors);
			// Every edge gets settings here, first adjusted by the clipper and then limited by its
			// side masks.
			List routingParams = this.CreateRoutingParams(null, edges);
			clipper.AdjustEdgeList(routingParams);
			ApplySideRestrictions(routingParams);
			EdgeSpacingCalculator spacingCalculator = new EdgeSpacingCalculator(GetGraph2());
			this.RegisterEdges(edges, clipper, spacingCalculator, this.GetLayoutContext());
			int hasUnselectable = this.HasUnselectableConnectors(clipper) ? 1 : 0;
			LayoutSession session;
			LayoutSession finalSession;
			// This is the two-pass branch. It runs when the clipper rejects any connector or when
			// any connector was shared.
			if (hasUnselectable != 0 || !sharedEdges.isEmpty())
			{
				// The spacing calculator is disabled for the first session, and the second session
				// gets a new one.
				spacingCalculator.SetEnabled(false);
				firstRouter.AddRequests(routingParams);
				TSCommonGraphLayoutHelper.updateGraphLabelsPosition(this.GetLayoutContext().Graph());
				session = this.CreateState(clipper, spacingCalculator, edges, Collections.EMPTY_LIST, edges, true, false, null);
				session.Accept(firstRouter);
				AddOperations(session, false, true);
				session.Run();
				// Edges the first session visited are added to the set routed again in the second
				// session.
				reroutedEdges.addAll(session.GetVisitedItems());
				this.RestoreSharedConnectors(sharedEdges, detachedSources, detachedTargets, session.GetConstraintGraph(), clipper, 0.1);
				// The nested comparer records connector centers when it is built, so the copy must
				// be sorted before any center moves.
				TSArrayList sortedConnectors = new TSArrayList(pairedConnectors);
				TSSort.sort(sortedConnectors, new ConnectorComparer(this, sortedConnectors));
				this.SwapCrossingConnectors(pairedConnectors, sortedConnectors);
				// Temporary connectors are moved to their routed path ends and then numbered
				// negatively. The negative numbers are how RemoveTemporaryConnectors recognizes
				// them.
				this.PlaceConnectorsAtPathEnds(temporaryConnectors, session);
				NumberTemporaryConnectors(temporaryConnectors);
				routingParams = this.CreateRoutingParams(reroutedEdges, edges);
				clipper.AdjustEdgeList(routingParams);
				ApplySideRestrictions(routingParams);
				secondRouter.AddRequests(routingParams);
				TSCommonGraphLayoutHelper.updateGraphLabelsPosition(this.GetLayoutContext().Graph());
				LayoutSession secondSession = this.CreateState(clipper, new EdgeSpacingCalculator(this.GetLayoutContext()), reroutedEdges, FilterEdges(reroutedEdges, edges), reroutedEdges, true, true, session);
				secondSession.Accept(secondRouter);
				AddOperations(secondSession, true, true);
				// Temporary connectors are removed after the second session is set up but before
				// it runs. Their edges keep those ends as clipping points at the connector
				// centers.
				RemoveTemporaryConnectors(pairedEdges);
				finalSession = secondSession;
			}
			else
			{
				firstRouter.AddRequests(routingParams);
				session = this.CreateState(clipper, spacingCalculator, edges, Collections.EMPTY_LIST, edges, true, true, null);
				session.Accept(firstRouter);
				AddOperations(session, true, true);
				finalSession = session;
			}
			// Remaining edges are the rerouted ones the final session did not visit.
			finalSession.CollectItems();
			Set visitedEdges = finalSession.GetVisitedItems();
			Set remainingEdges = this.Difference(reroutedEdges, visitedEdges);
			// If the final session visited any edges, it is run now, and a third pass is set up
			// over the visited edges with every connector selectable. The remaining edges get
			// weight 5 in the third router.
			if (!visitedEdges.isEmpty())
			{
				finalSession.Run();
				Iterator remainingIterator = remainingEdges.iterator();
				while (true)
				{
					if (!remainingIterator.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)remainingIterator.next();
					thirdRouter.SetEdgeWeight(edge, 5.0);
				}
				clipper.SelectAllConnectors();
				List visitedParams = this.CreateRoutingParams(visitedEdges, edges);
				clipper.AdjustEdgeList(visitedParams);
				ApplySideRestrictions(visitedParams);
				thirdRouter.AddRequests(visitedParams);
				LayoutSession thirdSession = this.CreateState(clipper, new EdgeSpacingCalculator(this.GetLayoutContext()), visitedEdges, FilterEdges(reroutedEdges, edges), visitedEdges, false, true, finalSession);
				thirdSession.Accept(thirdRouter);
				AddOperations(thirdSession, true, false);
				finalSession = thirdSession;
			}
			LabelPlacer3 labelPlacer = null;
			// The "Ordering" equalities are cleared from the constraint graph before labeling,
			// scaling and the last run are added.
			finalSession.GetConstraintGraph().ClearEqualities("Ordering");
			if (this.GetLayoutContext().GetHelper() != null)
			{
				labelPlacer = ApplyLabeling(finalSession, this.GetLayoutContext().GetHelper());
			}
			if (this.GetLayoutContext().Padding() != 0f)
			{
				AddScale(finalSession, this.GetLayoutContext().Padding());
			}
			this.AddIndexedOptions(finalSession, 0);
			// When no third pass was added, this is the final session's only run.
			finalSession.Run();
			tracker.ReinsertConnectors();
			if (labelPlacer != null)
			{
				labelPlacer.PlaceUnplacedLabels();
			}
		}

		/// <summary>
		/// Casts the layout input to EdgeRouteCache. Every other method reaches the graph, edges
		/// and options through this cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EdgeRouteCache GetLayoutContext()
		{
			return (EdgeRouteCache)this.GetInput();
		}

		/// <summary>
		/// True when the hidden flag is set, the padding is non-zero, options exist or a helper
		/// exists. In any of these cases layout proceeds even with no edges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool NeedsExtraPass()
		{
			return !(!this.GetLayoutContext().HiddenFlag && this.GetLayoutContext().Padding() == 0f && this.GetLayoutContext().Options() == null && this.GetLayoutContext().GetHelper() == null);
		}

		/// <summary>
		/// Returns -1 when the input, graph or edge collection is null, or when there are no edges
		/// and no extra pass is needed. Returns 0 otherwise. Run still checks the visible edges,
		/// which can be empty even when this passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CheckPreconditions()
		{
			int result = 0;
			if (this.GetInput() == null || this.GetGraph() == null || this.GetLayoutContext().GetEdges() == null || (!this.NeedsExtraPass() && this.GetLayoutContext().GetEdges().isEmpty()))
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Marks each temporary connector with the clipping point at the opposite end of its edge,
		/// sorts the connectors with ConnectorComparator, and then numbers them -1, -2, -3 and so
		/// on in the sorted order. A connector that is no longer either end of its recorded edge
		/// keeps its old user object until the numbering overwrites it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NumberTemporaryConnectors(List connectors)
		{
			Iterator iterator = connectors.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSConnector connector = (TSConnector)iterator.next();
				TSDEdge edge = (TSDEdge)this.temporaryConnectorEdges.get(connector);
				TSConstPoint oppositePoint;
				if (edge.getSourceConnector() != null && edge.getSourceConnector() == connector)
				{
					oppositePoint = edge.getTargetClippingPoint();
					connector.setUserObject(oppositePoint);
				}
				else if (edge.getTargetConnector() != null && edge.getTargetConnector() == connector)
				{
					oppositePoint = edge.getSourceClippingPoint();
					connector.setUserObject(oppositePoint);
				}
			}
			TSSort.sort(connectors, new ConnectorComparator());
			if (!connectors.isEmpty())
			{
				iterator = connectors.iterator();
				ConnectorComparator comparator = new ConnectorComparator();
				TSArrayList group = new TSArrayList();
				object current = iterator.next();
				// Connectors are gathered into runs that share an owner node. Each run is
				// bubble-sorted with the comparator when the owner changes.
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					object previous = current;
					current = iterator.next();
					group.add(previous);
					if (((TSConnector)previous).getOwner() != ((TSConnector)current).getOwner())
					{
						for (int i = group.size() - 1; i >= 0; i--)
						{
							for (int j = 0; j < i; j++)
							{
								int order = comparator.compare(group.get(j), group.get(j + 1));
								if (order > 0)
								{
									object swap = group.get(j);
									group.set(j, group.get(j + 1));
									group.set(j + 1, swap);
								}
							}
						}
						group.clear();
					}
				}
				for (int i = group.size() - 1; i >= 0; i--)
				{
					for (int j = 0; j < i; j++)
					{
						comparator.compare(group.get(j), group.get(j + 1));
					}
				}
				group.clear();
			}
			// Every connector in the list gets a negative number, whatever its earlier user
			// object. Example: three connectors get -1, -2 and -3.
			int index = 0;
			Iterator numberIterator = connectors.iterator();
			while (true)
			{
				if (!numberIterator.hasNext())
				{
					break;
				}
				TSConnector connector = (TSConnector)numberIterator.next();
				connector.setUserObject(new Integer((index + 1) * -1));
				index++;
			}
		}

		/// <summary>
		/// Removes the connectors marked with a negative Integer from each edge end. Before
		/// detaching a connector it copies the center, and that copy becomes the end's clipping
		/// point, so the route keeps its endpoint. Connectors holding any other user object, such
		/// as a TSPair, are left in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveTemporaryConnectors(List edges)
		{
			Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				if (edge.getSourceConnector() != null)
				{
					object userObject = edge.getSourceConnector().getUserObject();
					if (userObject != null && userObject is Integer && ((Integer)userObject).intValue() < 0)
					{
						TSConnector sourceConnector = edge.getSourceConnector();
						sourceConnector.setUserObject(null);
						TSConstPoint center = new TSConstPoint(sourceConnector.getCenter());
						edge.setSourceConnector(null);
						edge.setSourceClipping(center, true);
						((TSDNode)sourceConnector.getOwner()).remove(sourceConnector);
					}
				}
				if (edge.getTargetConnector() != null)
				{
					object userObject = edge.getTargetConnector().getUserObject();
					if (userObject != null && userObject is Integer && ((Integer)userObject).intValue() < 0)
					{
						TSConnector targetConnector = edge.getTargetConnector();
						targetConnector.setUserObject(null);
						TSConstPoint center = new TSConstPoint(targetConnector.getCenter());
						edge.setTargetConnector(null);
						edge.setTargetClipping(center, true);
						((TSDNode)targetConnector.getOwner()).remove(targetConnector);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			// All steps run only when the preconditions pass. Bundle constraints are applied after
			// the edges are laid out, even when no layout was needed.
			if (this.CheckPreconditions() >= 0)
			{
				this.GetLayoutContext().ResetDefaults();
				if (this.GetLayoutContext().GetBundleConstraints() != null && !this.GetLayoutContext().GetBundleConstraints().isEmpty())
				{
					// Compression is turned off whenever any bundle constraint exists.
					this.UseCompression = false;
				}
				List edges = this.GetLayoutContext().GetVisibleEdges();
				if (!edges.isEmpty() || this.NeedsExtraPass())
				{
					this.LayoutEdges(edges);
				}
				ApplyBundleConstraints();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyBundleConstraints()
		{
			BundleConstraintSolver solver = new BundleConstraintSolver(this.GetLayoutContext());
			Iterator iterator = this.GetLayoutContext().GetBundleConstraints().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSBundleConstraint bundleConstraint = (TSBundleConstraint)iterator.next();
				solver.ApplyConstraint(bundleConstraint);
			}
		}

		/// <summary>
		/// True only for the pairs 3 and 2, or 0 and 1, in either order. Example: (0, 1) gives
		/// true, (0, 2) gives false, and any pair involving -1 gives false.
		/// </summary>
		public static bool AreOppositeSides(
			int firstSide,
			int secondSide)
		{
			int result = 0;
			if ((firstSide == 3 && secondSide == 2) || (firstSide == 2 && secondSide == 3) || (firstSide == 0 && secondSide == 1) || (firstSide == 1 && secondSide == 0))
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// Orders paired connectors by owner ID, then by side code, then by the ID and side of the
		/// node their routing reaches, and finally by clip point along the side. Ties within 1.2
		/// are settled by checking whether the segments from each clip point to the recorded
		/// connector position cross. Each connector's user object must be a TSPair. Because a
		/// crossing swaps the recorded positions, compare changes state, and results depend on the
		/// order of comparisons.
		/// </summary>
		[SourceFile(null)]
		internal class ConnectorComparer : Comparator
		{
			internal ConnectorOrderLayout owner;

			/// <summary>
			/// Holds a copy of each connector's center taken when the comparer was built, keyed by
			/// connector.
			/// </summary>
			private Map positions;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectorComparer(ConnectorOrderLayout owner, List connectors)
			{
				this.owner = owner;
				this.positions = new TSHashMap();
				Iterator iterator = connectors.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSConnector connector = (TSConnector)iterator.next();
					// The map stores copies of the connector centers, so SwapPositions changes
					// only the recorded points.
					this.positions.put(connector, new TSPoint(connector.getCenter()));
				}
			}

			/// <summary>
			/// Exchanges the two recorded points' coordinates in place, so later comparisons see
			/// the connectors in each other's places.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void SwapPositions(TSConnector first, TSConnector second)
			{
				TSPoint firstPoint = (TSPoint)this.positions.get(first);
				TSPoint secondPoint = (TSPoint)this.positions.get(second);
				double value = firstPoint.getX();
				firstPoint.setX(secondPoint.getX());
				secondPoint.setX(value);
				value = firstPoint.getY();
				firstPoint.setY(secondPoint.getY());
				secondPoint.setY(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object first, object second)
			{
				TSConnector firstConnector = (TSConnector)first;
				TSConnector secondConnector = (TSConnector)second;
				int result = 0;
				TSPair firstPair = (TSPair)firstConnector.getUserObject();
				TSPair secondPair = (TSPair)secondConnector.getUserObject();
				TSDEdge firstEdge = (TSDEdge)firstPair.getSecondObject();
				TSDEdge secondEdge = (TSDEdge)secondPair.getSecondObject();
				EdgeRouting firstRouting = (EdgeRouting)firstPair.getFirstObject();
				EdgeRouting secondRouting = (EdgeRouting)secondPair.getFirstObject();
				if (firstConnector.getOwner().getID() < secondConnector.getOwner().getID())
				{
					result = -1;
				}
				else if (firstConnector.getOwner().getID() > secondConnector.getOwner().getID())
				{
					result = 1;
				}
				else
				{
					// For connectors on the same owner, the side code comes first. Equal sides
					// lead to a comparison of the routes' far ends.
					int firstSide = ConnectorOrderLayout.GetConnectorSide(firstConnector);
					int secondSide = ConnectorOrderLayout.GetConnectorSide(secondConnector);
					if (firstSide == secondSide)
					{
						TSDEdge firstLastEdge;
						TSPoint firstEndPoint;
						TSDNode firstNode;
						int firstNodeSide;
						TSConstPoint firstClipPoint;
						// Mode 0 reads the far end from the last in-edge's target, and any other
						// mode reads it from the last out-edge's source. The clip point is taken
						// from the paired edge's opposite end.
						if (firstRouting.GetMode() == 0)
						{
							firstLastEdge = (TSDEdge)((EdgeList)firstRouting.GetInEdges()).getLast();
							firstEndPoint = (TSPoint)firstLastEdge.getTargetClippingPoint();
							firstNode = (TSDNode)firstLastEdge.getTargetNode();
							firstNodeSide = ConnectorOrderLayout.GetPointSide(firstEndPoint, firstNode.getBounds());
							firstClipPoint = firstEdge.getSourceClippingPoint();
						}
						else
						{
							firstLastEdge = (TSDEdge)((EdgeList)firstRouting.GetOutEdges()).getLast();
							firstEndPoint = (TSPoint)firstLastEdge.getSourceClippingPoint();
							firstNode = (TSDNode)firstLastEdge.getSourceNode();
							firstNodeSide = ConnectorOrderLayout.GetPointSide(firstEndPoint, firstNode.getBounds());
							firstClipPoint = firstEdge.getTargetClippingPoint();
						}
						TSDEdge secondLastEdge;
						TSPoint secondEndPoint;
						TSDNode secondNode;
						int secondNodeSide;
						TSConstPoint secondClipPoint;
						if (secondRouting.GetMode() == 0)
						{
							secondLastEdge = (TSDEdge)((EdgeList)secondRouting.GetInEdges()).getLast();
							secondEndPoint = (TSPoint)secondLastEdge.getTargetClippingPoint();
							secondNode = (TSDNode)secondLastEdge.getTargetNode();
							secondNodeSide = ConnectorOrderLayout.GetPointSide(secondEndPoint, secondNode.getBounds());
							secondClipPoint = secondEdge.getSourceClippingPoint();
						}
						else
						{
							secondLastEdge = (TSDEdge)((EdgeList)secondRouting.GetOutEdges()).getLast();
							secondEndPoint = (TSPoint)secondLastEdge.getSourceClippingPoint();
							secondNode = (TSDNode)secondLastEdge.getSourceNode();
							secondNodeSide = ConnectorOrderLayout.GetPointSide(secondEndPoint, secondNode.getBounds());
							secondClipPoint = secondEdge.getTargetClippingPoint();
						}
						if (firstNode.getID() == secondNode.getID() && firstNodeSide == secondNodeSide)
						{
							int tie = 0;
							// Both sides are equal here, so sides 0 and 1 compare by Y and sides 2
							// and 3 by X. Side -1 matches neither branch and leaves the result at
							// 0. Example: Y values 10 and 11 differ by less than 1.2 and tie,
							// while 10 and 12 give -1.
							if (firstSide == 0 || secondSide == 1)
							{
								if (StrictMath.abs(firstClipPoint.getY() - secondClipPoint.getY()) < 1.2)
								{
									tie = 1;
								}
								else if (firstClipPoint.getY() < secondClipPoint.getY())
								{
									result = -1;
								}
								else if (firstClipPoint.getY() > secondClipPoint.getY())
								{
									result = 1;
								}
							}
							else if (firstSide == 2 || secondSide == 3)
							{
								if (StrictMath.abs(firstClipPoint.getX() - secondClipPoint.getX()) < 1.2)
								{
									tie = 1;
								}
								else if (firstClipPoint.getX() < secondClipPoint.getX())
								{
									result = -1;
								}
								else if (firstClipPoint.getX() > secondClipPoint.getX())
								{
									result = 1;
								}
							}
							if (tie != 0)
							{
								TSSegment firstSegment = new TSSegment(firstClipPoint, (TSPoint)this.positions.get(firstConnector));
								TSSegment secondSegment = new TSSegment(secondClipPoint, (TSPoint)this.positions.get(secondConnector));
								TSConstPoint crossing = firstSegment.intersection(secondSegment);
								// A crossing counts only if it lies more than 0.1 from both the
								// first clip point and the first connector's recorded position.
								// This keeps segments that only touch at their ends from counting
								// as crossed.
								if (crossing != null && crossing.distance(firstClipPoint) > 0.1 && crossing.distance((TSPoint)this.positions.get(firstConnector)) > 0.1)
								{
									result = 1;
									SwapPositions(firstConnector, secondConnector);
								}
								else
								{
									result = 0;
								}
							}
						}
						else if (firstNode.getID() < secondNode.getID() || (firstNode.getID() == secondNode.getID() && firstNodeSide < secondNodeSide))
						{
							result = -1;
						}
						else if (firstNode.getID() > secondNode.getID() || (firstNode.getID() == secondNode.getID() && firstNodeSide > secondNodeSide))
						{
							result = 1;
						}
					}
					else if (firstSide < secondSide)
					{
						result = -1;
					}
					else if (firstSide > secondSide)
					{
						result = 1;
					}
				}
				return result;
			}

			/// <summary>
			/// Equality is Java object equality applied to this comparer.
			/// </summary>
			[HideFromJava]
			bool Comparator.equals(object obj)
			{
				return java.lang.Object.instancehelper_equals(this, obj);
			}
		}
	}
}
