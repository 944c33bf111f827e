/*
 * Static helpers used by layout code on drawing graphs gather intergraph edges, traversed graphs
 * and labels, straighten edges by removing bends and spreading parallel edges, route self-loops,
 * and recompute where edge ends clip against nodes and movable connectors. The straightening path
 * runs makeStraightEdges → straightenNodeEdges → spreadNodeEdges and routeSelfLoops →
 * spreadParallelEdges → setEndPointLocation or clipEdge → adjustClipping. Along that path,
 * constrainConnectorOffset writes into one shared static point that each caller reads right
 * afterwards. Other members add separation, sequence and alignment constraints for four lists of
 * contact nodes, refresh label positions and report whether any label moved, and write graphs to
 * .tsv files, numbering repeated names through a static map.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.layout
{
	public class TSCommonGraphLayoutHelper : global::java.lang.Object
	{
		/// <summary>
		/// Set once in the static constructor from debug level 3; when true, updateLabelPosition
		/// prints a message whenever a label moves.
		/// </summary>
		protected internal static bool TS_DEBUG;

		/// <summary>
		/// Maps a base file name to the next suffix number for uniqueFileName; created in the
		/// static constructor and kept for the life of the process, so numbering continues across
		/// calls.
		/// </summary>
		private static global::java.util.Map saveCounts;

		/// <summary>
		/// Scratch point filled by constrainConnectorOffset and read by adjustClipping and
		/// setEndPointLocation immediately afterwards; every call overwrites it, so its value is
		/// only meaningful between those two steps.
		/// </summary>
		private static global::com.soldetro.drawing.geometry.TSPoint offsetPoint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EmptyHook()
		{
		}

		/// <summary>
		/// Returns the intergraph edges of tsdg's graph manager that sit under the anchor graph,
		/// whose transform graph is tsdg itself (compared by reference), and that are reachable. A
		/// manager without an intergraph, or with no intergraph edges, yields an empty list rather
		/// than null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List getOwnedIntergraphEdges(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::java.util.List list = new global::com.soldetro.common.NodeList();
			global::com.soldetro.graph.PrinoVanManager graphManager = tsdg.getOwnerGraphManager();
			if (graphManager.queryIntergraph() != null)
			{
				global::java.util.List intergraphEdges = graphManager.intergraphEdges();
				if (!intergraphEdges.isEmpty())
				{
					global::java.util.Iterator iterator = intergraphEdges.iterator();
					while (iterator.hasNext())
					{
						global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
						if (edge.isUnderAnchorGraph() && object.ReferenceEquals(edge.getTransformGraph(), tsdg) && edge.isReachable())
						{
							list.add(edge);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Resets every node of tsdg that is not expanded to its original size through the internal
		/// setter; expanded nodes are left untouched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setOriginalNodeSize(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::java.util.Iterator iterator = tsdg.nodes().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				if (!node.isExpanded())
				{
					node.setSizeInternal(node.getOriginalSize());
				}
			}
		}

		/// <summary>
		/// Lists the graphs an edge passes through: its transform graph first, then each graph from
		/// the source node's owner up toward the transform graph, then the same walk for the target
		/// side. Example: a source in graph A nested in B nested in transform graph T, with the
		/// target directly in T, gives [T, A, B]. Each walk stops only on reaching the transform
		/// graph by reference, so each end must be nested in or below it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List getTraversedGraphList(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::com.soldetro.drawing.TSDGraph transformGraph = (global::com.soldetro.drawing.TSDGraph)tsde.getTransformGraph();
			global::java.util.List list = new global::com.soldetro.common.NodeList();
			list.add(transformGraph);
			global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)tsde.getSourceNode().getOwnerGraph();
			while (!object.ReferenceEquals(graph, transformGraph))
			{
				list.add(graph);
				graph = global::com.soldetro.drawing.complexity.TSNestingManager.nestedWithinGraph(graph);
			}
			graph = (global::com.soldetro.drawing.TSDGraph)tsde.getTargetNode().getOwnerGraph();
			while (!object.ReferenceEquals(graph, transformGraph))
			{
				list.add(graph);
				graph = global::com.soldetro.drawing.complexity.TSNestingManager.nestedWithinGraph(graph);
			}
			return list;
		}

		/// <summary>
		/// Returns the intergraph edges under the anchor graph whose transform graph is any graph
		/// in s. The graph manager is taken from whichever graph the set's iterator yields first,
		/// so the graphs in s are expected to share one manager. An empty set gives an empty list
		/// without touching any manager.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List getIntergraphEdgeList(global::java.util.Set s)
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::com.soldetro.util.TSArrayList list;
			if (!s.isEmpty())
			{
				global::com.soldetro.drawing.TSDGraphManager graphManager = (global::com.soldetro.drawing.TSDGraphManager)((global::com.soldetro.drawing.TSDGraph)s.iterator().next()).getOwnerGraphManager();
				// Capacity is the manager's total intergraph edge count, an upper bound on what
				// the filter below can keep.
				list = new global::com.soldetro.util.TSArrayList(graphManager.numberOfIntergraphEdges());
				global::java.util.Iterator iterator = graphManager.intergraphEdges().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
					if (edge.isUnderAnchorGraph() && s.contains(edge.getTransformGraph()))
					{
						list.add(edge);
					}
				}
			}
			else
			{
				list = new global::com.soldetro.util.TSArrayList(0);
			}
			return list;
		}

		/// <summary>
		/// Refreshes label positions for every node (including its connectors) and every edge of
		/// tsdg, and returns true if any label moved by more than the tolerance in
		/// updateLabelPosition. The whole pass is skipped, returning false, when numberOfLabels
		/// reports zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateGraphLabelsPosition(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			if (tsdg.numberOfLabels() > 0)
			{
				bool moved = false;
				global::java.util.Iterator iterator = tsdg.nodes().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDNode tsdn = (global::com.soldetro.drawing.TSDNode)iterator.next();
					// The |= operator does not short-circuit, so every node's labels are updated
					// even after a move has been seen.
					moved |= updateNodeLabelsPosition(tsdn);
				}
				iterator = tsdg.edges().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge tsde = (global::com.soldetro.drawing.TSDEdge)iterator.next();
					moved |= updateEdgeLabelsPosition(tsde);
				}
				return moved;
			}
			return false;
		}

		/// <summary>
		/// Builds constraints for four lists of contact nodes and registers them with tscm. Each
		/// nonempty list gets a separation constraint from the remaining nodes of tsdg, using
		/// directions 0, 2, 1 and 3 and spacings d1 to d4 in that order. l5, l6 and l7 collect
		/// separation, sequence and alignment constraints; when null, fresh lists are used,
		/// otherwise the caller's lists are appended to and any constraints already in them are
		/// also registered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void addConstraintsForContactNodes(global::com.soldetro.drawing.TSDGraph tsdg, TSConstraintManager tscm, global::java.util.List l1, global::java.util.List l2, global::java.util.List l3, global::java.util.List l4, double d1, double d2, double d3, double d4, global::java.util.List l5, global::java.util.List l6, global::java.util.List l7)
		{
			global::java.util.List constraints = l5;
			global::java.util.List constraints2 = l6;
			global::java.util.List constraints3 = l7;
			if (constraints == null)
			{
				constraints = new global::com.soldetro.common.NodeList();
			}
			if (constraints2 == null)
			{
				constraints2 = new global::com.soldetro.common.NodeList();
			}
			if (constraints3 == null)
			{
				constraints3 = new global::com.soldetro.common.NodeList();
			}
			// otherNodes holds every node of tsdg that is in none of the four lists. It is the
			// second side of each separation constraint, so contact nodes are separated only from
			// ordinary nodes, not from each other.
			global::java.util.List otherNodes = new global::com.soldetro.common.NodeList(tsdg.nodes());
			otherNodes.removeAll(new global::com.soldetro.common.NodeSet(l1));
			otherNodes.removeAll(new global::com.soldetro.common.NodeSet(l2));
			otherNodes.removeAll(new global::com.soldetro.common.NodeSet(l3));
			otherNodes.removeAll(new global::com.soldetro.common.NodeSet(l4));
			if (!l1.isEmpty())
			{
				constraints.add(createSeparationConstraint(l1, otherNodes, 0, d1));
			}
			// A separation needs only one node, while sequence and alignment need at least two to
			// relate. The first two lists pair sequence direction 1 with alignment direction 0;
			// the last two swap these to sequence 0 and alignment 1.
			if (l1.size() > 1)
			{
				constraints2.add(createSequenceConstraint(l1, 1));
				constraints3.add(createAlignmentConstraint(l1, 0));
			}
			if (!l2.isEmpty())
			{
				constraints.add(createSeparationConstraint(l2, otherNodes, 2, d2));
			}
			if (l2.size() > 1)
			{
				constraints2.add(createSequenceConstraint(l2, 1));
				constraints3.add(createAlignmentConstraint(l2, 0));
			}
			if (!l3.isEmpty())
			{
				constraints.add(createSeparationConstraint(l3, otherNodes, 1, d3));
			}
			if (l3.size() > 1)
			{
				constraints2.add(createSequenceConstraint(l3, 0));
				constraints3.add(createAlignmentConstraint(l3, 1));
			}
			if (!l4.isEmpty())
			{
				constraints.add(createSeparationConstraint(l4, otherNodes, 3, d4));
			}
			if (l4.size() > 1)
			{
				constraints2.add(createSequenceConstraint(l4, 0));
				constraints3.add(createAlignmentConstraint(l4, 1));
			}
			// Constraints reach the manager grouped by kind: all separations first, then
			// sequences, then alignments, each group in list order.
			global::java.util.Iterator iterator = constraints.iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				tscm.addConstraint(constraint);
			}
			iterator = constraints2.iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				tscm.addConstraint(constraint);
			}
			iterator = constraints3.iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				tscm.addConstraint(constraint);
			}
		}

		/// <summary>
		/// Applies the per-edge discardEdgeConnectors to every edge of tsdg: connectors in s are
		/// reset to zero offsets and each edge's calculated clippings are dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void discardEdgeConnectors(global::com.soldetro.drawing.TSDGraph tsdg, global::java.util.Set s)
		{
			global::java.util.Iterator iterator = tsdg.edges().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge tsde = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				discardEdgeConnectors(tsde, s);
			}
		}

		/// <summary>
		/// Straightens all edges of tsdg. Bends are removed first, so the spreading that follows
		/// starts from straight edges; then each node's edges are spread and its self-loops rebuilt
		/// with spacing d. Only when b is true are movable connectors in s then moved to face away
		/// from the largest angular gap between their edges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void makeStraightEdges(global::com.soldetro.drawing.TSDGraph tsdg, double d, global::java.util.Set s, bool b)
		{
			discardAllBends(tsdg);
			straightenNodeEdges(tsdg, d, s);
			if (b)
			{
				placeConnectorsInLargestGap(tsdg, s);
			}
		}

		/// <summary>
		/// Recomputes one end of tsde: the source end when b1 is true, otherwise the target end.
		/// The end is processed only when it has no connector, or its connector is in s and has
		/// degree one; a connector outside s or shared by several edges is left alone. The clip
		/// point is where the node shape meets the line from the node center toward the adjacent
		/// bend, or toward the opposite end point when the adjacent node is not a path node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void adjustClipping(global::com.soldetro.drawing.TSDEdge tsde, bool b1, global::java.util.Set s, bool b2)
		{
			global::com.soldetro.drawing.TSDGraph transformGraph = (global::com.soldetro.drawing.TSDGraph)tsde.getTransformGraph();
			global::com.soldetro.drawing.TSConnector connector;
			if (b1)
			{
				connector = tsde.getSourceConnector();
			}
			else
			{
				connector = tsde.getTargetConnector();
			}
			if (connector != null && (!s.contains(connector) || connector.degree() > 1))
			{
				return;
			}
			if (b1)
			{
				global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)tsde.getSourceNode();
				global::com.soldetro.drawing.geometry.TSPoint clipPoint = new global::com.soldetro.drawing.geometry.TSPoint(sourceNode.getCenter());
				global::com.soldetro.drawing.geometry.TSShape shape = sourceNode.getShape();
				global::com.soldetro.drawing.TSGNode nextNode = (global::com.soldetro.drawing.TSGNode)tsde.getSourceEdge().getTargetNode();
				global::com.soldetro.drawing.geometry.TSPoint towardPoint;
				if (nextNode.isPathNode())
				{
					towardPoint = new global::com.soldetro.drawing.geometry.TSPoint(nextNode.getCenter());
				}
				else
				{
					towardPoint = new global::com.soldetro.drawing.geometry.TSPoint(tsde.getTargetPoint());
				}
				// Both points are mapped back through the owner graph's expanded transform, so the
				// intersection is computed in the same local coordinates as the node's local
				// center and size.
				global::com.soldetro.drawing.TSDGraph ownerGraph = (global::com.soldetro.drawing.TSDGraph)((global::com.soldetro.graph.PrinoVanObject)sourceNode).getOwner();
				if (ownerGraph != null)
				{
					ownerGraph.inverseExpandedTransformPoint(clipPoint);
					ownerGraph.inverseExpandedTransformPoint(towardPoint);
				}
				global::com.soldetro.drawing.geometry.TSConstPoint intersectionPoint = shape.intersection(clipPoint.getX(), clipPoint.getY(), towardPoint.getX(), towardPoint.getY(), sourceNode.getLocalCenterX(), sourceNode.getLocalCenterY(), sourceNode.getLocalWidth(), sourceNode.getLocalHeight());
				// If the shape test finds no crossing, the node center itself is kept, giving a
				// zero offset.
				if (intersectionPoint != null)
				{
					clipPoint.setLocation(intersectionPoint);
				}
				double offsetX = clipPoint.getX() - sourceNode.getLocalCenterX();
				double offsetY = clipPoint.getY() - sourceNode.getLocalCenterY();
				// A connector stores the point as fractions of the node's local size, with
				// constant offsets zeroed. Example: offset (15, -10) on a node 60 wide and 40 high
				// gives proportional offsets 0.25 and -0.25. Without a connector, the calculated
				// clipping is discarded only when b2 is false; with b2 true the end is left as it
				// is.
				if (connector != null)
				{
					// Passes the shared offsetPoint as output; it is read on the next two lines,
					// before any other call can overwrite it.
					constrainConnectorOffset(connector, tsde, offsetX, offsetY, offsetPoint);
					connector.setProportionalXOffset(offsetPoint.getX() / sourceNode.getLocalWidth());
					connector.setProportionalYOffset(offsetPoint.getY() / sourceNode.getLocalHeight());
					connector.setConstantXOffset(0.0);
					connector.setConstantYOffset(0.0);
					// When the connector's node lies in a graph other than the edge's transform
					// graph, its labels are pulled inside that owner graph's local bounds.
					if (!object.ReferenceEquals(ownerGraph, transformGraph) && connector.labels().size() > 0)
					{
						moveConnectorLabelsInside(connector);
					}
				}
				else if (!b2)
				{
					tsde.discardCalculatedSourceClipping();
				}
				return;
			}
			// Target end: the same steps as above, mirrored, starting from the edge's target
			// center and aiming at the preceding bend or the source point.
			global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)tsde.getTargetNode();
			global::com.soldetro.drawing.geometry.TSPoint targetClipPoint = new global::com.soldetro.drawing.geometry.TSPoint(tsde.getTargetCenter());
			global::com.soldetro.drawing.geometry.TSShape targetShape = targetNode.getShape();
			global::com.soldetro.drawing.TSGNode previousNode = (global::com.soldetro.drawing.TSGNode)tsde.getTargetEdge().getSourceNode();
			global::com.soldetro.drawing.geometry.TSPoint fromPoint;
			if (previousNode.isPathNode())
			{
				fromPoint = new global::com.soldetro.drawing.geometry.TSPoint(previousNode.getCenter());
			}
			else
			{
				fromPoint = new global::com.soldetro.drawing.geometry.TSPoint(tsde.getSourcePoint());
			}
			global::com.soldetro.drawing.TSDGraph targetOwnerGraph = (global::com.soldetro.drawing.TSDGraph)((global::com.soldetro.graph.PrinoVanObject)targetNode).getOwner();
			if (targetOwnerGraph != null)
			{
				targetOwnerGraph.inverseExpandedTransformPoint(targetClipPoint);
				targetOwnerGraph.inverseExpandedTransformPoint(fromPoint);
			}
			global::com.soldetro.drawing.geometry.TSConstPoint targetIntersection = targetShape.intersection(targetClipPoint.getX(), targetClipPoint.getY(), fromPoint.getX(), fromPoint.getY(), targetNode.getLocalCenterX(), targetNode.getLocalCenterY(), targetNode.getLocalWidth(), targetNode.getLocalHeight());
			if (targetIntersection != null)
			{
				targetClipPoint.setLocation(targetIntersection.getX(), targetIntersection.getY());
			}
			double targetOffsetX = targetClipPoint.getX() - targetNode.getLocalCenterX();
			double targetOffsetY = targetClipPoint.getY() - targetNode.getLocalCenterY();
			if (connector != null)
			{
				constrainConnectorOffset(connector, tsde, targetOffsetX, targetOffsetY, offsetPoint);
				connector.setProportionalXOffset(offsetPoint.getX() / targetNode.getLocalWidth());
				connector.setProportionalYOffset(offsetPoint.getY() / targetNode.getLocalHeight());
				connector.setConstantXOffset(0.0);
				connector.setConstantYOffset(0.0);
				if (!object.ReferenceEquals(targetOwnerGraph, transformGraph) && connector.labels().size() > 0)
				{
					moveConnectorLabelsInside(connector);
				}
			}
			else if (!b2)
			{
				tsde.discardCalculatedTargetClipping();
			}
		}

		/// <summary>
		/// Collects every label relevant to laying out tsdg in this order: labels of intergraph
		/// edges whose transform graph is tsdg, then the edge, node and connector labels built by
		/// tsdg itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List getGraphLabels(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::com.soldetro.common.NodeSet graphSet = new global::com.soldetro.common.NodeSet(1);
			graphSet.add(tsdg);
			global::java.util.List intergraphEdgeList = getIntergraphEdgeList(graphSet);
			global::com.soldetro.util.TSDList intergraphLabels = new global::com.soldetro.util.TSDList();
			global::java.util.Iterator iterator = intergraphEdgeList.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				intergraphLabels.addAll(edge.labels());
			}
			global::com.soldetro.util.TSDList labels = new global::com.soldetro.util.TSDList();
			labels.addAll(intergraphLabels);
			labels.addAll(tsdg.buildEdgeLabels());
			labels.addAll(tsdg.buildNodeLabels());
			labels.addAll(tsdg.buildConnectorLabels());
			return labels;
		}

		/// <summary>
		/// Removes all path nodes (bends) from every edge of tsdg, leaving each edge as a single
		/// segment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void discardAllBends(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::java.util.Iterator iterator = tsdg.edges().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				edge.discardAllPathNodes();
			}
		}

		/// <summary>
		/// Concatenates the labels of every edge in l, keeping edge order; each element is cast, so
		/// l must hold only TSDEdge objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List getEdgeLabels(global::java.util.List l)
		{
			global::java.util.List list = new global::com.soldetro.common.NodeList();
			global::java.util.Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				list.addAll(edge.labels());
			}
			return list;
		}

		/// <summary>
		/// Creates a graph manager with event firing, geometry change notification and bounds
		/// updating all turned off, so geometry changes made on it during layout neither fire
		/// events nor recompute bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.soldetro.drawing.TSDGraphManager newDGraphManager()
		{
			global::com.soldetro.drawing.TSDGraphManager graphManager = new global::com.soldetro.drawing.TSDGraphManager();
			((global::com.soldetro.util.events.TSBaseEventManager)graphManager.getEventManager()).setFireEvents(false);
			graphManager.setGeometryChangeNotified(false);
			graphManager.setBoundsUpdatingEnabled(false);
			return graphManager;
		}

		/// <summary>
		/// Places one end of tsde at offset (d1, d2) from its node's center: the source end when b1
		/// is true, otherwise the target end. Without a connector, the offset becomes a
		/// proportional clipping on the edge. A connector is moved only if it is in s and all its
		/// edges lead to the same opposite node and connector; any other connector is left
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setEndPointLocation(double d1, double d2, bool b1, global::com.soldetro.drawing.TSDEdge tsde, global::java.util.Set s, bool b2)
		{
			global::com.soldetro.drawing.TSDGraph transformGraph = (global::com.soldetro.drawing.TSDGraph)tsde.getTransformGraph();
			global::com.soldetro.drawing.TSConnector connector;
			global::com.soldetro.drawing.TSDNode node;
			global::com.soldetro.drawing.TSConnector otherConnector;
			global::com.soldetro.drawing.TSDNode otherNode;
			if (b1)
			{
				connector = tsde.getSourceConnector();
				node = (global::com.soldetro.drawing.TSDNode)tsde.getSourceNode();
				otherConnector = tsde.getTargetConnector();
				otherNode = (global::com.soldetro.drawing.TSDNode)tsde.getTargetNode();
			}
			else
			{
				connector = tsde.getTargetConnector();
				node = (global::com.soldetro.drawing.TSDNode)tsde.getTargetNode();
				otherConnector = tsde.getSourceConnector();
				otherNode = (global::com.soldetro.drawing.TSDNode)tsde.getSourceNode();
			}
			if (connector == null)
			{
				// Proportions fall back to 0 for a zero width or height instead of dividing by
				// zero. Example: d1 = 15 on a node 30 wide gives 0.5; on a node 0 wide it gives 0.
				double xProportion = 0.0;
				double yProportion = 0.0;
				if (node.getWidth() != 0.0)
				{
					xProportion = d1 / node.getWidth();
				}
				if (node.getHeight() != 0.0)
				{
					yProportion = d2 / node.getHeight();
				}
				if (b1)
				{
					tsde.setSourceClipping(xProportion, yProportion, true);
				}
				else
				{
					tsde.setTargetClipping(xProportion, yProportion, true);
				}
			}
			else if (s.contains(connector) && isUniformlyConnected(connector))
			{
				// A connector shared by several parallel edges cannot take any one edge's shifted
				// offset. It is therefore placed where the node shape meets the line from the node
				// center to the opposite connector's center, or to the opposite node's center when
				// there is no opposite connector.
				if (connector.degree() > 1)
				{
					global::com.soldetro.drawing.geometry.TSConstPoint towardPoint;
					if (otherConnector != null)
					{
						towardPoint = otherConnector.getCenter();
					}
					else
					{
						towardPoint = otherNode.getCenter();
					}
					global::com.soldetro.drawing.geometry.TSConstPoint intersectionPoint = node.getShape().intersection(node.getCenterX(), node.getCenterY(), towardPoint.getX(), towardPoint.getY(), node.getCenterX(), node.getCenterY(), node.getWidth(), node.getHeight());
					if (intersectionPoint != null)
					{
						d1 = intersectionPoint.getX() - node.getCenterX();
						d2 = intersectionPoint.getY() - node.getCenterY();
					}
				}
				// After clamping and converting to proportions with the same zero-size guard, the
				// edge's calculated clipping for this end is discarded so the end follows the
				// connector.
				constrainConnectorOffset(connector, tsde, d1, d2, offsetPoint);
				double xProportion = 0.0;
				double yProportion = 0.0;
				if (node.getWidth() != 0.0)
				{
					xProportion = offsetPoint.getX() / node.getWidth();
				}
				if (node.getHeight() != 0.0)
				{
					yProportion = offsetPoint.getY() / node.getHeight();
				}
				connector.setProportionalXOffset(xProportion);
				connector.setProportionalYOffset(yProportion);
				connector.setLocalConstantXOffset(0.0);
				connector.setLocalConstantYOffset(0.0);
				if (b1)
				{
					tsde.discardCalculatedSourceClipping();
				}
				else
				{
					tsde.discardCalculatedTargetClipping();
				}
				// Labels are pulled inside the owner graph only when the connector's node is not
				// in the edge's transform graph.
				if (!object.ReferenceEquals(transformGraph, node.getOwnerGraph()) && connector.labels().size() > 0)
				{
					moveConnectorLabelsInside(connector);
				}
			}
		}

		/// <summary>
		/// With b false, i is returned unchanged; with b true, values 0 and 2 swap, as do 1 and 3.
		/// Example: getDirection(3, true) is 1 and getDirection(3, false) is 3. Values outside 0 to
		/// 3 are returned unchanged either way.
		/// </summary>
		public static int getDirection(int i, bool b)
		{
			if (b)
			{
				switch (i)
				{
				case 3:
					return 1;
				case 1:
					return 3;
				case 0:
					return 2;
				case 2:
					return 0;
				}
			}
			return i;
		}

		/// <summary>
		/// Filters getGraphLabels(tsdg) down to the labels the labeling input data marks as fixed,
		/// keeping the order of getGraphLabels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List getFixedLabels(TSServiceInputData tssid, global::com.soldetro.drawing.TSDGraph tsdg)
		{
			TSLabelingInputTailor labelingTailor = new TSLabelingInputTailor(tssid);
			global::java.util.List graphLabels = getGraphLabels(tsdg);
			global::com.soldetro.util.TSDList fixedLabels = new global::com.soldetro.util.TSDList();
			global::java.util.Iterator iterator = graphLabels.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSLabel label = (global::com.soldetro.drawing.TSLabel)iterator.next();
				if (labelingTailor.getFixed(label))
				{
					fixedLabels.add(label);
				}
			}
			return fixedLabels;
		}

		/// <summary>
		/// For a graph nested within a node, returns a new rectangle equal to that node's bounds
		/// shrunk on each side by the graph tailor's nested view spacing; the node's own bounds are
		/// not modified. Returns null when tsdg is not nested in any node. Example: a node spanning
		/// left 0 to right 100 with left and right spacing 5 gives left 5 and right 95.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.soldetro.drawing.geometry.TSRect getNestedGraphFrameBounds(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::com.soldetro.drawing.TSDNode nestingNode = global::com.soldetro.drawing.complexity.TSNestingManager.nestedWithinNode(tsdg);
			if (nestingNode != null)
			{
				global::com.soldetro.drawing.geometry.TSRect rect = new global::com.soldetro.drawing.geometry.TSRect(nestingNode.getBounds());
				global::com.soldetro.drawing.PrinoVanTailor tailor = tsdg.getTailor();
				rect.setLeft(rect.getLeft() + tailor.getLeftNestedViewSpacing());
				rect.setRight(rect.getRight() - tailor.getRightNestedViewSpacing());
				rect.setBottom(rect.getBottom() + tailor.getBottomNestedViewSpacing());
				rect.setTop(rect.getTop() - tailor.getTopNestedViewSpacing());
				return rect;
			}
			return null;
		}

		/// <summary>
		/// Shrinks the frame bounds further by the tailor's original margins; this is the rectangle
		/// the edge-label overload of moveLabelInsideBounds uses. Example: frame left 5 with an
		/// original left margin of 10 gives left 15. Null is passed through when tsdg is not
		/// nested.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.soldetro.drawing.geometry.TSRect getNestedGraphMaximumBounds(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			global::com.soldetro.drawing.geometry.TSRect rect = getNestedGraphFrameBounds(tsdg);
			if (rect != null)
			{
				global::com.soldetro.drawing.PrinoVanTailor tailor = tsdg.getTailor();
				rect.setLeft(rect.getLeft() + tailor.getOriginalLeftMargin());
				rect.setRight(rect.getRight() - tailor.getOriginalRightMargin());
				rect.setBottom(rect.getBottom() + tailor.getOriginalBottomMargin());
				rect.setTop(rect.getTop() - tailor.getOriginalTopMargin());
			}
			return rect;
		}

		/// <summary>
		/// Reads the edge's source attachment side, keeping only the low four bits. When all four
		/// bits are set, the source node's own attachment side is used instead; when the result is
		/// zero, 15 is returned. Example: an edge value of 0x1F masks to 15, so the node value is
		/// consulted; if that masks to 0, the method returns 15.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getSourceAttachmentSides(TSServiceInputData tssid, global::com.soldetro.drawing.TSDEdge tsde)
		{
			TSRoutingInputTailor routingTailor = new TSRoutingInputTailor(tssid);
			int sides = routingTailor.getSourceAttachmentSide(tsde) & 0xF;
			if (sides == 15)
			{
				sides = routingTailor.getAttachmentSide((global::com.soldetro.drawing.TSDNode)tsde.getSourceNode()) & 0xF;
			}
			if (sides == 0)
			{
				return 15;
			}
			return sides;
		}

		/// <summary>
		/// Mirror of getSourceAttachmentSides for the target end, falling back to the target node's
		/// attachment side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getTargetAttachmentSides(TSServiceInputData tssid, global::com.soldetro.drawing.TSDEdge tsde)
		{
			TSRoutingInputTailor routingTailor = new TSRoutingInputTailor(tssid);
			int sides = routingTailor.getTargetAttachmentSide(tsde) & 0xF;
			if (sides == 15)
			{
				sides = routingTailor.getAttachmentSide((global::com.soldetro.drawing.TSDNode)tsde.getTargetNode()) & 0xF;
			}
			if (sides == 0)
			{
				return 15;
			}
			return sides;
		}

		/// <summary>
		/// Looks up the maximum bounds of the label's transform graph and, when that graph is
		/// nested in a node, delegates to the rectangle overload. For a graph that is not nested it
		/// returns false without moving the label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool moveLabelInsideBounds(global::com.soldetro.drawing.TSEdgeLabel tsel)
		{
			global::com.soldetro.drawing.TSDGraph transformGraph = (global::com.soldetro.drawing.TSDGraph)tsel.getTransformGraph();
			global::com.soldetro.drawing.geometry.TSRect nestedGraphMaximumBounds = getNestedGraphMaximumBounds(transformGraph);
			if (nestedGraphMaximumBounds != null)
			{
				return moveLabelInsideBounds((global::com.soldetro.drawing.TSLabel)tsel, nestedGraphMaximumBounds);
			}
			return false;
		}

		/// <summary>
		/// Maps 2 to 0, 0 to 3, 3 to 1, and every other value, including 1, to 2. Applying it
		/// repeatedly to 2 therefore cycles 2, 0, 3, 1, 2.
		/// </summary>
		public static int rotateSide(int i)
		{
			switch (i)
			{
			case 2:
				return 0;
			case 0:
				return 3;
			case 3:
				return 1;
			default:
				return 2;
			}
		}

		/// <summary>
		/// Re-routes the edges of l with spacing d. Edges that still have bends are only
		/// re-clipped. The rest are sorted with EdgeNodeIdComparer and split into runs that share
		/// the endpoint with the lower node ID. Runs of two or more are spread by
		/// spreadParallelEdges around that node, and single edges are clipped. A null list does
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void routeStraightEdges(global::java.util.List l, double d, global::java.util.Set s)
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			if (l == null)
			{
				return;
			}
			// Works on a copy, so removing bent edges does not alter the caller's list.
			global::java.util.List list = new global::com.soldetro.common.NodeList(l);
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (edge.numberOfPathNodes() > 0)
				{
					iterator.remove();
					clipEdge(edge, s, true);
				}
			}
			global::com.soldetro.util.TSSort.sort(list, new EdgeNodeIdComparer());
			// Sized to the whole list, the largest possible group; it is reused for each group,
			// with groupSize as its length.
			global::com.soldetro.drawing.TSDEdge[] group = new global::com.soldetro.drawing.TSDEdge[list.size()];
			int groupSize = 0;
			global::com.soldetro.drawing.TSDNode groupNode = null;
			iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				global::com.soldetro.drawing.TSDNode lowerNode = (global::com.soldetro.drawing.TSDNode)edge.getSourceNode();
				// The lower-ID endpoint is the grouping key. Example: edges 7→3, 3→9 and 5→8 have
				// lower nodes 3, 3 and 5, so the first two form one group. Groups break whenever
				// the key changes between neighbours, so this relies on the sort keeping edges
				// with the same lower node adjacent.
				if (edge.getTargetNode().getID() < edge.getSourceNode().getID())
				{
					lowerNode = (global::com.soldetro.drawing.TSDNode)edge.getTargetNode();
				}
				if (!object.ReferenceEquals(groupNode, lowerNode))
				{
					if (groupSize > 1)
					{
						spreadParallelEdges(groupNode, group, groupSize, d, s);
					}
					else if (groupSize == 1)
					{
						clipEdge(group[0], s, true);
					}
					groupNode = lowerNode;
					groupSize = 0;
				}
				group[groupSize] = edge;
				groupSize++;
			}
			// Flushes the last group, which the loop leaves pending because a group is only
			// processed when the next key differs.
			if (groupSize > 1)
			{
				spreadParallelEdges(groupNode, group, groupSize, d, s);
			}
			else if (groupSize == 1)
			{
				clipEdge(group[0], s, true);
			}
		}

		/// <summary>
		/// Checks whether tscr leaves at least the tailor's original margin on every side of tsdg's
		/// current bounds, with a relative tolerance of one part in a billion. Only if all four
		/// sides fit are the margins set to the actual gaps and, for a nested graph, the nesting
		/// manager told to update its node; the result says whether they fit. Example: bounds left
		/// 10, frame left 0 and original left margin 5 give a gap of 10 ≥ 5, so the left margin
		/// becomes 10.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool setGraphFrameBounds(global::com.soldetro.drawing.TSDGraph tsdg, global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			global::com.soldetro.drawing.geometry.TSConstRect bounds = tsdg.getBounds();
			double leftMargin = bounds.getLeft() - tscr.getLeft();
			double bottomMargin = bounds.getBottom() - tscr.getBottom();
			double rightMargin = tscr.getRight() - bounds.getRight();
			double topMargin = tscr.getTop() - bounds.getTop();
			global::com.soldetro.drawing.PrinoVanTailor tailor = tsdg.getTailor();
			bool fits = true;
			fits &= tailor.getOriginalLeftMargin() <= leftMargin * 1.000000001;
			fits &= tailor.getOriginalRightMargin() <= rightMargin * 1.000000001;
			fits &= tailor.getOriginalBottomMargin() <= bottomMargin * 1.000000001;
			fits &= tailor.getOriginalTopMargin() <= topMargin * 1.000000001;
			// The max calls only set a floor; when fits is true each gap is already at least the
			// original margin, up to the tolerance.
			rightMargin = global::java.lang.Math.max(rightMargin, tailor.getOriginalRightMargin());
			leftMargin = global::java.lang.Math.max(leftMargin, tailor.getOriginalLeftMargin());
			bottomMargin = global::java.lang.Math.max(bottomMargin, tailor.getOriginalBottomMargin());
			topMargin = global::java.lang.Math.max(topMargin, tailor.getOriginalTopMargin());
			if (fits)
			{
				tailor.setBottomMarginInternal(bottomMargin);
				tailor.setTopMarginInternal(topMargin);
				tailor.setLeftMarginInternal(leftMargin);
				tailor.setRightMarginInternal(rightMargin);
				global::com.soldetro.drawing.complexity.TSNestingManager manager = global::com.soldetro.drawing.complexity.TSNestingManager.getManager((global::com.soldetro.drawing.TSDGraphManager)tsdg.getOwnerGraphManager());
				global::com.soldetro.drawing.TSDNode nestingNode = global::com.soldetro.drawing.complexity.TSNestingManager.nestedWithinNode(tsdg);
				if (nestingNode != null)
				{
					manager.updateOnNestedGraphBoundsChange(nestingNode);
				}
			}
			return fits;
		}

		/// <summary>
		/// Adds a graph to tsdgm and turns off its geometry change notification before returning
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.soldetro.drawing.TSDGraph addDGraph(global::com.soldetro.drawing.TSDGraphManager tsdgm)
		{
			global::com.soldetro.drawing.TSDGraph graph = (global::com.soldetro.drawing.TSDGraph)tsdgm.addGraph();
			graph.setGeometryChangeNotified(false);
			return graph;
		}

		/// <summary>
		/// Lets the label shift its own bounds through ltShiftBounds, then reports whether its
		/// local center moved by more than 0.01 in x or y. Example: a center moving from (10, 10)
		/// to (10.005, 10.02) counts as moved because of the y change. In debug mode the same test
		/// is made and a message printed when it passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateLabelPosition(global::com.soldetro.drawing.TSLabel tsl)
		{
			double localCenterX = tsl.getLocalCenterX();
			double localCenterY = tsl.getLocalCenterY();
			tsl.ltShiftBounds();
			if (TS_DEBUG)
			{
				double deltaX = localCenterX - tsl.getLocalCenterX();
				double deltaY = localCenterY - tsl.getLocalCenterY();
				bool moved = global::java.lang.Math.abs(deltaX) > 0.01 || global::java.lang.Math.abs(deltaY) > 0.01;
				if (moved)
				{
					global::com.soldetro.util.TSSystem.println("Label moved");
				}
				return moved;
			}
			return global::java.lang.Math.abs(localCenterX - tsl.getLocalCenterX()) > 0.01 || global::java.lang.Math.abs(localCenterY - tsl.getLocalCenterY()) > 0.01;
		}

		/// <summary>
		/// Saves with b true, so the file name is str plus .tsv with no numbering, and a later save
		/// under the same name writes to the same file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void saveGraph(global::com.soldetro.drawing.TSDGraph tsdg, string str)
		{
			saveGraph(tsdg, str, true);
		}

		/// <summary>
		/// Re-clips both ends of every edge of tsdg against its nodes or movable connectors in s.
		/// Passing true means ends without a connector keep their current calculated clipping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void clipEdges(global::com.soldetro.drawing.TSDGraph tsdg, global::java.util.Set s)
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::java.util.Iterator iterator = tsdg.edges().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge tsde = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				clipEdge(tsde, s, true);
			}
		}

		/// <summary>
		/// Writes the whole graph manager to str plus .tsv without changing its anchor graph; a
		/// FileNotFoundException ends the method without further action.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void saveGraphManager(global::com.soldetro.drawing.TSDGraphManager tsdgm, string str)
		{
			try
			{
				global::com.soldetro.drawing.xml.TSDGraphManagerXMLWriter writer = new global::com.soldetro.drawing.xml.TSDGraphManagerXMLWriter(str + ".tsv");
				writer.setGraphManager(tsdgm);
				writer.write();
			}
			catch (global::java.io.FileNotFoundException)
			{
			}
		}

		/// <summary>
		/// Runs updateGraphLabelsPosition over the graphs that tsdgm.graphs(true) returns and
		/// reports whether any label moved; every graph is processed regardless of earlier results.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateGraphManagerLabelsPosition(global::com.soldetro.drawing.TSDGraphManager tsdgm)
		{
			bool moved = false;
			global::java.util.Iterator iterator = tsdgm.graphs(true).iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDGraph tsdg = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				moved |= updateGraphLabelsPosition(tsdg);
			}
			return moved;
		}

		/// <summary>
		/// Tests whether a line parallel to (directionX, directionY), shifted sideways by offset,
		/// meets the shape placed at center with the bounds' size. scale makes the perpendicular
		/// (directionY, -directionX) exactly offset long, and the test segment runs from center +
		/// direction to center - direction, both shifted. Example: direction (3, 4) and offset 10
		/// give scale 2 and a sideways shift of (8, -6).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool crossesShape(double directionX, double directionY, double offset, global::com.soldetro.drawing.geometry.TSConstPoint center, global::com.soldetro.drawing.geometry.TSShape shape, global::com.soldetro.drawing.geometry.TSConstRect bounds)
		{
			double scale = offset / global::java.lang.StrictMath.sqrt(directionX * directionX + directionY * directionY);
			return shape.intersection(center.getX() + directionX + scale * directionY, center.getY() + directionY - scale * directionX, center.getX() - directionX + scale * directionY, center.getY() - directionY - scale * directionX, center.getX(), center.getY(), bounds.getWidth(), bounds.getHeight()) != null;
		}

		/// <summary>
		/// Finds by bisection the range of sideways offsets for which a line along the direction
		/// still crosses the shape. The largest positive offset is stored as the pair's second
		/// object and the most negative as its first. Each search starts with 0 treated as inside
		/// and ±1e21 as outside, and halves the interval until it is under 0.0001, about 83
		/// halvings. The bisection finds the boundary only when the crossing offsets form one
		/// interval containing 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void computeOffsetRange(double directionX, double directionY, global::com.soldetro.drawing.geometry.TSShape shape, global::com.soldetro.drawing.geometry.TSConstRect bounds, global::com.soldetro.util.TSPair range)
		{
			global::com.soldetro.drawing.geometry.TSConstPoint center = bounds.getCenter();
			double inside = 0.0;
			double outside = 1E+21;
			while (outside - inside > 0.0001)
			{
				double middle = (inside + outside) / 2.0;
				if (crossesShape(directionX, directionY, middle, center, shape, bounds))
				{
					inside = middle;
				}
				else
				{
					outside = middle;
				}
			}
			range.setSecondObject(new global::java.lang.Double(inside));
			inside = 0.0;
			outside = -1E+21;
			while (inside - outside > 0.0001)
			{
				double middle = (inside + outside) / 2.0;
				if (crossesShape(directionX, directionY, middle, center, shape, bounds))
				{
					inside = middle;
				}
				else
				{
					outside = middle;
				}
			}
			range.setFirstObject(new global::java.lang.Double(inside));
		}

		/// <summary>
		/// Returns true when every incident edge of connector leads to the same opposite node and
		/// the same opposite connector as the first incident edge, compared by reference; a
		/// connector with no edges counts as uniform. Example: two edges from this connector to
		/// connector C on node B are uniform, but adding a third that ends on B without a connector
		/// makes it not uniform.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isUniformlyConnected(global::com.soldetro.drawing.TSConnector connector)
		{
			bool uniform = true;
			global::com.soldetro.drawing.TSDNode oppositeNode = null;
			global::com.soldetro.drawing.TSConnector oppositeConnector = null;
			global::java.util.List incidentEdges = connector.incidentEdges();
			global::java.util.Iterator iterator = incidentEdges.iterator();
			if (incidentEdges.size() > 0)
			{
				global::com.soldetro.drawing.TSDEdge firstEdge = (global::com.soldetro.drawing.TSDEdge)incidentEdges.get(0);
				if (object.ReferenceEquals(firstEdge.getSourceConnector(), connector))
				{
					oppositeNode = (global::com.soldetro.drawing.TSDNode)firstEdge.getTargetNode();
					oppositeConnector = firstEdge.getTargetConnector();
				}
				else
				{
					oppositeNode = (global::com.soldetro.drawing.TSDNode)firstEdge.getSourceNode();
					oppositeConnector = firstEdge.getSourceConnector();
				}
			}
			while (iterator.hasNext() && uniform)
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (object.ReferenceEquals(edge.getSourceConnector(), connector))
				{
					if (!object.ReferenceEquals(oppositeNode, edge.getTargetNode()) || !object.ReferenceEquals(oppositeConnector, edge.getTargetConnector()))
					{
						uniform = false;
					}
				}
				else if (!object.ReferenceEquals(oppositeNode, edge.getSourceNode()) || !object.ReferenceEquals(oppositeConnector, edge.getSourceConnector()))
				{
					uniform = false;
				}
			}
			return uniform;
		}

		/// <summary>
		/// Writes (offsetX, offsetY) into result, clamping it only for intergraph edges whose
		/// connector's node lies outside the edge's transform graph; the connector's box is then
		/// kept within that owner graph's local bounds. Example: graph left 0, node center x 10,
		/// offsetX -12 and connector width 4 put the box's left edge at -4, so x moves to 2 and the
		/// stored offset becomes -8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void constrainConnectorOffset(global::com.soldetro.drawing.TSConnector connector, global::com.soldetro.drawing.TSDEdge edge, double offsetX, double offsetY, global::com.soldetro.drawing.geometry.TSPoint result)
		{
			result.setLocation(offsetX, offsetY);
			if (!edge.isIntergraphEdge())
			{
				return;
			}
			global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)connector.getOwner();
			global::com.soldetro.drawing.TSDGraph ownerGraph = (global::com.soldetro.drawing.TSDGraph)node.getOwnerGraph();
			if (!object.ReferenceEquals(ownerGraph, edge.getTransformGraph()))
			{
				double x = node.getLocalCenterX() + offsetX;
				double y = node.getLocalCenterY() + offsetY;
				double halfWidth = connector.getLocalWidth() / 2.0;
				double halfHeight = connector.getLocalHeight() / 2.0;
				if (x - halfWidth < ownerGraph.getLocalLeft())
				{
					x = ownerGraph.getLocalLeft() + halfWidth;
				}
				else if (x + halfWidth > ownerGraph.getLocalRight())
				{
					x = ownerGraph.getLocalRight() - halfWidth;
				}
				if (y - halfHeight < ownerGraph.getLocalBottom())
				{
					y = ownerGraph.getLocalBottom() + halfHeight;
				}
				else if (y + halfHeight > ownerGraph.getLocalTop())
				{
					y = ownerGraph.getLocalTop() - halfHeight;
				}
				result.setX(x - node.getLocalCenterX());
				result.setY(y - node.getLocalCenterY());
			}
		}

		/// <summary>
		/// For each node, spreads its non-loop edges and then rebuilds its self-loops. The graph
		/// bounds are updated at the end because loop bends are placed outside the nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void straightenNodeEdges(global::com.soldetro.drawing.TSDGraph graph, double spacing, global::java.util.Set connectorSet)
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::java.util.Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				spreadNodeEdges(node, spacing, connectorSet);
				routeSelfLoops(node, spacing, connectorSet);
			}
			graph.updateBounds();
		}

		/// <summary>
		/// For each connector in connectorSet whose edges do not all lead to one place, takes the
		/// unit directions from the connector to each edge's far clipping point and finds the
		/// largest angular gap between neighbouring directions. The connector then moves to where
		/// the node shape meets the ray opposite that gap's bisector. Connectors whose largest gap
		/// is under π are counted per node, and a node with exactly one such connector has it
		/// recentred on the node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void placeConnectorsInLargestGap(global::com.soldetro.drawing.TSDGraph graph, global::java.util.Set connectorSet)
		{
			global::com.soldetro.util.TSHashMap connectorCounts = new global::com.soldetro.util.TSHashMap();
			global::com.soldetro.util.TSHashMap lastConnectors = new global::com.soldetro.util.TSHashMap();
			global::java.util.Iterator iterator = connectorSet.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)iterator.next();
				if (isUniformlyConnected(connector))
				{
					continue;
				}
				global::java.util.List incidentEdges = connector.incidentEdges();
				global::com.soldetro.util.TSDList directions = new global::com.soldetro.util.TSDList();
				global::java.util.Iterator edgeIterator = incidentEdges.iterator();
				while (edgeIterator.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
					global::com.soldetro.drawing.geometry.TSConstPoint farPoint;
					if (object.ReferenceEquals(edge.getSourceConnector(), connector))
					{
						farPoint = edge.getTargetClippingPoint();
					}
					else
					{
						farPoint = edge.getSourceClippingPoint();
					}
					// A far point within 0.01 of the connector center gives no usable direction,
					// so (0, 1) is used instead.
					double deltaX = farPoint.getX() - connector.getCenterX();
					double deltaY = farPoint.getY() - connector.getCenterY();
					double length = global::java.lang.StrictMath.sqrt(deltaX * deltaX + deltaY * deltaY);
					if (length < 0.01)
					{
						length = 1.0;
						deltaX = 0.0;
						deltaY = 1.0;
					}
					directions.add(new global::com.soldetro.drawing.geometry.TSConstPoint(deltaX / length, deltaY / length));
				}
				// Starting from the last sorted direction makes the first gap measured the one
				// that wraps from the end of the order back to its start.
				global::com.soldetro.util.TSSort.sort(directions, new PointAngleComparer());
				global::com.soldetro.drawing.geometry.TSConstPoint previous = (global::com.soldetro.drawing.geometry.TSConstPoint)directions.get(directions.size() - 1);
				double largestGap = double.Epsilon;
				global::com.soldetro.drawing.geometry.TSPoint gapDirection = new global::com.soldetro.drawing.geometry.TSPoint(1.0, 1.0);
				edgeIterator = directions.iterator();
				while (edgeIterator.hasNext())
				{
					global::com.soldetro.drawing.geometry.TSConstPoint current = (global::com.soldetro.drawing.geometry.TSConstPoint)edgeIterator.next();
					// angleBetween gives the turn from previous to current; the gap's bisector is
					// previous rotated by half that gap in the same sense. Example: previous (1,
					// 0) and a gap of π give a half angle of π/2 and a bisector of (0, -1).
					double gap = angleBetween(previous, current);
					if (gap > largestGap)
					{
						largestGap = gap;
						double sine = global::java.lang.StrictMath.sin(gap / 2.0);
						double cosine = global::java.lang.StrictMath.cos(gap / 2.0);
						gapDirection.setLocation(previous.getX() * cosine + previous.getY() * sine, (0.0 - previous.getX()) * sine + previous.getY() * cosine);
					}
					previous = current;
				}
				// Reversed, so the connector is placed on the side facing away from the widest
				// empty direction.
				gapDirection.setLocation(0.0 - gapDirection.getX(), 0.0 - gapDirection.getY());
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)connector.getOwner();
				global::com.soldetro.drawing.geometry.TSShape shape = node.getShape();
				// Height plus width exceeds any half-diagonal of the node, so the ray's end lies
				// outside the node and the shape test can find the boundary crossing.
				double reach = node.getHeight() + node.getWidth();
				global::com.soldetro.drawing.geometry.TSConstPoint intersectionPoint = shape.intersection(node.getCenterX(), node.getCenterY(), node.getCenterX() + gapDirection.getX() * reach, node.getCenterY() + gapDirection.getY() * reach, node.getCenterX(), node.getCenterY(), node.getWidth(), node.getHeight());
				if (intersectionPoint != null)
				{
					connector.setCenter(intersectionPoint);
				}
				if (largestGap < global::System.Math.PI)
				{
					global::java.lang.Integer count = (global::java.lang.Integer)connectorCounts.get(node);
					if (count == null)
					{
						count = new global::java.lang.Integer(0);
					}
					connectorCounts.put(node, new global::java.lang.Integer(count.intValue() + 1));
					lastConnectors.put(node, connector);
				}
			}
			iterator = connectorCounts.keySet().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				if (((global::java.lang.Integer)connectorCounts.get(node)).intValue() == 1)
				{
					global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)lastConnectors.get(node);
					connector.setCenter(node.getCenter());
				}
			}
		}

		/// <summary>
		/// Gives each self-loop leaving node two bends beyond its top edge. The k-th loop spans
		/// k·spacing on either side of the center at a height of (k + 2)·spacing past the top, so
		/// successive loops nest outside each other. Example: spacing 10 puts the first loop's
		/// bends at center ∓ 10, top + 30 and the second loop's at ∓ 20, top + 40.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void routeSelfLoops(global::com.soldetro.drawing.TSDNode node, double spacing, global::java.util.Set connectorSet)
		{
			int loopIndex = 1;
			global::com.soldetro.drawing.geometry.TSConstRect bounds = node.getBounds();
			global::java.util.Iterator iterator = node.outEdges().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
				if (!object.ReferenceEquals(edge.getSourceNode(), edge.getTargetNode()))
				{
					continue;
				}
				global::com.soldetro.drawing.TSPEdge pathEdge = edge.getSourceEdge();
				double loopLeft = bounds.getCenterX() - loopIndex * spacing;
				double loopRight = bounds.getCenterX() + loopIndex * spacing;
				double loopTop = bounds.getTop() + (loopIndex + 2) * spacing;
				global::com.soldetro.drawing.TSPNode firstBend = edge.addPathNode(pathEdge, new global::com.soldetro.drawing.geometry.TSPoint(loopLeft, loopTop));
				pathEdge = firstBend.getOutEdge();
				global::com.soldetro.drawing.TSPNode secondBend = edge.addPathNode(pathEdge, new global::com.soldetro.drawing.geometry.TSPoint(loopRight, loopTop));
				clipEdge(edge, connectorSet, false);
				global::com.soldetro.drawing.geometry.TSConstPoint sourceClippingPoint = edge.getSourceClippingPoint();
				global::com.soldetro.drawing.geometry.TSConstPoint targetClippingPoint = edge.getTargetClippingPoint();
				global::com.soldetro.drawing.geometry.TSConstSegment firstSegment = new global::com.soldetro.drawing.geometry.TSConstSegment(sourceClippingPoint.getX(), sourceClippingPoint.getY(), loopLeft, loopTop);
				// If the segment from the source clip point to the left bend crosses the segment
				// from the right bend to the target clip point, the loop would cross itself. The
				// bends then swap sides and the ends are clipped again.
				if (firstSegment.intersection(loopRight, loopTop, targetClippingPoint.getX(), targetClippingPoint.getY()) != null)
				{
					firstBend.setCenter(loopRight, loopTop);
					secondBend.setCenter(loopLeft, loopTop);
					clipEdge(edge, connectorSet, false);
				}
				loopIndex++;
			}
		}

		/// <summary>
		/// Takes the first count edges of edges, all incident to node, and groups them by what they
		/// attach to at the far end. The key is the far connector's ID when that connector is fixed
		/// (outside connectorSet or shared by several edges), otherwise the far node's ID. Each
		/// group of two or more is fanned out sideways across the widest band both end shapes
		/// allow; single edges are just clipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void spreadParallelEdges(global::com.soldetro.drawing.TSDNode node, global::com.soldetro.drawing.TSDEdge[] edges, int count, double spacing, global::java.util.Set connectorSet)
		{
			int[] order = new int[count];
			double[] keys = new double[count];
			for (int j = 0; j < count; j++)
			{
				global::com.soldetro.drawing.TSDEdge edge = edges[j];
				if (object.ReferenceEquals(edge.getSourceNode(), node))
				{
					global::com.soldetro.drawing.TSConnector targetConnector = edge.getTargetConnector();
					if (targetConnector != null && (!connectorSet.contains(targetConnector) || targetConnector.incidentEdges().size() > 1))
					{
						keys[j] = targetConnector.getID();
					}
					else
					{
						keys[j] = edge.getTargetNode().getID();
					}
				}
				else
				{
					global::com.soldetro.drawing.TSConnector sourceConnector = edge.getSourceConnector();
					if (sourceConnector != null && (!connectorSet.contains(sourceConnector) || sourceConnector.incidentEdges().size() > 1))
					{
						keys[j] = sourceConnector.getID();
					}
					else
					{
						keys[j] = edge.getSourceNode().getID();
					}
				}
			}
			// order receives the edge indices sorted by key, so equal keys become adjacent and
			// each run forms one group.
			new TSQuickSort().sort(count, keys, order);
			global::com.soldetro.drawing.geometry.TSConstRect bounds = node.getBounds();
			global::com.soldetro.drawing.geometry.TSConstPoint center = bounds.getCenter();
			int k = 0;
			while (k < count)
			{
				double key = keys[order[k]];
				int groupSize = 1;
				while (k + groupSize < count && keys[order[k + groupSize]] == key)
				{
					groupSize++;
				}
				if (groupSize > 1)
				{
					global::com.soldetro.drawing.TSDEdge firstEdge = edges[order[k]];
					global::com.soldetro.drawing.TSDNode otherNode = (global::com.soldetro.drawing.TSDNode)firstEdge.getSourceNode();
					global::com.soldetro.drawing.TSConnector otherConnector;
					global::com.soldetro.drawing.TSConnector ownConnector;
					if (object.ReferenceEquals(otherNode, node))
					{
						otherNode = (global::com.soldetro.drawing.TSDNode)firstEdge.getTargetNode();
						otherConnector = firstEdge.getTargetConnector();
						ownConnector = firstEdge.getSourceConnector();
					}
					else
					{
						otherConnector = firstEdge.getSourceConnector();
						ownConnector = firstEdge.getTargetConnector();
					}
					global::com.soldetro.drawing.geometry.TSConstRect otherBounds = otherNode.getBounds();
					global::com.soldetro.drawing.geometry.TSConstPoint otherCenter = otherBounds.getCenter();
					double deltaX = otherCenter.getX() - center.getX();
					double deltaY = otherCenter.getY() - center.getY();
					global::com.soldetro.drawing.geometry.TSShape ownShape;
					// The near shape is the near connector's when that connector is fixed,
					// otherwise the node's; the far shape is the far connector's whenever one
					// exists.
					if (ownConnector != null && (!connectorSet.contains(ownConnector) || ownConnector.incidentEdges().size() > 1))
					{
						ownShape = ownConnector.getShape();
					}
					else
					{
						ownShape = node.getShape();
					}
					global::com.soldetro.drawing.geometry.TSShape otherShape = ((otherConnector == null) ? otherNode.getShape() : otherConnector.getShape());
					global::com.soldetro.util.TSPair ownRange = new global::com.soldetro.util.TSPair();
					global::com.soldetro.util.TSPair otherRange = new global::com.soldetro.util.TSPair();
					computeOffsetRange(deltaX, deltaY, ownShape, bounds, ownRange);
					computeOffsetRange(deltaX, deltaY, otherShape, otherBounds, otherRange);
					double ownFirst = ((global::java.lang.Double)ownRange.getFirstObject()).doubleValue();
					double otherFirst = ((global::java.lang.Double)otherRange.getFirstObject()).doubleValue();
					double ownSecond = ((global::java.lang.Double)ownRange.getSecondObject()).doubleValue();
					double otherSecond = ((global::java.lang.Double)otherRange.getSecondObject()).doubleValue();
					// low and high bound the offsets at which a line between the two centers
					// crosses both shapes. They are then made symmetric around zero using the
					// smaller magnitude. Example: ranges giving low -30 and high 40 become -30 and
					// 30.
					double low = ((ownFirst < otherFirst) ? otherFirst : ownFirst);
					double high = ((ownSecond > otherSecond) ? otherSecond : ownSecond);
					if (global::java.lang.StrictMath.abs(high) > global::java.lang.StrictMath.abs(low))
					{
						high = 0.0 - low;
					}
					else
					{
						low = 0.0 - high;
					}
					// A band narrower than spacing collapses to 0, stacking the group on the
					// center line; otherwise spacing/2 is kept clear at each side. Continuing the
					// example with spacing 10 gives low -25 and high 25.
					if (high - low < spacing)
					{
						low = 0.0;
						high = 0.0;
					}
					else
					{
						low += spacing / 2.0;
						high -= spacing / 2.0;
					}
					// Edges sit spacing apart when that fits, centred in the band; otherwise the
					// step shrinks to fill the band. Example: three edges in the band -25 to 25
					// need 20, so the extra 30 shifts low to -10 and the offsets are -10, 0 and
					// 10.
					double step = spacing;
					if (high - low < (groupSize - 1) * spacing)
					{
						step = (high - low) / (groupSize - 1);
					}
					else
					{
						double extra = high - low - (groupSize - 1) * spacing;
						low += extra / 2.0;
					}
					for (int l = 0; l < groupSize; l++)
					{
						global::com.soldetro.drawing.TSDEdge edge = edges[order[k + l]];
						double length = global::java.lang.Math.sqrt(deltaX * deltaX + deltaY * deltaY);
						double scale = 0.0;
						if (length > 0.0)
						{
							scale = (low + l * step) / length;
						}
						// (shiftX, shiftY) is the perpendicular (deltaY, -deltaX) scaled to length
						// low + l·step; coincident centers give no shift.
						double shiftX = scale * deltaY;
						double shiftY = (0.0 - scale) * deltaX;
						// Intergraph ends are set directly to the shift plus or minus the
						// center-to-center vector, with sign -1 when node is the source and +1
						// otherwise, and setEndPointLocation applies its connector handling and
						// clamping.
						if (edge.isIntergraphEdge())
						{
							double sign = ((!object.ReferenceEquals(edge.getSourceNode(), node)) ? 1.0 : (-1.0));
							setEndPointLocation(shiftX + sign * deltaX, shiftY + sign * deltaY, true, edge, connectorSet, true);
							setEndPointLocation(shiftX - sign * deltaX, shiftY - sign * deltaY, false, edge, connectorSet, true);
						}
						else
						{
							global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)edge.getSourceNode();
							global::com.soldetro.drawing.geometry.TSShape sourceShape = sourceNode.getShape();
							global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)edge.getTargetNode();
							global::com.soldetro.drawing.geometry.TSShape targetShape = targetNode.getShape();
							// delta is flipped so it points from the source node toward the target
							// node for the shape tests below. It is flipped back afterwards
							// because later edges in the group reuse it.
							if (!object.ReferenceEquals(sourceNode, node))
							{
								deltaX = 0.0 - deltaX;
								deltaY = 0.0 - deltaY;
							}
							global::com.soldetro.drawing.geometry.TSConstPoint sourcePoint = sourceShape.intersection(sourceNode.getCenterX() - deltaX + shiftX, sourceNode.getCenterY() - deltaY + shiftY, sourceNode.getCenterX() + deltaX + shiftX, sourceNode.getCenterY() + deltaY + shiftY, sourceNode.getCenterX(), sourceNode.getCenterY(), sourceNode.getWidth(), sourceNode.getHeight());
							global::com.soldetro.drawing.geometry.TSConstPoint targetPoint = targetShape.intersection(targetNode.getCenterX() + deltaX + shiftX, targetNode.getCenterY() + deltaY + shiftY, targetNode.getCenterX() - deltaX + shiftX, targetNode.getCenterY() - deltaY + shiftY, targetNode.getCenterX(), targetNode.getCenterY(), targetNode.getWidth(), targetNode.getHeight());
							if (sourcePoint != null && targetPoint != null)
							{
								// Each end is nudged by a thousandth of the center-to-center
								// vector, the source end backward and the target end forward,
								// before being stored.
								setEndPointLocation(sourcePoint.getX() - sourceNode.getCenterX() - deltaX * 0.001, sourcePoint.getY() - sourceNode.getCenterY() - deltaY * 0.001, true, edge, connectorSet, true);
								setEndPointLocation(targetPoint.getX() - targetNode.getCenterX() + deltaX * 0.001, targetPoint.getY() - targetNode.getCenterY() + deltaY * 0.001, false, edge, connectorSet, true);
							}
							if (!object.ReferenceEquals(sourceNode, node))
							{
								deltaX = 0.0 - deltaX;
								deltaY = 0.0 - deltaY;
							}
						}
						// Both ends then run the edge's own clipping adjustment, after the new
						// offsets are set.
						edge.adjustClipping(true);
						edge.adjustClipping(false);
					}
				}
				else
				{
					global::com.soldetro.drawing.TSDEdge singleEdge = edges[order[k]];
					clipEdge(singleEdge, connectorSet, true);
				}
				k += groupSize;
			}
		}

		/// <summary>
		/// For unit vectors, returns the angle turned from first to second, in the sense that takes
		/// (1, 0) to (0, -1), in the range 0 to 2π. A positive cross product first flips second by
		/// π, and a negative dot product then turns it a quarter turn. The remaining angle comes
		/// from asin, clamped to ±1 against rounding. Example: first (1, 0) and second (0, 1) flip
		/// to (0, -1) for π, need no quarter turn, and add asin(1) = π/2, giving 3π/2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static double angleBetween(global::com.soldetro.drawing.geometry.TSConstPoint first, global::com.soldetro.drawing.geometry.TSConstPoint second)
		{
			double angle = 0.0;
			global::com.soldetro.drawing.geometry.TSPoint rotated = new global::com.soldetro.drawing.geometry.TSPoint(second.getX(), second.getY());
			if (first.getX() * second.getY() - first.getY() * second.getX() > 0.0)
			{
				rotated.setLocation(0.0 - rotated.getX(), 0.0 - rotated.getY());
				angle += global::System.Math.PI;
			}
			if (first.getX() * rotated.getX() + first.getY() * rotated.getY() < 0.0)
			{
				rotated.setLocation(0.0 - rotated.getY(), rotated.getX());
				angle += global::System.Math.PI / 2.0;
			}
			double sine = first.getY() * rotated.getX() - first.getX() * rotated.getY();
			if (sine > 1.0)
			{
				sine = 1.0;
			}
			if (sine < -1.0)
			{
				sine = -1.0;
			}
			angle += global::java.lang.StrictMath.asin(sine);
			return angle;
		}

		/// <summary>
		/// Returns str unchanged the first time it is seen, and afterwards str followed by 0, 1, 2
		/// and so on. Example: three calls with g give g, g0 and g1, after which the map holds 2
		/// for g.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string uniqueFileName(string str)
		{
			string name = str;
			global::java.lang.Integer count = new global::java.lang.Integer(0);
			if (saveCounts.containsKey(str))
			{
				count = (global::java.lang.Integer)saveCounts.get(str);
				name = new global::java.lang.StringBuilder().append(str).append((object)count).toString();
				count = new global::java.lang.Integer(count.intValue() + 1);
			}
			saveCounts.put(str, count);
			return name;
		}

		/// <summary>
		/// Builds a local, zero-spacing sequence constraint over nodes in the given direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSSequenceConstraint createSequenceConstraint(global::java.util.List nodes, int direction)
		{
			TSSequenceConstraint sequenceConstraint = new TSSequenceConstraint(-1, 0, direction);
			sequenceConstraint.setSpacing(0.0);
			sequenceConstraint.setLocal(true);
			sequenceConstraint.addAll(nodes);
			return sequenceConstraint;
		}

		/// <summary>
		/// Builds a local separation constraint that keeps firstNodes apart from secondNodes by
		/// spacing in the given direction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSSeparationConstraint createSeparationConstraint(global::java.util.List firstNodes, global::java.util.List secondNodes, int direction, double spacing)
		{
			TSSeparationConstraint separationConstraint = new TSSeparationConstraint(-1, 0, direction);
			separationConstraint.setSpacing(spacing);
			separationConstraint.setLocal(true);
			separationConstraint.addAllNodesToFirstList(firstNodes);
			separationConstraint.addAllNodesToSecondList(secondNodes);
			return separationConstraint;
		}

		/// <summary>
		/// Passes each label of connector to moveLabelInsideBounds with the local bounds of the
		/// graph that owns the connector's node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void moveConnectorLabelsInside(global::com.soldetro.drawing.TSConnector connector)
		{
			global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)connector.getOwner();
			global::com.soldetro.drawing.TSDGraph ownerGraph = (global::com.soldetro.drawing.TSDGraph)node.getOwnerGraph();
			global::com.soldetro.drawing.geometry.TSConstRect localBounds = ownerGraph.getLocalBounds();
			global::java.util.Iterator iterator = connector.labels().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnectorLabel label = (global::com.soldetro.drawing.TSConnectorLabel)iterator.next();
				moveLabelInsideBounds((global::com.soldetro.drawing.TSLabel)label, localBounds);
			}
		}

		/// <summary>
		/// Spreads all non-loop edges at node in two passes. First, the edges of each fixed
		/// connector (outside connectorSet or with more than one edge) go to spreadParallelEdges
		/// together. Then every edge whose end at node has no connector, or a movable one (in
		/// connectorSet with at most one edge), is collected from the out-edges and in-edges and
		/// spread as one batch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void spreadNodeEdges(global::com.soldetro.drawing.TSDNode node, double spacing, global::java.util.Set connectorSet)
		{
			// One array of node.degree() slots is reused by every batch; each batch's count says
			// how many leading entries are valid.
			global::com.soldetro.drawing.TSDEdge[] array = new global::com.soldetro.drawing.TSDEdge[node.degree()];
			global::java.util.Iterator iterator = node.connectors().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)iterator.next();
				int count = 0;
				if (!connectorSet.contains(connector) || connector.incidentEdges().size() > 1)
				{
					global::java.util.Iterator edgeIterator = connector.incidentEdges().iterator();
					while (edgeIterator.hasNext())
					{
						global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
						if (!object.ReferenceEquals(edge.getSourceNode(), edge.getTargetNode()))
						{
							array[count] = edge;
							count++;
						}
					}
				}
				// Also runs for connectors that were skipped; with a count of 0,
				// spreadParallelEdges does nothing.
				spreadParallelEdges(node, array, count, spacing, connectorSet);
			}
			int freeCount = 0;
			global::java.util.Iterator nodeEdges = node.outEdges().iterator();
			while (nodeEdges.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)nodeEdges.next();
				if (!object.ReferenceEquals(edge.getSourceNode(), edge.getTargetNode()) && (edge.getSourceConnector() == null || (connectorSet.contains(edge.getSourceConnector()) && edge.getSourceConnector().incidentEdges().size() <= 1)))
				{
					array[freeCount] = edge;
					freeCount++;
				}
			}
			nodeEdges = node.inEdges().iterator();
			while (nodeEdges.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)nodeEdges.next();
				if (!object.ReferenceEquals(edge.getSourceNode(), edge.getTargetNode()) && (edge.getTargetConnector() == null || (connectorSet.contains(edge.getTargetConnector()) && edge.getTargetConnector().incidentEdges().size() <= 1)))
				{
					array[freeCount] = edge;
					freeCount++;
				}
			}
			spreadParallelEdges(node, array, freeCount, spacing, connectorSet);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSAlignmentConstraint createAlignmentConstraint(global::java.util.List nodes, int direction)
		{
			TSAlignmentConstraint alignmentConstraint = new TSAlignmentConstraint(-1, 0, direction);
			alignmentConstraint.setLocal(true);
			alignmentConstraint.addAll(nodes);
			return alignmentConstraint;
		}

		/// <summary>
		/// Recomputes both ends, source first, through adjustClipping. b is passed through and,
		/// when false, lets ends without a connector drop their calculated clipping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void clipEdge(global::com.soldetro.drawing.TSDEdge tsde, global::java.util.Set s, bool b)
		{
			adjustClipping(tsde, true, s, b);
			adjustClipping(tsde, false, s, b);
		}

		/// <summary>
		/// Resets each end connector of tsde that is in s to zero constant and proportional
		/// offsets, then discards the edge's calculated clippings whether or not any connector was
		/// reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void discardEdgeConnectors(global::com.soldetro.drawing.TSDEdge tsde, global::java.util.Set s)
		{
			global::com.soldetro.drawing.TSConnector sourceConnector = tsde.getSourceConnector();
			global::com.soldetro.drawing.TSConnector targetConnector = tsde.getTargetConnector();
			if (sourceConnector != null && s.contains(sourceConnector))
			{
				sourceConnector.setLocalConstantXOffset(0.0);
				sourceConnector.setLocalConstantYOffset(0.0);
				sourceConnector.setProportionalXOffset(0.0);
				sourceConnector.setProportionalYOffset(0.0);
			}
			if (targetConnector != null && s.contains(targetConnector))
			{
				targetConnector.setLocalConstantXOffset(0.0);
				targetConnector.setLocalConstantYOffset(0.0);
				targetConnector.setProportionalXOffset(0.0);
				targetConnector.setProportionalYOffset(0.0);
			}
			tsde.discardCalculatedClippings();
		}

		public static bool moveLabelInsideBounds(global::com.soldetro.drawing.TSLabel tsl, global::com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			return false;
		}

		/// <summary>
		/// Writes the whole graph manager to str plus .tsv with tsdg temporarily made the anchor
		/// graph, restoring the previous anchor after writing. With b false, the name is first made
		/// unique through uniqueFileName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void saveGraph(global::com.soldetro.drawing.TSDGraph tsdg, string str, bool b)
		{
			try
			{
				global::com.soldetro.drawing.TSDGraphManager graphManager = (global::com.soldetro.drawing.TSDGraphManager)tsdg.getOwnerGraphManager();
				global::com.soldetro.drawing.TSDGraph anchorGraph = graphManager.getAnchorGraph();
				graphManager.setAnchorGraph(tsdg);
				if (!b)
				{
					str = uniqueFileName(str);
				}
				global::com.soldetro.drawing.xml.TSDGraphManagerXMLWriter writer = new global::com.soldetro.drawing.xml.TSDGraphManagerXMLWriter(str + ".tsv");
				writer.setGraphManager(graphManager);
				writer.write();
				graphManager.setAnchorGraph(anchorGraph);
			}
			catch (global::java.io.FileNotFoundException)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateConnectorLabelsPosition(global::com.soldetro.drawing.TSConnector tsc)
		{
			return updateLabelsPosition(tsc.labels());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateEdgeLabelsPosition(global::com.soldetro.drawing.TSDEdge tsde)
		{
			return updateLabelsPosition(tsde.labels());
		}

		/// <summary>
		/// Updates each label in c and returns true if any moved; a null or empty collection
		/// returns false. Every label is updated even after a move is found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateLabelsPosition(global::java.util.Collection c)
		{
			if (c != null && !c.isEmpty())
			{
				bool moved = false;
				global::java.util.Iterator iterator = c.iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSLabel tsl = (global::com.soldetro.drawing.TSLabel)iterator.next();
					moved |= updateLabelPosition(tsl);
				}
				return moved;
			}
			return false;
		}

		/// <summary>
		/// Updates the node's own labels and then each connector's labels, returning true if any of
		/// them moved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateNodeLabelsPosition(global::com.soldetro.drawing.TSDNode tsdn)
		{
			bool moved = updateLabelsPosition(tsdn.labels());
			global::java.util.Iterator iterator = tsdn.connectors().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnector tsc = (global::com.soldetro.drawing.TSConnector)iterator.next();
				moved |= updateConnectorLabelsPosition(tsc);
			}
			return moved;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCommonGraphLayoutHelper()
		{
		}

		/// <summary>
		/// Returns the mean of the local centers of tsdg's nodes; a graph with no nodes gives (0,
		/// 0). Example: nodes centred at (0, 0) and (10, 4) give (5, 2).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.soldetro.drawing.geometry.TSConstPoint getBarycenter(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			double sumX = 0.0;
			double sumY = 0.0;
			if (tsdg.numberOfNodes() > 0)
			{
				global::java.util.Iterator iterator = tsdg.nodes().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
					sumX += node.getLocalCenterX();
					sumY += node.getLocalCenterY();
				}
				sumX /= tsdg.numberOfNodes();
				sumY /= tsdg.numberOfNodes();
			}
			return new global::com.soldetro.drawing.geometry.TSConstPoint(sumX, sumY);
		}

		/// <summary>
		/// List form of updateGraphLabelsPosition; every graph in l is processed, and each element
		/// must be a TSDGraph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool updateGraphLabelsPosition(global::java.util.List l)
		{
			bool moved = false;
			global::java.util.Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDGraph tsdg = (global::com.soldetro.drawing.TSDGraph)iterator.next();
				moved |= updateGraphLabelsPosition(tsdg);
			}
			return moved;
		}

		/// <summary>
		/// Returns the crossing point of the infinite lines through the two segments. ratio is the
		/// position along tscs1 and is not limited to 0..1, so the point may lie beyond either
		/// segment. Parallel lines give null unless they lie on the same line, in which case
		/// tscs1's first point is returned. Example: (0,0)-(2,0) and (1,-1)-(1,1) give denominator
		/// 4 and ratio 0.5, so the result is (1, 0).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::com.soldetro.drawing.geometry.TSConstPoint intersection(global::com.soldetro.drawing.geometry.TSConstSegment tscs1, global::com.soldetro.drawing.geometry.TSConstSegment tscs2)
		{
			global::com.soldetro.drawing.geometry.TSConstPoint result = null;
			double x1 = tscs1.getX1();
			double y1 = tscs1.getY1();
			double x2 = tscs1.getX2();
			double y2 = tscs1.getY2();
			double x3 = tscs2.getX1();
			double y3 = tscs2.getY1();
			double x4 = tscs2.getX2();
			double y4 = tscs2.getY2();
			double denominator = (y4 - y3) * (x2 - x1) - (x4 - x3) * (y2 - y1);
			if (denominator != 0.0)
			{
				double ratio = (x4 - x3) * (y1 - y3) - (y4 - y3) * (x1 - x3);
				ratio /= denominator;
				result = new global::com.soldetro.drawing.geometry.TSConstPoint(x1 + ratio * (x2 - x1), y1 + ratio * (y2 - y1));
			}
			else
			{
				double cross = (x2 - x1) * (y3 - y1) - (x3 - x1) * (y2 - y1);
				if (cross == 0.0)
				{
					result = tscs1.getFirst();
				}
			}
			return result;
		}

		/// <summary>
		/// Initializes the debug flag, the per-name save counter and the shared scratch point once,
		/// before any static member of the class is used.
		/// </summary>
		static TSCommonGraphLayoutHelper()
		{
			TS_DEBUG = global::com.soldetro.util.TSSystem.isDebugLevelOn(3);
			saveCounts = new global::com.soldetro.util.TSHashMap();
			offsetPoint = new global::com.soldetro.drawing.geometry.TSPoint();
		}
	}
}
