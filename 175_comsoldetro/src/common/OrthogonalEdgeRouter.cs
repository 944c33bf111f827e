/*
 * Builds a ConstraintSystem for orthogonal edge routing from the session's owner graph. Route
 * gathers the edges to route and counts their nesting. AddGraph then recursively creates a
 * MarginFrameNode per graph and fills it with node boxes, connector boxes, edge routes and labels,
 * and can pin the frame's margins with inequalities. Geometry lookups first check the optional
 * inputSystem for an element from an earlier system and otherwise read the live graph.
 * FindRoutable climbs from connectors to nodes to graphs until it hits an element already in the
 * system, so nodes and frames are added before the edges that reference them.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class OrthogonalEdgeRouter : object
	{
		/// <summary>This is the backing constraint system maintained by this instance.</summary>
		private ConstraintSystem constraintSystem;

		/// <summary>
		/// Taken from the session's connectorRegistry in the constructor. Answers which connectors
		/// are excluded or selectable, and which nodes an edge passes through.
		/// </summary>
		private EdgeEndpointClipper edgeClipper;

		/// <summary>
		/// Created anew by each Route call. AddGraph asks it whether a graph was visited, and only
		/// visited graphs get nodes, edges and labels.
		/// </summary>
		private GraphNestingCounter nestingCounter;

		/// <summary>The layout session.</summary>
		private LayoutSession session;

		/// <summary>The set of edges to be added to the backing constraint system.</summary>
		private java.util.Set routedEdges;

		/// <summary>The connectors of the edges to be added to the backing constraint system.</summary>
		private java.util.Set externalConnectors;

		/// <summary>The layout settings.</summary>
		private LayoutSettings4 settings;

		/// <summary>
		/// Passed to the fresh top-level ConstraintSystem that AddGraph creates.
		/// </summary>
		private EdgeSpacingCalculator spacingCalculator;

		/// <summary>The input map containing all nodes and edges of the original input.</summary>
		private ConstraintSystem inputSystem;

		private EdgeRouteCollector routeCollector;

		/// <summary>
		/// Widens a node box's margins to cover connectors that are excluded and have no element in
		/// the system yet. bounds starts as the node's bounds and merges each such connector. If
		/// any of them has its center outside the node, Status becomes 1. Otherwise, when at least
		/// one was found, padding is derived from the non-selectable connectors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AdjustConnectorMargins(TBox box)
		{
			TSDNode node = (TSDNode)((PathShape)box).Payload;
			int outside = 0;
			int found = 0;
			TSRect.Initialize();
			TSRect bounds = new TSRect(node.getBounds());
			java.util.Iterator iterator = node.connectors().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSConnector connector = (TSConnector)iterator.next();
				// AddConnectors runs first, so connectors it already turned into elements count as
				// mapped and are left out here.
				int mapped = (this.constraintSystem.FindNode(connector) != null) ? 1 : 0;
				if (mapped == 0 && this.edgeClipper.IsExcludedConnector(connector))
				{
					bounds.merge(connector.getBounds());
					if (!node.contains(connector.getCenter()))
					{
						outside = 1;
					}
					found = 1;
				}
			}
			if (outside != 0)
			{
				((PathShape)box).Status = 1;
			}
			else if (found != 0)
			{
				double width = 0.0;
				double height = 0.0;
				iterator = node.connectors().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSConnector connector = (TSConnector)iterator.next();
					if (!this.edgeClipper.IsSelectableConnector(connector))
					{
						double distance;
						// Zero proportional offsets are skipped, which also keeps the divisions
						// below from dividing by zero.
						if (connector.getProportionalXOffset() != 0.0)
						{
							if (connector.getProportionalXOffset() < 0.0)
							{
								distance = bounds.getLeft() - connector.getLeft();
							}
							else
							{
								distance = bounds.getRight() - connector.getRight();
							}
							// Example: node width 100, offset 0.5 and 10 units between the
							// connector's right edge and the merged right edge give 100 - 10/0.5 =
							// 80. The largest value over all connectors is kept, starting from 0.
							width = Math.Max(width, node.getWidth() - distance / connector.getProportionalXOffset());
						}
						if (connector.getProportionalYOffset() != 0.0)
						{
							if (connector.getProportionalYOffset() < 0.0)
							{
								distance = bounds.getBottom() - connector.getBottom();
							}
							else
							{
								distance = bounds.getTop() - connector.getTop();
							}
							// Same rule vertically: a negative offset measures against the bottom,
							// a positive one against the top.
							height = Math.Max(height, node.getHeight() - distance / connector.getProportionalYOffset());
						}
					}
				}
				box.SetPadding(width, height);
			}
			// Each margin is the gap from a box side out to the merged bounds. Left and bottom
			// subtract the bounds from the side value; right and top subtract the side value from
			// the bounds.
			box.SetLeftMargin(box.GetFirstSideValue() - bounds.getLeft());
			box.SetRightMargin(-box.GetThirdSideValue() + bounds.getRight());
			box.SetBottomMargin(box.GetFourthSideValue() - bounds.getBottom());
			box.SetTopMargin(-box.GetSecondSideValue() + bounds.getTop());
		}

		/// <summary>
		/// Used for edges that get no route here: each existing bend point is passed to the frame's
		/// ArrangeAroundPoint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddBendPoints(MarginFrameNode frame, TSDEdge edge)
		{
			java.util.Iterator iterator = edge.bendIterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSPNode bend = (TSPNode)iterator.next();
				frame.ArrangeAroundPoint(this.constraintSystem, bend.getCenter());
			}
		}

		/// <summary>
		/// A null label list is ignored. Each label's size goes to the frame's PositionGuides.
		/// Labels that the settings mark also get their bounds updated in the constraint system.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddLabels(MarginFrameNode frame, java.util.List labels)
		{
			if (labels != null)
			{
				java.util.Iterator iterator = labels.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSLabel label = (TSLabel)iterator.next();
					frame.PositionGuides(this.constraintSystem, label.getWidth(), label.getHeight());
					if (this.settings.IsLabelMarked(label))
					{
						GraphRouteBuilder.UpdateLabelBounds(this.constraintSystem, label);
					}
				}
			}
		}

		/// <summary>
		/// Walks the graph's own edges plus its owned intergraph edges. Edges in routedEdges get a
		/// route from CreateRoute. Any other edge keeps its bends, unless the session already
		/// collected it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddEdges(MarginFrameNode frame, bool fixMargins)
		{
			int fix = fixMargins ? 1 : 0;
			TSDGraph graph = frame.Graph();
			java.util.List ownedIntergraphEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
			// Capacity covers both lists, so the two addAll calls fill it without growing it.
			TSArrayList edges = new TSArrayList(graph.numberOfEdges() + ownedIntergraphEdges.size());
			((java.util.List)edges).addAll((java.util.Collection)graph.edges());
			((java.util.List)edges).addAll((java.util.Collection)ownedIntergraphEdges);
			java.util.Iterator iterator = ((java.util.List)edges).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				// Intergraph edges not under an anchor graph, and ordinary edges that are not
				// connected, are skipped entirely.
				if (!edge.isUnderAnchorGraph() && edge.isIntergraphEdge())
				{
					continue;
				}
				if (!edge.isIntergraphEdge() && !edge.isConnected())
				{
					continue;
				}
				if (this.routedEdges.contains(edge))
				{
					OrthogonalEdgeRouter2 route = this.CreateRoute(edge, frame);
					// When a route cannot be loaded, the failure is printed and the edge falls
					// back to its existing bend points.
					if (route == null)
					{
						TSSystem.print("edge router: Failed to load orthogonal edge.", 2);
						this.AddBendPoints(frame, edge);
						continue;
					}
					// With fixMargins, the frame loses its fixed size, and the route's children
					// plus both frame guides are handed to PartitionConstraints together.
					if (fix != 0)
					{
						frame.HasFixedSize = false;
						TSArrayList guides = new TSArrayList((java.util.Collection)route.GetChildren());
						((java.util.List)guides).add((object)frame.YGuide);
						((java.util.List)guides).add((object)frame.XGuide);
						this.constraintSystem.PartitionConstraints((java.util.List)guides);
						continue;
					}
				}
				else if (!this.session.collectedItems.contains(edge))
				{
					this.AddBendPoints(frame, edge);
				}
			}
		}

		/// <summary>
		/// Returns whether the route loaded. If inputSystem has no element for the edge, the route
		/// is built from the edge itself between source and target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool LoadRoute(OrthogonalEdgeRouter2 route, TBox source, TBox target, EdgeEndpointClipper clipper)
		{
			OrthogonalEdgeRouter2 previous = null;
			if (this.inputSystem != null)
			{
				// The previous route is looked up by the route's edge; when found, the route
				// is loaded relative to it.
				previous = (OrthogonalEdgeRouter2)this.inputSystem.FindNode((object)route.GetEdge());
			}
			int loaded;
			if (previous != null)
			{
				loaded = (route.CopyRouteBetween(source, target, previous) ? 1 : 0);
			}
			else
			{
				loaded = (route.BuildFromEdge(source, target) ? 1 : 0);
			}
			return loaded != 0;
		}

		/// <summary>
		/// Uses the rectangle of the connector's element in inputSystem if there is one. Otherwise
		/// it uses a zero-size rectangle at the connector's center, e.g. center (5, 7) gives left =
		/// right = 5 and bottom = top = 7.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstRect GetConnectorBounds(TSConnector connector)
		{
			ConnectorBounds2 previous = null;
			if (this.inputSystem != null)
			{
				previous = (ConnectorBounds2)this.inputSystem.FindNode((object)connector);
			}
			TSConstRect result;
			if (previous != null)
			{
				result = previous.ToRect();
			}
			else
			{
				TSConstRect.RunStaticInit();
				result = new TSConstRect(connector.getCenter(), connector.getCenter());
			}
			return result;
		}

		/// <summary>
		/// Returns the external node constraint element for the transform graph represented
		/// by the incident source node/connector of the specified edge.
		/// </summary>
		/// <param name="tsde">The edge.</param>
		/// <returns>The external node constraint element.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EdgeList GetSourcePath(TSDEdge tsde)
		{
			NodeList path = new NodeList();
			// The source connector is preferred; the source node is used only when the edge has no
			// source connector.
			PrinoVanObject endpoint = tsde.getSourceConnector();
			if (endpoint == null)
			{
				endpoint = tsde.getSourceNode();
			}
			TBox box = this.FindRoutable(endpoint);
			// When the nearest element reports visible, a BendNode at the source point is added
			// under it and takes its place in the path. The cast expects that element to be a
			// MarginFrameNode.
			if (box.IsVisible())
			{
				TSConstPoint point = this.GetSourcePoint(tsde);
				BendNode bend = new BendNode(point.getX(), point.getY(), (MarginFrameNode)box);
				this.constraintSystem.TryAddNode(bend, false, false);
				box = bend;
			}
			((EdgeList)path).@add((object)box);
			return (EdgeList)path;
		}

		/// <summary>
		/// Builds the full element list for an edge. The first source element and the last target
		/// element become the route's endpoints. Leftover source elements are prepended, and
		/// leftover target elements appended, around the edge's own node path. Only a route that
		/// loads is added to the constraint system; otherwise null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private OrthogonalEdgeRouter2 CreateRoute(TSDEdge edge, TBox frame)
		{
			EdgeList path = this.GetEdgeNodePath(edge);
			EdgeList sourcePath = this.GetSourcePath(edge);
			EdgeList targetPath = this.GetTargetPath(edge);
			TBox source = (TBox)sourcePath.removeFirst();
			TBox target = (TBox)targetPath.removeLast();
			while (true)
			{
				if (((java.util.List)sourcePath).isEmpty())
				{
					break;
				}
				// Pairing removeLast with addFirst keeps the leftover source elements in their
				// original order, e.g. [b, c] ends up as b, c, then the path.
				path.addFirst((object)sourcePath.removeLast());
			}
			while (true)
			{
				if (((java.util.List)targetPath).isEmpty())
				{
					break;
				}
				path.addLast((object)targetPath.removeFirst());
			}
			OrthogonalEdgeRouter2 route = new OrthogonalEdgeRouter2(edge, frame, path);
			OrthogonalEdgeRouter2 result;
			if (!this.LoadRoute(route, source, target, this.edgeClipper))
			{
				result = null;
			}
			else
			{
				this.constraintSystem.TryAddEdge(route);
				result = route;
			}
			return result;
		}

		/// <summary>
		/// True only when each of the four current margins is at least its original value; AddGraph
		/// throws otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasValidMargins(TSDGraph graph)
		{
			PrinoVanTailor tailor = graph.getTailor();
			int valid = 1;
			valid &= ((tailor.getLeftMargin() >= tailor.getOriginalLeftMargin()) ? 1 : 0);
			valid &= ((tailor.getRightMargin() >= tailor.getOriginalRightMargin()) ? 1 : 0);
			valid &= ((tailor.getBottomMargin() >= tailor.getOriginalBottomMargin()) ? 1 : 0);
			valid &= ((tailor.getTopMargin() >= tailor.getOriginalTopMargin()) ? 1 : 0);
			return valid != 0;
		}

		/// <summary>
		/// Adds one ExpandableNodeBounds per node not already collected by the session, then its
		/// connectors, then its margin adjustment. AdjustConnectorMargins must follow
		/// AddConnectors, because it checks which connectors already have elements.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddNodes(TSDGraph graph, MarginFrameNode frame, bool fixMargins)
		{
			int fix = fixMargins ? 1 : 0;
			java.util.Iterator iterator = graph.nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode)iterator.next();
				if (!this.session.collectedItems.contains(node))
				{
					ExpandableNodeBounds nodeBox = new ExpandableNodeBounds(node, frame, this.GetNodeBounds(node));
					this.constraintSystem.TryAddNode(nodeBox, false, false);
					int routed = (this.AddConnectors(node, nodeBox) ? 1 : 0);
					// With fixMargins, the node box takes both frame guides as children.
					if (fix != 0)
					{
						nodeBox.AddChild(frame.YGuide);
						nodeBox.AddChild(frame.XGuide);
					}
					// A node with any connector that routes its attached edges gets Status 1.
					if (routed != 0)
					{
						((PathShape)nodeBox).Status = 1;
					}
					this.AdjustConnectorMargins(nodeBox);
					// For an expanded node, the nesting manager first refreshes its bounds from
					// the nested graph. Any change beyond 0.01 is reported as input not updated.
					// The nested graph is then added recursively, with the node box as its
					// wrapper.
					if (node.isExpanded())
					{
						TSNestingManager manager = TSNestingManager.getManager((TSDGraphManager)graph.getOwnerGraphManager());
						TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
						TSConstRect oldBounds = node.getBounds();
						manager.updateOnNestedGraphBoundsChange(node);
						TSConstRect newBounds = node.getBounds();
						LayoutMath.ReportRectDifference(oldBounds, newBounds, 0.01, "Expanded node not updated in input.", true);
						this.AddGraph(nestedGraph, nodeBox);
					}
				}
			}
		}

		/// <summary>Converts the specified graph into the backing implementation and returns it.</summary>
		/// <param name="backingGraph">The graph.</param>
		/// <param name="graphWrapper">
		/// The wrapper for the graph (null if the graph to transform is top-level).
		/// </param>
		/// <returns>The backing graph.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private MarginFrameNode AddGraph(TSDGraph backingGraph, ExpandableNodeBounds graphWrapper)
		{
			// Labels and bounds are refreshed before anything is read. Those failures are only
			// logged, but margins below their originals throw TSServiceException.
			int labelsUpdated = (TSCommonGraphLayoutHelper.updateGraphLabelsPosition(backingGraph) ? 1 : 0);
			if (labelsUpdated == 0 && backingGraph.numberOfLabels() > 0)
			{
				TSSystem.println("Error: label positions are not updated in input.", 2);
			}
			LayoutMath.UpdateBoundsWithLog(backingGraph, "Bounds not updated in input.", 0.01, false);
			if (!this.HasValidMargins(backingGraph))
			{
				TSServiceException throwable = new TSServiceException("Incorrect graph margins!");
				throw throwable;
			}
			// notIncluded only affects a top-level frame.
			int notIncluded = this.session.IsIncluded(backingGraph) ? 0 : 1;
			int visited = this.nestingCounter.IsVisited(backingGraph) ? 1 : 0;
			// Margins are fixed unless the graph is both excluded by the session and visited; e.g.
			// an excluded but unvisited graph still gets fixed margins.
			int fixMargins = this.session.IsExcluded(backingGraph) ? 0 : 1;
			fixMargins |= ((visited != 0) ? 0 : 1);
			MarginFrameNode frame;
			// A null wrapper means the top-level graph. A fresh ConstraintSystem replaces any
			// earlier one, the frame becomes its root, and both guides are added as constraints.
			if (graphWrapper == null)
			{
				this.constraintSystem = new ConstraintSystem(this.spacingCalculator);
				frame = new MarginFrameNode(this.constraintSystem, backingGraph, this.GetFrameBounds(backingGraph), notIncluded != 0);
				this.constraintSystem.SetRoot(frame);
				this.constraintSystem.AddConstraint(frame.YGuide);
				this.constraintSystem.AddConstraint(frame.XGuide);
			}
			else
			{
				frame = new MarginFrameNode(this.constraintSystem, backingGraph, graphWrapper, this.GetFrameBounds(backingGraph), false);
				// A nested frame that lies outside its wrapper is only printed for diagnosis; it
				// is still added.
				if (!graphWrapper.Contains(frame))
				{
					TSSystem.print("Bounds:", 1);
					graphWrapper.PrintState(1);
					TSSystem.print("Graph frame:", 1);
					frame.PrintState(1);
				}
				this.constraintSystem.TryAddNode(frame, true, false);
			}
			// Only visited graphs get content. Their routable edges join routedEdges, and their
			// connectors join externalConnectors, before AddNodes runs, because AddConnectors and
			// AddEdges read both sets.
			if (visited != 0)
			{
				frame.Locked = true;
				java.util.List edges = this.CollectEdges(backingGraph);
				this.routedEdges.addAll((java.util.Collection)edges);
				this.CollectExternalConnectors((java.util.Collection)edges);
				// When the session is dirty, these edges' nesting is counted as well.
				if (this.session.isDirty)
				{
					this.nestingCounter.CountEdgesNesting((java.util.Collection)edges);
				}
				this.AddNodes(backingGraph, frame, fixMargins != 0);
				this.AddEdges(frame, fixMargins != 0);
				this.AddLabels(frame, TSCommonGraphLayoutHelper.getGraphLabels(frame.Graph()));
			}
			// Each frame side is tied to its guide with the same value for both gap arguments.
			// Example: guide cross coordinate 50, bounds left 20 and original left margin 5 give
			// 50 - (20 - 5) = 35.
			if (fixMargins != 0)
			{
				PrinoVanTailor tailor = backingGraph.getTailor();
				TSConstRect bounds = backingGraph.getBounds();
				this.constraintSystem.AddInequalityChecked(frame.GetFirstSide(), frame.XGuide, frame.XGuide.GetCrossCoord() - (bounds.getLeft() - tailor.getOriginalLeftMargin()), frame.XGuide.GetCrossCoord() - (bounds.getLeft() - tailor.getOriginalLeftMargin()), false);
				this.constraintSystem.AddInequalityChecked(frame.GetFourthSide(), frame.YGuide, frame.YGuide.GetCrossCoord() - (bounds.getBottom() - tailor.getOriginalBottomMargin()), frame.YGuide.GetCrossCoord() - (bounds.getBottom() - tailor.getOriginalBottomMargin()), false);
				this.constraintSystem.AddInequalityChecked(frame.XGuide, frame.GetThirdSide(), bounds.getRight() + tailor.getOriginalRightMargin() - frame.XGuide.GetCrossCoord(), bounds.getRight() + tailor.getOriginalRightMargin() - frame.XGuide.GetCrossCoord(), false);
				this.constraintSystem.AddInequalityChecked(frame.YGuide, frame.GetSecondSide(), bounds.getTop() + tailor.getOriginalTopMargin() - frame.YGuide.GetCrossCoord(), bounds.getTop() + tailor.getOriginalTopMargin() - frame.YGuide.GetCrossCoord(), false);
			}
			return frame;
		}

		/// <summary>
		/// Prefers the rectangle of the node's element in inputSystem and falls back to the node's
		/// current bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstRect GetNodeBounds(TSDNode node)
		{
			TBox previous = null;
			if (this.inputSystem != null)
			{
				previous = (TBox)this.inputSystem.FindNode((object)node);
			}
			TSConstRect result;
			if (previous != null)
			{
				result = previous.ToRect();
			}
			else
			{
				result = node.getBounds();
			}
			return result;
		}

		/// <summary>
		/// Creates ConnectorBounds2 elements for a node's connectors. Returns true if any of them
		/// routes its attached edges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AddConnectors(TSDNode node, TBox owner)
		{
			int routed = 0;
			java.util.Iterator iterator = node.connectors().iterator();
			TSConstRect bounds = node.getBounds();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSConnector connector = (TSConnector)iterator.next();
				int external = (this.externalConnectors.contains(connector) ? 1 : 0);
				int selectable = (this.edgeClipper.IsSelectableConnector(connector) ? 1 : 0);
				// A connector that is neither external nor selectable is skipped, unless the
				// session is active.
				if (external == 0 && !this.session.isActive && selectable == 0)
				{
					continue;
				}
				// It is also skipped unless it is excluded, or is external with its center outside
				// the node's bounds.
				if (!this.edgeClipper.IsExcludedConnector(connector) && (external == 0 || bounds.contains(connector.getCenter())))
				{
					continue;
				}
				ConnectorBounds2 connectorBox = new ConnectorBounds2(connector, owner, this.GetConnectorBounds(connector));
				this.constraintSystem.TryAddNode(connectorBox, false, false);
				// Placement is refreshed only after the element is in the system.
				connectorBox.RefreshPlacement(this.constraintSystem);
				// Selectable connectors get Status 1 and do not route their edges; all others mark
				// the node as routed.
				if (selectable != 0)
				{
					((PathShape)connectorBox).Status = 1;
					continue;
				}
				routed = 1;
				connectorBox.RouteAttachedEdges(this.constraintSystem, 0);
			}
			return routed != 0;
		}

		/// <summary>Returns the backing top-level element for the specified graph object.</summary>
		/// <param name="tsgo">The graph object.</param>
		/// <returns>The backing element.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TBox FindRoutable(PrinoVanObject tsgo)
		{
			TBox box = null;
			// Climbs until an element in the constraint system is found: a connector moves to its
			// owner, a node to its owner graph, a graph to the node it is nested in. Returns null
			// if the object is null or the climb reaches null.
			while (true)
			{
				if (tsgo == null || box != null)
				{
					break;
				}
				if (this.constraintSystem.HasNode(tsgo))
				{
					TBox found = (TBox)this.constraintSystem.FindNode(tsgo);
					box = found;
				}
				else if (tsgo is TSConnector)
				{
					tsgo = ((TSConnector)tsgo).getOwner();
				}
				else
				{
					if (tsgo is TSDGraph)
					{
						tsgo = TSNestingManager.nestedWithinNode((TSDGraph)tsgo);
						continue;
					}
					// Any other object type not in the model ends the climb with null.
					if (!(tsgo is TSDNode))
					{
						tsgo = null;
						continue;
					}
					tsgo = ((TSDNode)tsgo).getOwnerGraph();
				}
			}
			return box;
		}

		/// <summary>
		/// Adds each edge's source and target connectors to externalConnectors, skipping null ones;
		/// the set absorbs duplicates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectExternalConnectors(java.util.Collection edges)
		{
			java.util.Iterator iterator = edges.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge edge = (TSDEdge)iterator.next();
				TSConnector connector = edge.getSourceConnector();
				if (connector != null)
				{
					this.externalConnectors.@add(connector);
				}
				connector = edge.getTargetConnector();
				if (connector != null)
				{
					this.externalConnectors.@add(connector);
				}
			}
		}

		/// <summary>
		/// Appends items that are neither collected by the session nor already in seen, in
		/// first-seen order. seen.add both tests and records membership.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddNewItems(java.util.List list, java.util.Set seen, java.util.List items)
		{
			java.util.Iterator iterator = items.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object current = iterator.next();
				if (!this.session.collectedItems.contains(current) && seen.@add(current))
				{
					list.@add(current);
				}
			}
		}

		/// <summary>
		/// Returns the external node constraint element for the transform graph represented
		/// by the incident target node/connector of the specified edge.
		/// </summary>
		/// <param name="tsde">The edge.</param>
		/// <returns>The external node constraint element.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EdgeList GetTargetPath(TSDEdge tsde)
		{
			NodeList path = new NodeList();
			PrinoVanObject endpoint = tsde.getTargetConnector();
			if (endpoint == null)
			{
				endpoint = tsde.getTargetNode();
			}
			TBox box = this.FindRoutable(endpoint);
			// Mirrors GetSourcePath, using the target connector or node and the target point.
			if (box.IsVisible())
			{
				TSConstPoint point = this.GetTargetPoint(tsde);
				BendNode bend = new BendNode(point.getX(), point.getY(), (MarginFrameNode)box);
				this.constraintSystem.TryAddNode(bend, false, false);
				box = bend;
			}
			((EdgeList)path).@add((object)box);
			return (EdgeList)path;
		}

		/// <summary>Returns the list of edges of the specified graph that are to be routed.</summary>
		/// <param name="tsdg">The graph.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.util.List CollectEdges(TSDGraph tsdg)
		{
			NodeSet seen = new NodeSet(tsdg.numberOfEdges());
			TSArrayList edges = new TSArrayList(tsdg.numberOfEdges());
			// Only an enabled session contributes the graph's own edges and its owned intergraph
			// edges.
			if (this.session.isEnabled)
			{
				this.AddNewItems((java.util.List)edges, (java.util.Set)seen, tsdg.edges());
				this.AddNewItems((java.util.List)edges, (java.util.Set)seen, TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(tsdg));
			}
			if (this.session.pendingList != null)
			{
				java.util.Iterator iterator = this.session.pendingList.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSDEdge edge = (TSDEdge)iterator.next();
					// Pending edges whose transform graph is this graph are added as well. seen is
					// updated before the collected check, so a collected edge is still recorded
					// there.
					if (object.ReferenceEquals(edge.getTransformGraph(), tsdg) && ((java.util.Set)seen).@add(edge) && !this.session.collectedItems.contains(edge))
					{
						((java.util.List)edges).@add(edge);
					}
				}
			}
			// The combined list is filtered against the clipper's edge connector table before it
			// is returned.
			return GraphRouteBuilder.FilterRoutableEdges((java.util.List)edges, this.edgeClipper.GetEdgeConnectorTable());
		}

		/// <summary>
		/// Returns the list of backing elements on the path of the external node
		/// path element, for the given external edge.
		/// </summary>
		/// <param name="tsde">The external edge.</param>
		/// <returns>The element list.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EdgeList GetEdgeNodePath(TSDEdge tsde)
		{
			NodeList path = new NodeList();
			// The clipper may return null for the edge, which yields an empty path.
			java.util.List nodes = this.edgeClipper.GetEdgeConnectors(tsde);
			if (nodes != null)
			{
				java.util.Iterator iterator = nodes.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSDNode node = (TSDNode)iterator.next();
					TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
					PrinoVanObject graphObject = node;
					// A node with a nested graph is looked up through that graph rather than
					// through the node itself.
					if (nestedGraph != null)
					{
						graphObject = nestedGraph;
					}
					TBox box = this.FindRoutable(graphObject);
					((EdgeList)path).@add((object)box);
				}
			}
			return (EdgeList)path;
		}

		/// <summary>Returns the closed rectangle representing the bounds of the graph frame.</summary>
		/// <param name="tsdg">The backing graph.</param>
		/// <returns>The closed rectangle representing the bounds of the graph frame.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstRect GetFrameBounds(TSDGraph tsdg)
		{
			TBox previous = null;
			if (this.inputSystem != null)
			{
				previous = (TBox)this.inputSystem.FindNode((object)tsdg);
			}
			TSConstRect result;
			if (previous != null)
			{
				result = previous.ToRect();
			}
			else
			{
				result = tsdg.getFrameBounds();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint GetSourcePoint(TSDEdge edge)
		{
			// Takes the point of the first child of the edge's earlier route when inputSystem has
			// one, else the edge's current source point.
			OrthogonalEdgeRouter2 previous = null;
			if (this.inputSystem != null)
			{
				previous = (OrthogonalEdgeRouter2)this.inputSystem.FindNode((object)edge);
			}
			TSConstPoint result;
			if (previous != null)
			{
				result = previous.GetFirstChild().GetConstPoint();
			}
			else
			{
				result = edge.getSourcePoint();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint GetTargetPoint(TSDEdge edge)
		{
			OrthogonalEdgeRouter2 previous = null;
			if (this.inputSystem != null)
			{
				previous = (OrthogonalEdgeRouter2)this.inputSystem.FindNode((object)edge);
			}
			TSConstPoint result;
			if (previous != null)
			{
				// Takes the end point of the last child of the earlier route, mirroring
				// GetSourcePoint.
				result = previous.GetLastChild().GetEndPoint();
			}
			else
			{
				result = edge.getTargetPoint();
			}
			return result;
		}

		/// <summary>Constructs a new instance with the specified parameters.</summary>
		/// <param name="session">The layout session.</param>
		/// <param name="settings">The layout settings.</param>
		/// <param name="spacingCalculator">The spacing calculator for the new constraint system.</param>
		/// <param name="inputSystem">The input map containing all nodes and edges of the original input.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrthogonalEdgeRouter(LayoutSession session, LayoutSettings4 settings, EdgeSpacingCalculator spacingCalculator, ConstraintSystem inputSystem)
		{
			this.inputSystem = inputSystem;
			this.settings = settings;
			this.spacingCalculator = spacingCalculator;
			this.session = session;
			this.edgeClipper = this.session.connectorRegistry;
			// The constraint system stays null until Route reaches AddGraph, so FindRoutable and
			// the path methods depend on Route having started.
			this.constraintSystem = null;
			// Created once per instance and never cleared, so connectors gathered by earlier Route
			// calls remain.
			this.externalConnectors = new NodeSet();
		}

		/// <summary>Builds and returns the backing constraint system for the session's graph.</summary>
		/// <param name="c1">Additional edges to be routed.</param>
		/// <param name="c2">The graphs to visit.</param>
		/// <returns>The backing constraint system.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ConstraintSystem Route(java.util.Collection c1, java.util.Collection c2)
		{
			// routedEdges is reset on each call, unlike externalConnectors.
			this.routedEdges = new NodeSet();
			java.util.Set set;
			// The working set starts with the session's pending edges. When the session is
			// enabled, the owner graph's routable edges are added too.
			if (this.session.pendingList != null)
			{
				set = new NodeSet(this.session.pendingList.size());
				set.addAll((java.util.Collection)this.session.pendingList);
			}
			else
			{
				set = new NodeSet();
			}
			if (this.session.isEnabled)
			{
				set.addAll((java.util.Collection)this.CollectEdges(this.session.GetOwnerGraph()));
			}
			// A fresh counter visits the graphs in c2; AddGraph fills only graphs it marks
			// visited.
			this.nestingCounter = new GraphNestingCounter(this.settings.CreateLayoutState());
			this.nestingCounter.VisitGraphs(c2);
			// External connectors are taken before c1 joins the set, so c1's edges count for
			// nesting but add no external connectors.
			this.CollectExternalConnectors((java.util.Collection)set);
			if (c1 != null)
			{
				set.addAll(c1);
			}
			this.nestingCounter.CountEdgesNesting((java.util.Collection)set);
			this.AddGraph(this.session.GetOwnerGraph(), null);
			// After the whole tree is built, every node element reporting not active gets Apply;
			// each BendNode always does.
			java.util.Iterator iterator = this.constraintSystem.Nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				IStateHolder holder = (IStateHolder)iterator.next();
				if (!holder.IsActive())
				{
					holder.Apply(this.constraintSystem);
				}
			}
			// Bundle integration with the earlier system runs after the nodes are applied and
			// before the routes.
			if (this.inputSystem != null)
			{
				this.constraintSystem.Accept(new BundleIntegration(this.inputSystem));
			}
			iterator = this.constraintSystem.Edges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				// Each edge is cast to OrthogonalEdgeRouter2; in this class edges are added only
				// through CreateRoute.
				OrthogonalEdgeRouter2 route = (OrthogonalEdgeRouter2)iterator.next();
				route.Apply(this.constraintSystem);
			}
			return this.constraintSystem;
		}
	}
}
