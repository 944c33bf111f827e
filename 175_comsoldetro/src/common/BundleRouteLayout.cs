/*
 * Splits the edges of the graphs in a GraphSpacingMap into edges that are kept and edges collected
 * in excludedEdges, and outputs them as the first and second lists of a LayoutNodeLists. Run
 * visits the graphs, and for each one ProcessGraph applies four exclusion passes in a fixed order:
 * unroutable edges, edges that leave an endpoint on a side that is not allowed, edges whose path
 * meets nodes it should not, and edges of bundle constraints. The node pass indexes node and
 * path-segment rectangles and sweeps them against each other with CrossingScanner. It then replays
 * the recorded crossings of each edge in path order to check that the edge passes through its
 * route nodes. The static geometry helpers compute where a path segment enters or leaves a node,
 * handling point-shaped and line-shaped nodes separately. The excludedEdges set is the state
 * shared by all passes; Run creates it before any pass reads it.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class BundleRouteLayout : AlgorithmBase
	{
		/// <summary>
		/// Orders the crossings of one path segment in CollectCrossingsAlongPath; it is set once in
		/// the static constructor.
		/// </summary>
		private static Comparator crossingComparer;

		/// <summary>
		/// Edges that are not kept. Run and the ProcessGraph passes fill it, and Run reads it back
		/// to split the output. It is null until Run starts.
		/// </summary>
		private Set excludedEdges;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BundleRouteLayout()
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Climbs from each endpoint through the nodes that own its enclosing nested graphs,
		/// stopping at a node whose owner is the edge's transform graph, and collects every node
		/// passed, including that last one. For example, a source in graph G2 nested in node A,
		/// with A in the transform graph, contributes A. An endpoint already in the transform graph
		/// contributes nothing. Ancestors shared by both endpoints appear twice; the caller wraps
		/// the list in a NodeSet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectEndpointAncestors(TSDEdge edge)
		{
			TSDList ancestors = new TSDList();
			TSDGraph transformGraph = (TSDGraph)(object)((TSGEdge)edge).getTransformGraph();
			TSDNode node = (TSDNode)(object)edge.getSourceNode();
			while ((object)node.getOwnerGraph() != (object)transformGraph)
			{
				node = TSNestingManager.nestedWithinNode((TSDGraph)(object)node.getOwnerGraph());
				((List)ancestors).add(node);
			}
			node = (TSDNode)(object)edge.getTargetNode();
			while ((object)node.getOwnerGraph() != (object)transformGraph)
			{
				node = TSNestingManager.nestedWithinNode((TSDGraph)(object)node.getOwnerGraph());
				((List)ancestors).add(node);
			}
			return ancestors;
		}

		/// <summary>
		/// Walks the path segments and the route nodes together. For each node in turn, the path
		/// must enter it and then leave it, and neither the entering segment nor the leaving
		/// segment may lie on a side line of the node or end inside its nested-view frame. The
		/// segment iterator is shared across nodes, so each node is searched only from where the
		/// previous node was left. An empty node list returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsRouteWithinNodes(TSDEdge edge, List routeNodes)
		{
			Iterator pathEdges = edge.pathEdges().iterator();
			TSConstPoint entryPoint = null;
			TSConstPoint exitPoint = null;
			TSConstPoint lastTarget = null;
			int isFirst = 1;
			int withinRoute = 1;
			int alongBoundary = 0;
			int inNestedView = 0;
			NodeList nodes = new NodeList((Collection)routeNodes);
			Iterator nodeIterator = ((List)nodes).iterator();
			while (nodeIterator.hasNext() && withinRoute != 0)
			{
				TSDNode node = (TSDNode)nodeIterator.next();
				// When the previous node was left partway along a segment, the entry into this
				// node is first tried on the rest of that same segment.
				if ((object)exitPoint != null)
				{
					entryPoint = ComputeBorderPoint(node, exitPoint, lastTarget, false);
					exitPoint = null;
				}
				while (pathEdges.hasNext() && (object)entryPoint == null)
				{
					TSPEdge pathEdge = (TSPEdge)pathEdges.next();
					TSConstPoint source = pathEdge.getSourcePoint();
					lastTarget = pathEdge.getTargetPoint();
					// The first segment is not searched for an entry when it starts from this
					// node.
					if (isFirst == 0 || (object)pathEdge.getSourceNode() != (object)node)
					{
						entryPoint = ComputeBorderPoint(node, source, lastTarget, false);
						if ((object)entryPoint != null)
						{
							alongBoundary = (IsOnBoundary(node, pathEdge) ? 1 : 0);
							inNestedView = (IsInsideNestedView(node, pathEdge.getTargetPoint()) ? 1 : 0);
						}
					}
					isFirst = 0;
				}
				if ((object)entryPoint != null && alongBoundary == 0 && inNestedView == 0)
				{
					// An entry at the segment's end point leaves nothing of that segment to exit
					// through, so the exit is searched for on the following segments.
					if (!entryPoint.equals((object)lastTarget))
					{
						exitPoint = ComputeBorderPoint(node, entryPoint, lastTarget, true);
					}
					else
					{
						exitPoint = null;
					}
				}
				while (pathEdges.hasNext() && (object)entryPoint != null && (object)exitPoint == null && alongBoundary == 0 && inNestedView == 0)
				{
					TSPEdge pathEdge = (TSPEdge)pathEdges.next();
					TSConstPoint source = pathEdge.getSourcePoint();
					lastTarget = pathEdge.getTargetPoint();
					exitPoint = ComputeBorderPoint(node, source, lastTarget, true);
					if ((object)exitPoint != null)
					{
						alongBoundary = (IsOnBoundary(node, pathEdge) ? 1 : 0);
					}
					// The nested-view test runs on every segment scanned here, while the boundary
					// test runs only on the segment that yields the exit.
					inNestedView = (IsInsideNestedView(node, pathEdge.getTargetPoint()) ? 1 : 0);
				}
				// A node counts only if an exit was found and neither flag is set; otherwise the
				// outer loop stops and false is returned.
				withinRoute = (((object)exitPoint == null || alongBoundary != 0 || inNestedView != 0) ? 0 : 1);
			}
			return withinRoute != 0;
		}

		/// <summary>
		/// Replays the edge's crossings in path order with a stack of the nodes currently entered.
		/// A start crossing pushes its node, and any crossing whose node is on top of the stack
		/// pops it; the pop consumes the node if it is the next expected route node. Returns false
		/// only if nothing failed, the stack ends empty and all route nodes were consumed. With no
		/// crossings at all, any route node therefore makes the result true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDiscontinuous(TSDEdge edge, List routeNodes, Map crossingsByPathEdge)
		{
			Stack openNodes = new Stack();
			NodeList remainingNodes = new NodeList();
			if ((object)routeNodes != null)
			{
				((List)remainingNodes).addAll((Collection)routeNodes);
			}
			int continuous = 1;
			if ((object)crossingsByPathEdge != null)
			{
				List crossings = CollectCrossingsAlongPath(edge, crossingsByPathEdge);
				int isFirst = 1;
				TSDNode currentNode = null;
				int sideCount = 0;
				Iterator iterator = crossings.iterator();
				while (iterator.hasNext() && continuous != 0)
				{
					EdgeCrossing crossing = (EdgeCrossing)iterator.next();
					// The first crossing, when it is at the edge's own source node, is ignored,
					// and so is the last crossing when it is at the target node, so the endpoints
					// never need to be balanced.
					if (isFirst == 0 || (object)crossing.GetNode() != (object)edge.getSourceNode())
					{
						if (iterator.hasNext() || (object)crossing.GetNode() != (object)edge.getTargetNode())
						{
							if (!((Vector)openNodes).isEmpty() && (object)((Vector)openNodes).lastElement() == (object)crossing.GetNode())
							{
								openNodes.pop();
								// sideCount belongs to one node; it restarts at zero whenever a
								// pop concerns a different node.
								if ((object)currentNode != (object)crossing.GetNode())
								{
									currentNode = crossing.GetNode();
									sideCount = 0;
								}
								// ExpandRouteNodes lists a route node before its enclosing nodes,
								// and nodes are consumed when popped, so inner nodes are expected
								// first.
								if ((object)((EdgeList)remainingNodes).getFirst() == (object)crossing.GetNode())
								{
									((EdgeList)remainingNodes).removeFirst();
									// Consumed closings made by segments for which IsAlongNodeSide
									// holds are banked in sideCount. Each later non-matching pop
									// of the same node that is not along a side spends one of
									// them; with none left, the edge is discontinuous.
									if (IsAlongNodeSide(crossing.GetEdge(), crossing.GetNode()))
									{
										sideCount++;
									}
								}
								else if (!IsAlongNodeSide(crossing.GetEdge(), crossing.GetNode()))
								{
									if (sideCount > 0)
									{
										sideCount += -1;
									}
									else
									{
										continuous = 0;
									}
								}
							}
							else if (crossing.IsStart())
							{
								openNodes.push((object)crossing.GetNode());
							}
						}
					}
					isFirst = 0;
				}
			}
			return (continuous != 0 && ((Vector)openNodes).isEmpty() && ((List)remainingNodes).isEmpty()) ? false : true;
		}

		/// <summary>
		/// For each path segment in path order, builds the crossing records for every node mapped
		/// to that segment, sorts them with crossingComparer and appends them. The result is
		/// grouped by segment and sorted only within a segment. Segments with no entry in the map
		/// contribute nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List CollectCrossingsAlongPath(TSDEdge edge, Map crossedNodesByPathEdge)
		{
			TSDList result = new TSDList();
			Iterator pathEdges = edge.pathIterator();
			while (pathEdges.hasNext())
			{
				TSPEdge pathEdge = (TSPEdge)pathEdges.next();
				List crossedNodes = (List)crossedNodesByPathEdge.get((object)pathEdge);
				if ((object)crossedNodes != null)
				{
					TSDList crossings = new TSDList();
					Iterator nodes = crossedNodes.iterator();
					while (nodes.hasNext())
					{
						AddCrossings((TSDNode)nodes.next(), pathEdge, (List)crossings);
					}
					TSSort.sort((List)crossings, crossingComparer);
					((List)result).addAll((Collection)crossings);
				}
			}
			return result;
		}

		/// <summary>
		/// Gathers the nodes of the graph and of every graph nested in it, as listed by
		/// TSNestingManager.buildAllNestedGraphList; these are the obstacles for the sweep.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectAllNodes(TSDGraph graph)
		{
			TSDList graphs = new TSDList();
			TSNestingManager.buildAllNestedGraphList(graph, graphs, false);
			((List)graphs).add(graph);
			TSDList nodes = new TSDList();
			Iterator iterator = ((List)graphs).iterator();
			while (iterator.hasNext())
			{
				TSDGraph nestedGraph = (TSDGraph)iterator.next();
				((List)nodes).addAll((Collection)nestedGraph.nodes());
			}
			return nodes;
		}

		/// <summary>
		/// MarkMisdirectedEdges and FindBlockedEdges skip edges that are already excluded, so the
		/// order decides which test excludes an edge. CollectBundleEdges adds its edges regardless.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessGraph(TSDGraph graph, List edges, SpacingSettings settings)
		{
			this.MarkRoutedEdges(edges, settings);
			this.MarkMisdirectedEdges(edges, settings);
			this.FindBlockedEdges(graph, edges, settings.ConstraintManager());
			this.CollectBundleEdges(settings.ConstraintManager());
		}

		/// <summary>
		/// Excludes edges whose path meets nodes it should not. It maps every node rectangle and
		/// path-segment rectangle back to its object, records endpoint ancestors of intergraph
		/// edges and the expanded route nodes of fulfilled route constraints, and sweeps segment
		/// rectangles against node rectangles. It then excludes each edge that the scanner marked
		/// as conflicting or blocked, or whose crossings fail IsDiscontinuous.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindBlockedEdges(TSDGraph graph, List edges, TSConstraintManager constraintManager)
		{
			List allNodes = this.CollectAllNodes(graph);
			// Keyed by rectangle so that the sweep, which works on rectangles, can hand back the
			// node or path segment behind each one.
			TSHashMap objectsByBounds = new TSHashMap();
			TSHashMap routeNodesByEdge = new TSHashMap();
			TSHashMap ancestorsByEdge = new TSHashMap();
			TSArrayList nodeBounds = new TSArrayList(allNodes.size());
			Iterator nodeIterator = allNodes.iterator();
			while (nodeIterator.hasNext())
			{
				TSDNode node = (TSDNode)nodeIterator.next();
				TSConstRect bounds = node.getBounds();
				((List)nodeBounds).add(bounds);
				((Map)objectsByBounds).put(bounds, node);
			}
			TSDList pathEdgeBounds = new TSDList();
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				// Excluded edges add no segments to the sweep, so the scanner never reports them.
				if (!this.excludedEdges.contains((object)edge))
				{
					Iterator pathEdges = edge.pathIterator();
					while (pathEdges.hasNext())
					{
						TSPEdge pathEdge = (TSPEdge)pathEdges.next();
						TSConstRect bounds = pathEdge.getBounds();
						((List)pathEdgeBounds).add(bounds);
						((Map)objectsByBounds).put(bounds, pathEdge);
					}
					// Nodes enclosing the endpoints of an intergraph edge are expected to be
					// crossed, so the scanner does not count them as conflicts.
					if (edge.isIntergraphEdge())
					{
						List ancestors = this.CollectEndpointAncestors(edge);
						((Map)ancestorsByEdge).put(edge, new NodeSet((Collection)ancestors));
					}
				}
			}
			iterator = constraintManager.getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				// Only fulfilled route constraints supply route nodes. A later constraint for the
				// same edge replaces the earlier entry in the map.
				if (constraint.isFulfilled() && (object)constraint is TSRouteConstraint)
				{
					TSRouteConstraint routeConstraint = (TSRouteConstraint)(object)constraint;
					TSDEdge routedEdge = (TSDEdge)(object)routeConstraint.getEdge();
					List routeNodes = this.ExpandRouteNodes(routeConstraint.getNodeList(), graph);
					((Map)routeNodesByEdge).put(routedEdge, routeNodes);
				}
			}
			BundleRouteLayout.CrossingScanner scanner = new BundleRouteLayout.CrossingScanner(this, routeNodesByEdge, ancestorsByEdge, objectsByBounds);
			((TwoSetSweepBase)scanner).SweepPair((List)pathEdgeBounds, (List)nodeBounds);
			Iterator edgeIterator = edges.iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				if (!this.excludedEdges.contains((object)edge))
				{
					// An edge with no route constraint passes null route nodes, and an edge with
					// no recorded crossings passes a null map. IsDiscontinuous then returns false
					// only if the edge also has no route nodes.
					if (scanner.GetConflictingEdges().contains((object)edge) || scanner.GetBlockedEdges().contains((object)edge))
					{
						this.excludedEdges.add(edge);
					}
					else if (this.IsDiscontinuous(edge, (List)(object)((Map)routeNodesByEdge).get((object)edge), (Map)(object)scanner.GetEdgeCrossings().get((object)edge)))
					{
						this.excludedEdges.add(edge);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsZeroWidth(TSDNode node)
		{
			return node.getLeft() == node.getRight();
		}

		/// <summary>
		/// Decides whether a segment passes through the node rather than only touching it. A
		/// segment whose source lies on the line of a parallel side is rejected first. A segment
		/// with neither end inside counts as crossing without further checks, and so does one with
		/// an end strictly inside. Otherwise the ends that are inside lie on the border, and the
		/// segment must span the whole node. Example: for a node spanning 0..10 on both axes, a
		/// vertical segment at x 5 from y 0 to y 10 crosses, while the same segment at x 0 is
		/// rejected by the first test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CrossesNode(TSDNode node, TSPEdge edge)
		{
			int sourceInside = node.contains(edge.getSourcePoint()) ? 1 : 0;
			int targetInside = node.contains(edge.getTargetPoint()) ? 1 : 0;
			if (IsEndpointOnBorder(node, edge))
			{
				return false;
			}
			if (sourceInside == 0 && targetInside == 0)
			{
				return true;
			}
			int sourceOnBorder = IsOnBorder(node, edge.getSourcePoint()) ? 1 : 0;
			if (sourceInside != 0 && sourceOnBorder == 0)
			{
				return true;
			}
			int targetOnBorder = IsOnBorder(node, edge.getTargetPoint()) ? 1 : 0;
			if (targetInside != 0 && targetOnBorder == 0)
			{
				return true;
			}
			if (IsVerticalEdge(edge))
			{
				if (java.lang.Math.min(edge.getSourceY(), edge.getTargetY()) <= node.getBottom() && java.lang.Math.max(edge.getSourceY(), edge.getTargetY()) >= node.getTop())
				{
					return true;
				}
				return false;
			}
			if (java.lang.Math.min(edge.getSourceX(), edge.getTargetX()) <= node.getLeft() && java.lang.Math.max(edge.getSourceX(), edge.getTargetX()) >= node.getRight())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Picks the crossing rule by node shape: a point node, a node with exactly one zero
		/// dimension, or any other rectangle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddCrossings(TSDNode node, TSPEdge edge, List crossings)
		{
			if (IsPoint(node))
			{
				AddSingleCrossing(node, edge, crossings);
			}
			else if (IsAxisAlignedLine(node))
			{
				AddSideCrossings(node, edge, crossings);
			}
			else
			{
				AddBoundaryCrossings(node, edge, crossings);
			}
		}

		/// <summary>
		/// Compares coordinates only. A point counts if its x equals the left or right value or its
		/// y equals the top or bottom value, without checking that it lies within the other extent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsOnBorder(TSDNode node, TSConstPoint point)
		{
			return ((point.getX() != node.getLeft() && point.getX() != node.getRight() && point.getY() != node.getTop() && point.getY() != node.getBottom()) ? 0 : 1) != 0;
		}

		/// <summary>
		/// Returns where the segment from 'from' to 'to' enters (exiting false) or leaves (exiting
		/// true) the node, or null. The segment's dominant axis picks the side, and the other
		/// coordinate is copied from 'to', which is exact for axis-parallel segments. Top is the
		/// larger y value, as the range tests in IsInsideNestedView show. Example: for a node
		/// spanning 0..10 on both axes, from (5,20) to (5,-5) enters at (5,10) and leaves at (5,0).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSConstPoint ComputeBorderPoint(TSDNode node, TSConstPoint from, TSConstPoint to, bool exiting)
		{
			TSConstPoint result;
			if (!node.getBounds().intersectsLine(from.getX(), from.getY(), to.getX(), to.getY()))
			{
				result = null;
			}
			else if (node.contains(to) && !exiting && to.getX() != node.getLeft() && to.getX() != node.getRight() && to.getY() != node.getTop() && to.getY() != node.getBottom())
			{
				result = to;
			}
			else
			{
				double x;
				double y;
				if (java.lang.Math.abs(from.getX() - to.getX()) < java.lang.Math.abs(from.getY() - to.getY()))
				{
					x = (double)to.getX();
					// For an entry, 'from' must lie on the outer side of the side being entered:
					// at or above top when moving down, at or below bottom when moving up, and
					// likewise for right and left. Otherwise null is returned.
					if (to.getY() < from.getY())
					{
						if (!exiting)
						{
							if (node.getTop() > from.getY())
							{
								return null;
							}
							y = (double)node.getTop();
						}
						else
						{
							y = (double)node.getBottom();
						}
					}
					else if (!exiting)
					{
						if (node.getBottom() < from.getY())
						{
							return null;
						}
						y = (double)node.getBottom();
					}
					else
					{
						y = (double)node.getTop();
					}
				}
				else
				{
					y = (double)to.getY();
					// Horizontal-dominant segments, including ties where the x and y deltas have
					// equal size, use the left or right side and take y from 'to'.
					if (to.getX() < from.getX())
					{
						if (!exiting)
						{
							if (node.getRight() > from.getX())
							{
								return null;
							}
							x = (double)node.getRight();
						}
						else
						{
							x = (double)node.getLeft();
						}
					}
					else if (!exiting)
					{
						if (node.getLeft() < from.getX())
						{
							return null;
						}
						x = (double)node.getLeft();
					}
					else
					{
						x = (double)node.getRight();
					}
				}
				result = new TSConstPoint(x, y);
				// A zero-length segment sitting at the computed point gives no crossing.
				if (result.equals((object)from) && from.equals((object)to))
				{
					result = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Vertical means the x delta is strictly smaller in size than the y delta; equal deltas,
		/// including a zero-length segment, count as horizontal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsVerticalEdge(TSPEdge edge)
		{
			return java.lang.Math.abs(edge.getSourcePoint().getX() - edge.getTargetPoint().getX()) < java.lang.Math.abs(edge.getSourcePoint().getY() - edge.getTargetPoint().getY());
		}

		/// <summary>
		/// True for a vertical segment on a node of zero height, or a non-vertical segment on a
		/// node of zero width. A node with both dimensions non-zero always gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsAlongNodeSide(TSPEdge edge, TSDNode node)
		{
			return (((!IsVerticalEdge(edge) || node.getTop() != node.getBottom()) && (IsVerticalEdge(edge) || node.getLeft() != node.getRight())) ? 0 : 1) != 0;
		}

		/// <summary>
		/// Maps the step from 'from' to 'to' to one bit: 2 for mostly positive x, 1 for mostly
		/// negative x, 8 for positive y otherwise, and 4 otherwise, which covers a zero step and
		/// ties with non-positive y. The step is allowed if that bit is set in allowedSides.
		/// Example: (0,0) to (5,3) gives 2, which mask 3 allows and mask 12 does not.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDirectionAllowed(TSConstPoint from, TSConstPoint to, int allowedSides)
		{
			double dx = (double)(to.getX() - from.getX());
			double dy = (double)(to.getY() - from.getY());
			int side;
			if (java.lang.Math.abs(dx) > java.lang.Math.abs(dy))
			{
				if (dx > 0.0)
				{
					side = 2;
				}
				else
				{
					side = 1;
				}
			}
			else if (dy > 0.0)
			{
				side = 8;
			}
			else
			{
				side = 4;
			}
			return ((side & allowedSides) == 0 ? 0 : 1) != 0;
		}

		/// <summary>
		/// Excludes every edge listed in any bundle constraint of the manager, whether or not it
		/// belongs to the graph being processed; a null manager adds nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CollectBundleEdges(TSConstraintManager constraintManager)
		{
			if (constraintManager != null)
			{
				Iterator constraints = constraintManager.getConstraints().iterator();
				while (constraints.hasNext())
				{
					TSConstraint constraint = (TSConstraint)constraints.next();
					if ((object)constraint is TSBundleConstraint)
					{
						TSBundleConstraint bundleConstraint = (TSBundleConstraint)(object)constraint;
						Iterator bundleEdges = bundleConstraint.getEdgeList().iterator();
						while (bundleEdges.hasNext())
						{
							TSDEdge edge = (TSDEdge)bundleEdges.next();
							((Collection)this.excludedEdges).add(edge);
						}
					}
				}
			}
		}

		/// <summary>
		/// Hands the edges, the fixed nodes from the settings and excludedEdges to
		/// GraphRouteBuilder.CollectUnroutableEdges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkRoutedEdges(List edges, SpacingSettings settings)
		{
			GraphRouteBuilder.CollectUnroutableEdges(edges, settings.FixedNodes(), (Collection)this.excludedEdges);
		}

		/// <summary>
		/// Replaces each reachable route node with itself followed by its enclosing nodes, up to
		/// the one owned by graph; unreachable nodes are dropped. Example: route node N in a graph
		/// nested in node A, with A in graph, gives N, A. If nestedWithinNode yields null before
		/// graph is reached, the nodes collected so far remain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List ExpandRouteNodes(List routeNodes, TSDGraph graph)
		{
			TSDList result = new TSDList();
			Iterator iterator = routeNodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isReachable())
				{
					while ((object)node != null && (object)node.getOwnerGraph() != (object)graph)
					{
						((List)result).add(node);
						node = TSNestingManager.nestedWithinNode((TSDGraph)(object)node.getOwnerGraph());
					}
					if ((object)node != null)
					{
						((List)result).add(node);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// True when exactly one of the width or height is zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsAxisAlignedLine(TSDNode node)
		{
			return (((node.getLeft() != node.getRight() && node.getBottom() != node.getTop()) || IsPoint(node)) ? 0 : 1) != 0;
		}

		/// <summary>
		/// Looks at the source end only. A vertical segment counts when its x equals the left or
		/// right value, and a horizontal one when its y equals the top or bottom value; that is,
		/// when the segment lies on the line of a parallel side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEndpointOnBorder(TSDNode node, TSPEdge edge)
		{
			int onBorder;
			if (IsVerticalEdge(edge))
			{
				onBorder = ((edge.getSourceX() != node.getLeft() && edge.getSourceX() != node.getRight()) ? 0 : 1);
			}
			else
			{
				onBorder = ((edge.getSourceY() != node.getBottom() && edge.getSourceY() != node.getTop()) ? 0 : 1);
			}
			return onBorder != 0;
		}

		/// <summary>
		/// A point node has no interior, so a segment through it yields a start and an end at the
		/// same spot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddSingleCrossing(TSDNode node, TSPEdge edge, List crossings)
		{
			TSConstPoint point = ComputeBorderPoint(node, edge.getSourcePoint(), edge.getTargetPoint(), true);
			if ((object)point != null)
			{
				crossings.add(new BundleRouteLayout.EdgeCrossing(node, edge, point, true));
				crossings.add(new BundleRouteLayout.EdgeCrossing(node, edge, point, false));
			}
		}

		/// <summary>
		/// True only for a node with an expanded child graph, when the point lies in the frame
		/// between the node border and the nested view; the tailor of the child graph gives the
		/// width of each side's band. A point in the left or right band must also be within the
		/// node's vertical extent, and one in the bottom or top band within its horizontal extent.
		/// The 0.001 tolerance leaves out points on the border or on a band's inner edge; for
		/// example, left 0 with left spacing 10 accepts x from 0.001 to 9.999.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsInsideNestedView(TSDNode node, TSConstPoint point)
		{
			int inside = 0;
			if (!((PrinoVanMember)node).hasChildGraph() || !node.isExpanded())
			{
				inside = 0;
			}
			else
			{
				PrinoVanTailor tailor = ((TSDGraph)(object)((PrinoVanMember)node).getChildGraph()).getTailor();
				double tolerance = 0.001;
				if ((point.getX() >= node.getLeft() + tolerance && point.getX() <= node.getLeft() + tailor.getLeftNestedViewSpacing() - tolerance) || (point.getX() >= node.getRight() - tailor.getRightNestedViewSpacing() + tolerance && point.getX() <= node.getRight() - tolerance))
				{
					if (point.getY() >= node.getBottom() + tolerance && point.getY() <= node.getTop() - tolerance)
					{
						inside = 1;
					}
				}
				else if ((point.getY() >= node.getBottom() + tolerance && point.getY() <= node.getBottom() + tailor.getBottomNestedViewSpacing() - tolerance) || (point.getY() >= node.getTop() - tailor.getTopNestedViewSpacing() + tolerance && point.getY() <= node.getTop() - tolerance))
				{
					if (point.getX() >= node.getLeft() + tolerance && point.getX() <= node.getRight() - tolerance)
					{
						inside = 1;
					}
				}
			}
			return inside != 0;
		}

		/// <summary>
		/// Excludes edges whose first or last segment leaves its endpoint in a direction the
		/// settings do not allow. GetEdgeWeight and GetEdgeCost are read here as side masks for the
		/// source and the target. The value 15 has all four bits set and allows every direction, so
		/// an edge with 15 at both ends is not checked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkMisdirectedEdges(List edges, SpacingSettings settings)
		{
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (!this.excludedEdges.contains((object)edge))
				{
					int sourceSides = ((LayoutSettings2)settings).GetEdgeWeight(edge);
					int targetSides = ((LayoutSettings2)settings).GetEdgeCost(edge);
					if (sourceSides != 15 || targetSides != 15)
					{
						TSConstPoint sourcePoint = edge.getSourcePoint();
						TSConstPoint targetPoint = edge.getTargetPoint();
						TSConstPoint afterSource;
						TSConstPoint beforeTarget;
						// With no bends, each end is checked toward the other end; otherwise,
						// toward the first and last bend centers.
						if (edge.numberOfPathNodes() == 0)
						{
							afterSource = targetPoint;
							beforeTarget = sourcePoint;
						}
						else
						{
							afterSource = edge.getPathNodeAt(1).getCenter();
							beforeTarget = edge.getPathNodeAt(edge.numberOfPathNodes()).getCenter();
						}
						if (!this.IsDirectionAllowed(sourcePoint, afterSource, sourceSides) || !this.IsDirectionAllowed(targetPoint, beforeTarget, targetSides))
						{
							this.excludedEdges.add(edge);
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsPoint(TSDNode node)
		{
			return ((node.getLeft() != node.getRight() || node.getBottom() != node.getTop()) ? 0 : 1) != 0;
		}

		/// <summary>
		/// The test depends on segment direction and node shape. For a vertical segment on a
		/// zero-width node: going down, it must start at the bottom; otherwise it must end at the
		/// top. For a vertical segment on any other node, either end must be at the top value. For
		/// a horizontal segment on a zero-width node, either end must be at the right value. For a
		/// horizontal segment on any other node: going left, it must start at the left; otherwise
		/// it must end at the right. Example: a zero-width node at x 3 spanning y 0..10 with
		/// segment (3,5) to (3,10) gives true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsOnNodeSide(TSDNode node, TSPEdge edge)
		{
			int onSide;
			if (IsVerticalEdge(edge))
			{
				if (IsZeroWidth(node))
				{
					if (edge.getSourceY() > edge.getTargetY())
					{
						onSide = ((edge.getSourcePoint().getY() == node.getBottom()) ? 1 : 0);
					}
					else
					{
						onSide = ((edge.getTargetPoint().getY() == node.getTop()) ? 1 : 0);
					}
				}
				else
				{
					onSide = ((node.getTop() != edge.getSourceY() && node.getTop() != edge.getTargetY()) ? 0 : 1);
				}
			}
			else
			{
				if (IsZeroWidth(node))
				{
					onSide = ((node.getRight() != edge.getSourceX() && node.getRight() != edge.getTargetX()) ? 0 : 1);
				}
				else
				{
					if (edge.getSourceX() > edge.getTargetX())
					{
						onSide = ((edge.getSourcePoint().getX() == node.getLeft()) ? 1 : 0);
					}
					else
					{
						onSide = ((edge.getTargetPoint().getX() == node.getRight()) ? 1 : 0);
					}
				}
			}
			return onSide != 0;
		}

		/// <summary>
		/// Unless IsOnNodeSide holds, records the entry and the exit separately, each only if
		/// ComputeBorderPoint finds one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddSideCrossings(TSDNode node, TSPEdge edge, List crossings)
		{
			if (!IsOnNodeSide(node, edge))
			{
				TSConstPoint entryPoint = ComputeBorderPoint(node, edge.getSourcePoint(), edge.getTargetPoint(), false);
				if ((object)entryPoint != null)
				{
					crossings.add(new BundleRouteLayout.EdgeCrossing(node, edge, entryPoint, true));
				}
				TSConstPoint exitPoint = ComputeBorderPoint(node, edge.getSourcePoint(), edge.getTargetPoint(), true);
				if ((object)exitPoint != null)
				{
					crossings.add(new BundleRouteLayout.EdgeCrossing(node, edge, exitPoint, false));
				}
			}
		}

		/// <summary>
		/// True when the whole segment lies on the line of one side: both x values equal left or
		/// both equal right, or both y values equal top or both equal bottom.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsOnBoundary(TSDNode node, TSPEdge edge)
		{
			return (((edge.getSourceX() != node.getLeft() || edge.getTargetX() != node.getLeft()) && (edge.getSourceX() != node.getRight() || edge.getTargetX() != node.getRight()) && (edge.getSourceY() != node.getTop() || edge.getTargetY() != node.getTop()) && (edge.getSourceY() != node.getBottom() || edge.getTargetY() != node.getBottom())) ? 0 : 1) != 0;
		}

		/// <summary>
		/// Records an entry when the source lies outside the bounds or on the border, and an exit
		/// when the target does, both only if CrossesNode holds. A segment that starts strictly
		/// inside gets no entry, and one that ends strictly inside gets no exit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddBoundaryCrossings(TSDNode node, TSPEdge edge, List crossings)
		{
			int sourceInside = node.getBounds().contains(edge.getSourcePoint()) ? 1 : 0;
			int targetInside = node.getBounds().contains(edge.getTargetPoint()) ? 1 : 0;
			int crosses = CrossesNode(node, edge) ? 1 : 0;
			if (sourceInside == 0 || IsOnBorder(node, edge.getSourcePoint()))
			{
				if (crosses != 0)
				{
					TSConstPoint entryPoint = ComputeBorderPoint(node, edge.getSourcePoint(), edge.getTargetPoint(), false);
					if ((object)entryPoint != null)
					{
						crossings.add(new BundleRouteLayout.EdgeCrossing(node, edge, entryPoint, true));
					}
				}
			}
			if (targetInside == 0 || IsOnBorder(node, edge.getTargetPoint()))
			{
				if (crosses != 0)
				{
					TSConstPoint exitPoint = ComputeBorderPoint(node, edge.getSourcePoint(), edge.getTargetPoint(), true);
					crossings.add(new BundleRouteLayout.EdgeCrossing(node, edge, exitPoint, false));
				}
			}
		}

		/// <summary>
		/// Creates excludedEdges, then visits the input graphs from last to first. For each graph,
		/// owned intergraph edges with an endpoint in a graph outside the input are excluded. The
		/// graph's own edges plus those intergraph edges then go through ProcessGraph with that
		/// graph's spacing. Finally, each collected edge goes to the second list if it is excluded
		/// and to the first list otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			GraphSpacingMap spacingMap = (GraphSpacingMap)(object)this.GetInput();
			List graphs = spacingMap.GetItems();
			NodeSet graphSet = new NodeSet((Collection)graphs);
			TSDList allEdges = new TSDList();
			this.excludedEdges = new NodeSet();
			ListIterator graphIterator = graphs.listIterator(graphs.size());
			while (graphIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)(object)graphIterator.previous();
				List intergraphEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
				Iterator edgeIterator = intergraphEdges.iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)edgeIterator.next();
					if (!((Set)graphSet).contains((object)edge.getSourceNode().getOwnerGraph()) || !((Set)graphSet).contains((object)edge.getTargetNode().getOwnerGraph()))
					{
						((Collection)this.excludedEdges).add(edge);
					}
				}
				TSArrayList graphEdges = new TSArrayList((Collection)graph.edges());
				((List)graphEdges).addAll((Collection)intergraphEdges);
				this.ProcessGraph(graph, (List)graphEdges, spacingMap.GetSpacing(graph));
				((List)allEdges).addAll((Collection)graphEdges);
			}
			LayoutNodeLists result = new LayoutNodeLists();
			// excludedEdges can hold edges not in allEdges, because bundle constraint edges are
			// added regardless of graph, so the difference may be negative; abs keeps the initial
			// capacity non-negative.
			TSArrayList continuousEdges = new TSArrayList(java.lang.Math.abs(((List)allEdges).size() - this.excludedEdges.size()));
			TSArrayList discontinuousEdges = new TSArrayList(this.excludedEdges.size());
			Iterator iterator = ((List)allEdges).iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (this.excludedEdges.contains((object)edge))
				{
					((List)discontinuousEdges).add(edge);
				}
				else
				{
					((List)continuousEdges).add(edge);
				}
			}
			result.SetSecondList((List)discontinuousEdges);
			result.SetFirstList(continuousEdges);
			((AlgorithmBase)this).SetOutput((GraphObjectBase)result);
		}

		static BundleRouteLayout()
		{
			BundleRouteLayout.crossingComparer = new EdgeOrderComparer2();
		}

		/// <summary>
		/// One point where a path segment enters (isStart true) or leaves (false) a node.
		/// IsDiscontinuous pushes the node on a start and pops it on any crossing of the node on
		/// top of its stack.
		/// </summary>
		internal class EdgeCrossing : java.lang.Object
		{
			private TSDNode node;

			private TSPEdge edge;

			private TSConstPoint point;

			private bool isStart;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public EdgeCrossing(TSDNode node, TSPEdge edge, TSConstPoint point, bool isStart)
			{
				this.node = node;
				this.edge = edge;
				this.point = point;
				this.isStart = isStart;
			}

			public virtual bool IsStart()
			{
				return this.isStart;
			}

			public virtual TSDNode GetNode()
			{
				return this.node;
			}

			public virtual TSPEdge GetEdge()
			{
				return this.edge;
			}

			public virtual TSConstPoint GetPoint()
			{
				return this.point;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual double GetPointY()
			{
				return this.point.getY();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual double GetPointX()
			{
				return this.point.getX();
			}
		}

		/// <summary>
		/// Receives pairs of segment and node rectangles from SweepPair and assigns each pair's
		/// edge one of three outcomes: blocked, conflicting, or a recorded crossing of a route
		/// node. Once an edge is blocked or conflicting, later pairs for that edge are ignored.
		/// </summary>
		internal class CrossingScanner : TwoSetSweepBase
		{
			internal BundleRouteLayout owner;

			private Map objectsByBounds;

			/// <summary>
			/// Edges whose path meets a node that is not on their route, not an endpoint ancestor,
			/// and not their own endpoint node at the matching end segment.
			/// </summary>
			private Set conflictingEdges;

			/// <summary>
			/// Each edge is added at most once, since ProcessPair checks for it first.
			/// </summary>
			private List blockedEdges;

			/// <summary>
			/// Maps each edge to a map from path segment to the list of route nodes it meets;
			/// FindBlockedEdges passes these to IsDiscontinuous.
			/// </summary>
			private Map edgeCrossings;

			private Map ancestorsByEdge;

			private Map routeNodesByEdge;

			/// <summary>
			/// Copies each route node list into a NodeSet so that IsRouteNode can test membership
			/// for each edge.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CrossingScanner(BundleRouteLayout owner, Map routeNodes, Map ancestors, Map objectsByBounds)
			{
				this.owner = owner;
				this.objectsByBounds = objectsByBounds;
				this.edgeCrossings = new TSHashMap();
				this.blockedEdges = new TSDList();
				this.conflictingEdges = new NodeSet();
				this.ancestorsByEdge = ancestors;
				this.routeNodesByEdge = new TSHashMap(routeNodes.size());
				Iterator keys = routeNodes.keySet().iterator();
				while (keys.hasNext())
				{
					object key = keys.next();
					this.routeNodesByEdge.put(key, new NodeSet((Collection)(List)routeNodes.get(key)));
				}
			}

			public virtual List GetBlockedEdges()
			{
				return this.blockedEdges;
			}

			public virtual Map GetEdgeCrossings()
			{
				return this.edgeCrossings;
			}

			public virtual Set GetConflictingEdges()
			{
				return this.conflictingEdges;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool IsAncestorNode(TSDEdge edge, TSDNode node)
			{
				Set ancestors = (Set)this.ancestorsByEdge.get((object)edge);
				int found;
				if ((object)ancestors == null)
				{
					found = 0;
				}
				else
				{
					found = (ancestors.contains((object)node) ? 1 : 0);
				}
				return found != 0;
			}

			/// <summary>
			/// Creates the per-edge map and the per-segment list on first use; a node reported
			/// twice for the same segment is listed twice.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void AddCrossing(TSDEdge edge, TSPEdge pathEdge, TSDNode node)
			{
				Map crossings = (Map)this.edgeCrossings.get((object)edge);
				if ((object)crossings == null)
				{
					crossings = new TSHashMap();
					this.edgeCrossings.put(edge, crossings);
				}
				List nodes = (List)crossings.get((object)pathEdge);
				if ((object)nodes == null)
				{
					nodes = new TSDList();
					crossings.put(pathEdge, nodes);
				}
				nodes.add(node);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool IsRouteNode(TSDEdge edge, TSDNode node)
			{
				Set routeNodes = (Set)this.routeNodesByEdge.get((object)edge);
				int found;
				if ((object)routeNodes == null)
				{
					found = 0;
				}
				else
				{
					found = (routeNodes.contains((object)node) ? 1 : 0);
				}
				return found != 0;
			}

			/// <summary>
			/// The nested-view test comes first, so a route node whose frame holds a segment end
			/// blocks the edge instead of being recorded. A pair is not a conflict when the segment
			/// is getSourceEdge and the node is the source node, or the segment is getTargetEdge
			/// and the node is the target node.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void ProcessPair(TSConstRect edgeBounds, TSConstRect nodeBounds)
			{
				TSPEdge pathEdge = (TSPEdge)this.objectsByBounds.get((object)edgeBounds);
				TSDEdge edge = (TSDEdge)(object)((PrinoVanObject)pathEdge).getOwner();
				if (!this.conflictingEdges.contains((object)edge) && !this.blockedEdges.contains((object)edge))
				{
					TSDNode node = (TSDNode)this.objectsByBounds.get((object)nodeBounds);
					if (BundleRouteLayout.IsInsideNestedView(node, pathEdge.getSourcePoint()) || BundleRouteLayout.IsInsideNestedView(node, pathEdge.getTargetPoint()))
					{
						this.blockedEdges.add(edge);
					}
					else if (this.IsRouteNode(edge, node))
					{
						this.AddCrossing(edge, pathEdge, node);
					}
					else if (!this.IsAncestorNode(edge, node))
					{
						if ((object)pathEdge != (object)edge.getSourceEdge() || (object)node != (object)edge.getSourceNode())
						{
							if ((object)pathEdge != (object)edge.getTargetEdge() || (object)node != (object)edge.getTargetNode())
							{
								this.conflictingEdges.add(edge);
							}
						}
					}
				}
			}
		}
	}
}
