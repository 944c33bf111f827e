/*
 * Lays out a hierarchy of nested graphs in stages and then routes all their edges orthogonally.
 * RunLayout drives every stage: it gathers the graphs named by the options, turns group
 * constraints into new nested group graphs, and swaps route-constrained edges for chains of
 * temporary edges. Without a seed it then routes edges, collapses clusters and runs a nested
 * layout; with a seed it restores node sizes and re-places only source nodes. Each graph is then
 * laid out in reverse list order, which puts every group graph ahead of the graph holding it, and
 * its clusters are expanded and its original edges restored. A connector-order router finishes the
 * run, and the stages share state in fields: the ordered graph list, the maps pairing cluster
 * nodes with their graphs and connectors, and the replaced route edges, which must be restored in
 * the same run.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;
using Math = java.lang.Math;

namespace com.soldetro.common
{
	/// <summary>
	/// Layout stage built on OrthogonalConnectorRouter that needs LayoutOptions as its input; the
	/// fields set in RunLayout are read by most private methods, so those methods only make sense
	/// during or after a RunLayout call.
	/// </summary>
	[SourceFile(null)]
	public class NestedGraphLayout2 : OrthogonalConnectorRouter
	{
		/// <summary>
		/// Static accessor for a layout's options, which stay null until RunLayout reads them from
		/// the input.
		/// </summary>
		internal static LayoutOptions GetContext(NestedGraphLayout2 layout)
		{
			return layout.options;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void RunLayout()
		{
			// The input must be a LayoutOptions; the output container is registered up front and
			// filled with the four contact-node groups only after routing finishes.
			this.options = (LayoutOptions)this.GetInput();
			ListContainer result = new ListContainer();
			this.SetOutput(result);
			// Copy of the option's graph list; BuildGroupGraphs later replaces it with a list that
			// also holds the generated group graphs.
			this.graphs = new TSArrayList(this.options.GetElements());
			this.graphManager = (TSDGraphManager)this.GetGraph().getOwnerGraphManager();
			// contactNodes becomes the union of the four node groups; ExtendOpenGroups consults it
			// so that no contact node is pulled into an open group.
			this.contactNodes.clear();
			this.contactNodes.addAll(this.options.NodeGroupA());
			this.contactNodes.addAll(this.options.NodeGroupB());
			this.contactNodes.addAll(this.options.NodeGroupC());
			this.contactNodes.addAll(this.options.NodeGroupD());
			// Must run before layoutGraphs is filled, so that the snapshot includes the new group
			// graphs; the routed-graph filter and the intergraph-edge filter in StraightenEdges
			// test against that snapshot.
			this.BuildGroupGraphs();
			this.layoutGraphs.clear();
			this.layoutGraphs.addAll(this.graphs);
			SpacingSettings spacing = this.options.GetGraphData(this.GetGraph());
			// contactConstraints is passed to the helper as an output list;
			// RemoveContactConstraints later removes whatever it holds from the top graph's
			// constraint manager.
			this.contactConstraints = new NodeList();
			// Each side value is the larger of the option weight and the contact spacing: with a
			// minimum width of 10 the horizontal contact spacing is 2*10+5 = 25, so a LeftWeight
			// of 20 becomes 25.
			TSCommonGraphLayoutHelper.addConstraintsForContactNodes(this.GetGraph(), spacing.ConstraintManager(), this.options.NodeGroupA(), this.options.NodeGroupB(), this.options.NodeGroupC(), this.options.NodeGroupD(), Math.max(this.options.LeftWeight(), this.GetHorizontalContactSpacing()), Math.max(this.options.RightWeight(), this.GetHorizontalContactSpacing()), Math.max(this.options.BottomWeight(), this.GetVerticalContactSpacing()), Math.max(this.options.TopWeight(), this.GetVerticalContactSpacing()), null, this.contactConstraints, null);
			this.AssignContactEdgeSides();
			// Graphs stop updating their original margins while nodes move; the matching call with
			// true near the end turns updating back on.
			this.SetUpdateOriginalMargins(false);
			// Route-constrained edges are replaced by chains of plain edges here and only put
			// back, graph by graph, inside LayOutGraphs, so every step in between sees the chains.
			this.ReplaceRouteConstraintEdges();
			RoutingHooks hooks = new RoutingHooks(this);
			// Without a seed the full pipeline runs: each graph's edges go through the hooks,
			// clusters are collapsed and the nested layout is computed. With a seed the current
			// drawing is kept, node sizes are restored and only source nodes are re-placed.
			if (!this.options.UseSeed())
			{
				Iterator iterator = this.graphs.iterator();
				while (iterator.hasNext())
				{
					TSDGraph dGraph = (TSDGraph)iterator.next();
					hooks.RouteEdges(dGraph);
				}
				this.CollapseAllClusters();
				this.RunNestedLayout();
			}
			else
			{
				this.RestoreNodeSizes();
				this.PlaceSourceNodes();
			}
			// The same hooks object serves as the connector builder, so LayOutGraphs can refresh
			// the connectors of each graph after expanding it.
			this.LayOutGraphs(hooks);
			// Contact constraints are taken out before the final routing so they no longer apply
			// to it.
			this.RemoveContactConstraints();
			this.RouteAllEdges();
			this.SetUpdateOriginalMargins(true);
			result.SetTertiaryList(this.options.NodeGroupC());
			result.SetQuaternaryList(this.options.NodeGroupD());
			result.SetPrimaryList(this.options.NodeGroupA());
			result.SetSecondaryList(this.options.NodeGroupB());
		}

		/// <summary>
		/// Delegates to CollectionUtil.ClearMap; used for the two maps whose values are lists of
		/// graph objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ClearMap(Map map)
		{
			CollectionUtil.ClearMap(map);
		}

		/// <summary>
		/// Runs the Initialize overload that takes a GraphObjectBase, then Setup; Setup ends in
		/// InitializeCollections either way, so the collections it allocates always exist after
		/// construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NestedGraphLayout2(LayoutOptions layoutOptions)
		{
			this.Initialize((GraphObjectBase)layoutOptions);
			this.Setup();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Protected constructor that skips the options overload and only runs Setup, which still
		/// allocates the collections.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal NestedGraphLayout2()
		{
			this.Setup();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The options argument is not read; this only allocates the collections.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(LayoutOptions layoutOptions)
		{
			this.InitializeCollections();
		}

		/// <summary>
		/// Allocates the maps and sets shared by a run. routeConstraintsByGraph is not created
		/// here; ReplaceRouteConstraintEdges assigns a fresh map to it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeCollections()
		{
			this.routeEdgesByGraph = new TSHashMap();
			this.routeMidpoints = new TSHashMap();
			this.connectorMap = new TSHashMap();
			this.sourceConnectors = new TSHashMap();
			this.targetConnectors = new TSHashMap();
			this.groupNodeMap = new TSHashMap();
			this.groupGraphs = new NodeList();
			this.contactNodes = new NodeSet();
			this.layoutGraphs = new NodeSet();
		}

		/// <summary>
		/// Both branches end in InitializeCollections, so the input only decides which path reaches
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Setup()
		{
			LayoutOptions layoutOptions = (LayoutOptions)this.GetInput();
			if (layoutOptions != null)
			{
				this.Initialize(layoutOptions);
			}
			else
			{
				this.InitializeCollections();
			}
		}

		/// <summary>
		/// Empties the per-run maps and then delegates to the base class; ClearMap is used for the
		/// two maps that hold lists per graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void ClearCaches()
		{
			NestedGraphLayout2.ClearMap(this.routeEdgesByGraph);
			NestedGraphLayout2.ClearMap(this.routeConstraintsByGraph);
			this.routeMidpoints.clear();
			this.connectorMap.clear();
			this.sourceConnectors.clear();
			this.targetConnectors.clear();
			this.groupNodeMap.clear();
			base.ClearCaches();
		}

		/// <summary>
		/// Applies the flag to every graph in the current list, so after BuildGroupGraphs the group
		/// graphs are covered as well.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetUpdateOriginalMargins(bool update)
		{
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)iterator.next();
				graph.setUpdateOriginalMargins(update);
			}
		}

		/// <summary>
		/// Tags each edge of the top graph, and each intergraph edge it owns, with a side code from
		/// its endpoints: the source node's group sets the edge weight and the target node's group
		/// sets the edge cost, with A=2, B=1, C=8, D=4. Because of the else-if chains, a node in
		/// several groups takes the first match in A, B, C, D order, and an end in no group leaves
		/// that value untouched. RouteAllEdges later copies these values into the route cache.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssignContactEdgeSides()
		{
			SpacingSettings spacing = this.options.GetGraphData(this.GetGraph());
			NodeSet groupA = new NodeSet(this.options.NodeGroupA());
			NodeSet groupB = new NodeSet(this.options.NodeGroupB());
			NodeSet groupC = new NodeSet(this.options.NodeGroupC());
			NodeSet groupD = new NodeSet(this.options.NodeGroupD());
			// The graph's edges are copied into a new list before the intergraph edges are
			// appended to it.
			TSArrayList edges = new TSArrayList(this.GetGraph().edges());
			edges.addAll(TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(this.GetGraph()));
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				TSDNode sourceNode = (TSDNode)edge.getSourceNode();
				TSDNode targetNode = (TSDNode)edge.getTargetNode();
				// Example: an edge from a group C node to a group A node gets weight 8 and cost 2.
				if (groupA.contains(sourceNode))
				{
					spacing.SetEdgeWeight(edge, 2);
				}
				else if (groupB.contains(sourceNode))
				{
					spacing.SetEdgeWeight(edge, 1);
				}
				else if (groupC.contains(sourceNode))
				{
					spacing.SetEdgeWeight(edge, 8);
				}
				else if (groupD.contains(sourceNode))
				{
					spacing.SetEdgeWeight(edge, 4);
				}
				if (groupA.contains(targetNode))
				{
					spacing.SetEdgeCost(edge, 2);
				}
				else if (groupB.contains(targetNode))
				{
					spacing.SetEdgeCost(edge, 1);
				}
				else if (groupC.contains(targetNode))
				{
					spacing.SetEdgeCost(edge, 8);
				}
				else if (groupD.contains(targetNode))
				{
					spacing.SetEdgeCost(edge, 4);
				}
			}
		}

		/// <summary>
		/// Lays out each graph in reverse list order; because BuildGroupGraphs places every group
		/// graph after its owner, group graphs are finished before the graph that holds them. For
		/// each graph it runs LayOutGraph, expands collapsed cluster nodes, puts route-constrained
		/// edges back, refreshes connectors through the builder, straightens edges when seeding,
		/// and fixes label positions and bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayOutGraphs(EdgeConnectorBuilder builder)
		{
			TSDGraph outerGraph = this.GetGraph();
			double horizontalSpacing = this.GetHorizontalContactSpacing();
			double verticalSpacing = this.GetVerticalContactSpacing();
			ListIterator listIterator = this.graphs.listIterator(this.graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)listIterator.previous();
				this.LayOutGraph(graph);
				// Nodes are copied first, because expanding a cluster node moves its members into
				// this graph and discards the cluster node while the loop runs.
				TSArrayList nodes = new TSArrayList(graph.nodes());
				Iterator iterator = nodes.iterator();
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					// groupNodeMap maps a cluster node to its cluster graph, so a non-null value
					// marks a node created by CollapseCluster.
					TSDGraph clusterGraph = (TSDGraph)this.groupNodeMap.get(node);
					if (clusterGraph != null)
					{
						this.ExpandClusterNode(node, clusterGraph);
					}
				}
				// Runs after expansion so the restored edges meet their real endpoints again and
				// their bends follow the edge midpoint's final position.
				this.RestoreRouteConstraints(graph);
				builder.RefreshConnectors(graph);
				// True only for the last graph visited, which is the first element of the list;
				// only that graph arranges nodes around its bounds. Both margins are capped at 5:
				// with BottomMargin 3 and a vertical gap of 4, max(3, 8) = 8 becomes 5.
				if (!listIterator.hasPrevious())
				{
					SpacingSettings spacing = this.options.GetGraphData(outerGraph);
					double bottomMargin = Math.max(this.options.BottomMargin(), 2.0 * spacing.GetVerticalGap());
					double topMargin = Math.max(this.options.TopMargin(), 2.0 * spacing.GetHorizontalGap());
					this.ArrangeNodesAroundBounds(Math.min(bottomMargin, 5.0), Math.min(topMargin, 5.0), Math.max(this.options.LeftWeight(), horizontalSpacing), Math.max(this.options.RightWeight(), horizontalSpacing), Math.max(this.options.BottomWeight(), verticalSpacing), Math.max(this.options.TopWeight(), verticalSpacing));
				}
				if (this.options.UseSeed())
				{
					this.StraightenEdges(graph);
				}
				TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph);
				graph.updateBounds(true);
			}
		}

		/// <summary>
		/// Turns the pairs from FindNodeGaps into constraint-graph edges. A node member is
		/// represented by its right (horizontal) or top (vertical) constraint node when first in
		/// the pair, and by its left or bottom one when second; any other member gets one new
		/// constraint node, shared by every pair naming the same object. Every edge gets weight 0:
		/// for a pair (n, g) in the horizontal graph the edge runs from n's right side to g's node
		/// with gap 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddGapEdges(ConstraintGraph constraintGraph, bool horizontal, List pairs)
		{
			double gap = 0.0;
			TSHashMap gapNodes = new TSHashMap();
			Iterator iterator = pairs.iterator();
			while (iterator.hasNext())
			{
				TSPair pair = (TSPair)iterator.next();
				object first = pair.getFirstObject();
				object second = pair.getSecondObject();
				// The first pass only creates the extra nodes, so the second pass finds them no
				// matter in which order the pairs mention them.
				if (!(first is TSDNode) && gapNodes.get(first) == null)
				{
					gapNodes.put(first, constraintGraph.CreateNode());
				}
				if (!(second is TSDNode) && gapNodes.get(second) == null)
				{
					gapNodes.put(second, constraintGraph.CreateNode());
				}
			}
			iterator = pairs.iterator();
			while (iterator.hasNext())
			{
				TSPair pair = (TSPair)iterator.next();
				object first = pair.getFirstObject();
				object second = pair.getSecondObject();
				ConstraintNode firstNode;
				if (first is TSDNode)
				{
					if (horizontal)
					{
						firstNode = constraintGraph.GetRightNode((TSDNode)first);
					}
					else
					{
						firstNode = constraintGraph.GetTopNode((TSDNode)first);
					}
				}
				else
				{
					firstNode = (ConstraintNode)gapNodes.get(first);
				}
				ConstraintNode secondNode;
				if (second is TSDNode)
				{
					if (horizontal)
					{
						secondNode = constraintGraph.GetLeftNode((TSDNode)second);
					}
					else
					{
						secondNode = constraintGraph.GetBottomNode((TSDNode)second);
					}
				}
				else
				{
					secondNode = (ConstraintNode)gapNodes.get(second);
				}
				constraintGraph.AddWeightedEdge(firstNode, secondNode, gap);
			}
		}

		/// <summary>
		/// Fills a routing settings object from all graphs: fixed objects, padding, per-graph
		/// spacing, constraint graphs built from each graph's constraints, selected labels, the
		/// graphs to route and the locked contact nodes. RouteAllEdges calls it for the route cache
		/// and again for the label registry, so both are built the same way. The two constraint
		/// graphs collect the constraints of every graph and are handed over only after all graphs
		/// have added to them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConfigureRoutingSettings(LayoutSettings4 settings)
		{
			settings.Graph(this.GetGraph());
			// GetFixedObjects returns a new set, so adding the extra nodes leaves each graph's own
			// fixed set unchanged.
			Set fixedObjects = this.GetFixedObjects();
			fixedObjects.addAll(this.options.ExtraNodes());
			settings.FixedNodes(fixedObjects);
			// Sized by the top graph's node count; the same pair of constraint graphs also
			// receives the constraints of every nested graph.
			ConstraintGraph horizontalGraph = new ConstraintGraph(this.GetGraph().numberOfNodes());
			ConstraintGraph verticalGraph = new ConstraintGraph(this.GetGraph().numberOfNodes());
			settings.SetHorizontalPadding(this.options.GetSpacing());
			settings.SetVerticalPadding(this.options.GetMargin());
			NodeList selectedLabels = new NodeList();
			ListIterator listIterator = this.graphs.listIterator(this.graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)listIterator.previous();
				SpacingSettings spacing = this.options.GetGraphData(graph);
				this.CopySpacing(spacing, settings);
				this.ApplyConstraints(spacing.ConstraintManager(), horizontalGraph, verticalGraph, settings);
				// Graphs that allow resizing have their collapsed nodes selected and locked for
				// routing.
				if (spacing.GetAllowResize())
				{
					this.MarkCollapsedGraphNodes(graph, settings);
				}
				List labels = TSCommonGraphLayoutHelper.getGraphLabels(graph);
				Iterator labelIterator = labels.iterator();
				while (labelIterator.hasNext())
				{
					TSLabel label = (TSLabel)labelIterator.next();
					// Label selection is read from the graph's options object, which must be a
					// LabelStore for this cast.
					if (((LabelStore)spacing.Options()).IsLabelSelected(label))
					{
						selectedLabels.add(label);
					}
				}
			}
			// Only seeded runs add gap edges, and only for graphs with fixed spacing: one
			// FindNodeGaps call per axis feeds the matching constraint graph.
			if (this.options.UseSeed())
			{
				Iterator iterator = this.graphs.iterator();
				while (iterator.hasNext())
				{
					TSDGraph graph = (TSDGraph)iterator.next();
					SpacingSettings spacing = this.options.GetGraphData(graph);
					if (spacing.GetUseFixedSpacing())
					{
						List horizontalGaps = this.FindNodeGaps(graph, true);
						this.AddGapEdges(horizontalGraph, true, horizontalGaps);
						List verticalGaps = this.FindNodeGaps(graph, false);
						this.AddGapEdges(verticalGraph, false, verticalGaps);
					}
				}
			}
			settings.SetSourceLayers(horizontalGraph);
			settings.SetTargetLayers(verticalGraph);
			settings.SetLabelsFromList(selectedLabels);
			// Walks every graph of the manager, not just this.graphs, but routes only graphs under
			// the anchor graph that are also in the layoutGraphs snapshot.
			Iterator graphIterator = this.graphManager.graphs().iterator();
			while (graphIterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)graphIterator.next();
				if (graph.isUnderAnchorGraph() && this.layoutGraphs.contains(graph))
				{
					settings.AddRoutedGraph(graph);
					settings.SetGraphRouted(graph, true);
				}
			}
			// Collapsed contact nodes are selected and locked regardless of each graph's
			// AllowResize setting.
			this.MarkCollapsedNodes(this.options.NodeGroupA(), settings);
			this.MarkCollapsedNodes(this.options.NodeGroupB(), settings);
			this.MarkCollapsedNodes(this.options.NodeGroupC(), settings);
			this.MarkCollapsedNodes(this.options.NodeGroupD(), settings);
		}

		/// <summary>
		/// Copies one graph's spacing into the routing settings: graph spacing takes the minimum
		/// height for horizontal and the minimum width for vertical, and the spacing-only setters
		/// take the gap of the other axis. For the top graph, contact nodes also get per-object
		/// spacing: groups A and B use max(TopMargin/2, horizontal gap) with flag true, groups C
		/// and D use max(BottomMargin/2, vertical gap) with flag false. Example: TopMargin 12 with
		/// a horizontal gap of 4 gives 6.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CopySpacing(SpacingSettings spacing, LayoutSettings4 settings)
		{
			settings.SetGraphHorizontalSpacing(spacing.GetMinHeight(), spacing.Graph());
			settings.SetGraphVerticalSpacing(spacing.GetMinWidth(), spacing.Graph());
			settings.SetGraphEdgeHorizontalSpacing(spacing.GetHorizontalGap(), spacing.Graph());
			settings.SetGraphEdgeVerticalSpacing(spacing.GetVerticalGap(), spacing.Graph());
			settings.SetHorizontalSpacingOnly(spacing.Graph(), spacing.GetVerticalGap());
			settings.SetVerticalSpacingOnly(spacing.Graph(), spacing.GetHorizontalGap());
			if (spacing.Graph() == this.GetGraph())
			{
				NodeSet verticalSideNodes = new NodeSet(this.options.NodeGroupA());
				verticalSideNodes.addAll(this.options.NodeGroupB());
				NodeSet horizontalSideNodes = new NodeSet(this.options.NodeGroupC());
				horizontalSideNodes.addAll(this.options.NodeGroupD());
				double verticalSpacing = Math.max(this.options.BottomMargin() / 2.0, spacing.GetVerticalGap());
				double horizontalSpacing = Math.max(this.options.TopMargin() / 2.0, spacing.GetHorizontalGap());
				Iterator iterator = this.GetGraph().nodes().iterator();
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					// A node found in both sets gets both calls, one per flag.
					if (verticalSideNodes.contains(node))
					{
						settings.SetObjectSpacing(node, horizontalSpacing, true);
					}
					if (horizontalSideNodes.contains(node))
					{
						settings.SetObjectSpacing(node, verticalSpacing, false);
					}
				}
			}
		}

		/// <summary>
		/// Seeded path before layout. For each graph it grows collapsed nodes back to at least
		/// their original size, clears the original size of expanded nodes and pulls stray fixed
		/// connectors onto their node. Graphs without fixed spacing then run NodeBoundsUpdater with
		/// spacing min(minHeight, minWidth).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreNodeSizes()
		{
			ListIterator listIterator = this.graphs.listIterator(this.graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)listIterator.previous();
				SpacingSettings spacing = this.options.GetGraphData(graph);
				Set fixedObjects = spacing.FixedNodes();
				Iterator iterator = graph.nodes().iterator();
				while (iterator.hasNext())
				{
					TSDNode node = (TSDNode)iterator.next();
					// Sizes only grow and each axis is checked on its own: a collapsed node 30
					// wide with original width 50 becomes 50, one 60 wide stays 60.
					if (!node.isExpanded())
					{
						TSConstSize localOriginalSize = node.getLocalOriginalSize();
						if (localOriginalSize.getWidth() > node.getLocalWidth())
						{
							node.setLocalWidthInternal(localOriginalSize.getWidth());
						}
						if (localOriginalSize.getHeight() > node.getLocalHeight())
						{
							node.setLocalHeightInternal(localOriginalSize.getHeight());
						}
					}
					else
					{
						node.setOriginalSize(0.0, 0.0);
					}
					Iterator connectorIterator = node.connectors().iterator();
					while (connectorIterator.hasNext())
					{
						TSConnector connector = (TSConnector)connectorIterator.next();
						if (fixedObjects.contains(connector))
						{
							// A fixed connector with no edges is reset to the node center.
							if (connector.degree() == 0)
							{
								connector.setConstantXOffset(0.0);
								connector.setConstantYOffset(0.0);
								connector.setProportionalXOffset(0.0);
								connector.setProportionalYOffset(0.0);
							}
							else
							{
								TSConstPoint localCenter = connector.getLocalCenter();
								// A fixed connector whose center lies outside the node is turned
								// into proportional offsets clamped to [-0.5, 0.5], which puts it
								// on the border. Example: node 40 wide centered at x 100,
								// connector at x 130: 30/40 = 0.75 is clamped to 0.5, the right
								// edge. A zero width or height gives offset 0 on that axis instead
								// of a division. Connectors already inside the node are left as
								// they are.
								if (!node.getLocalBounds().contains(localCenter))
								{
									double offsetX = localCenter.getX() - node.getLocalCenterX();
									double offsetY = localCenter.getY() - node.getLocalCenterY();
									if (node.getLocalWidth() == 0.0)
									{
										offsetX = 0.0;
									}
									else
									{
										offsetX /= node.getLocalWidth();
										if (offsetX > 0.5)
										{
											offsetX = 0.5;
										}
										else if (offsetX < -0.5)
										{
											offsetX = -0.5;
										}
									}
									if (node.getLocalHeight() == 0.0)
									{
										offsetY = 0.0;
									}
									else
									{
										offsetY /= node.getLocalHeight();
										if (offsetY > 0.5)
										{
											offsetY = 0.5;
										}
										else if (offsetY < -0.5)
										{
											offsetY = -0.5;
										}
									}
									connector.setConstantXOffset(0.0);
									connector.setConstantYOffset(0.0);
									connector.setProportionalXOffset(offsetX);
									connector.setProportionalYOffset(offsetY);
								}
							}
						}
					}
				}
				// Graphs with fixed spacing skip the bounds updater, but every graph still gets
				// updateBounds.
				if (!spacing.GetUseFixedSpacing())
				{
					NodeBoundsUpdater updater = new NodeBoundsUpdater();
					LayoutSettings5 settings = new LayoutSettings5();
					settings.SetGraph(graph);
					settings.SetSpacing(Math.min(spacing.GetMinHeight(), spacing.GetMinWidth()));
					updater.Initialize(settings);
					updater.RunStep();
				}
				graph.updateBounds();
			}
		}

		/// <summary>
		/// Seeded path that re-places only each graph's source nodes. For every graph with a
		/// non-empty SourceNodes list, the graph is copied into a scratch graph (nodes with bounds,
		/// connectors with offsets, edges with connectors), every other node is pinned at its
		/// current center and ContactNodeLayout runs on the copy. Only the source nodes then take
		/// their new centers back; graphs without source nodes just update their bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceSourceNodes()
		{
			// The scratch graph lives in a graph manager of its own, so the copies never join the
			// real hierarchy.
			TSDGraph scratchGraph = (TSDGraph)TSCommonGraphLayoutHelper.newDGraphManager().addGraph();
			scratchGraph.setGeometryChangeNotified(false);
			// One map holds both directions, original to copy and copy to original, for nodes,
			// connectors and edges; keys are distinct objects, so the two directions do not
			// collide.
			Map map = new TSHashMap(this.graphManager.numberOfNodes());
			NodeSet fixedConnectors = new NodeSet();
			SynoFenConstraintManager scratchConstraints = new SynoFenConstraintManager();
			ContactNodeLayout layout = new ContactNodeLayout();
			LayoutConstraintSettings constraintSettings = new LayoutConstraintSettings(scratchGraph, scratchConstraints);
			constraintSettings.FixedNodes(fixedConnectors);
			// The layout is initialized only once, with the scratch objects created above; the
			// loop reuses those same instances by clearing them for each graph.
			layout.Initialize(constraintSettings);
			ListIterator listIterator = this.graphs.listIterator(this.graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)listIterator.previous();
				TSDNode parentNode = null;
				TSConstPoint parentCenter = null;
				// For a nested graph the parent node's center is saved so it can be set back after
				// the source nodes move and the bounds are updated.
				if (graph != this.graphManager.getAnchorGraph())
				{
					parentNode = (TSDNode)graph.getParent();
					parentCenter = parentNode.getLocalCenter();
				}
				SpacingSettings spacing = this.options.GetGraphData(graph);
				List sourceNodes = spacing.SourceNodes();
				if (sourceNodes != null && !sourceNodes.isEmpty())
				{
					scratchGraph.emptyTopology();
					map.clear();
					fixedConnectors.clear();
					scratchConstraints.clear();
					NodeSet sourceSet = new NodeSet(sourceNodes);
					Iterator iterator = graph.nodes().iterator();
					while (iterator.hasNext())
					{
						TSDNode original = (TSDNode)iterator.next();
						TSDNode copy = (TSDNode)scratchGraph.addNode();
						copy.setLocalBounds(original.getLocalBounds());
						map.put(original, copy);
						map.put(copy, original);
						Iterator connectorIterator = original.connectors().iterator();
						while (connectorIterator.hasNext())
						{
							TSConnector originalConnector = (TSConnector)connectorIterator.next();
							TSConnector copyConnector = copy.addConnector();
							copyConnector.setProportionalXOffset(originalConnector.getProportionalXOffset());
							copyConnector.setProportionalYOffset(originalConnector.getProportionalYOffset());
							copyConnector.setConstantXOffset(originalConnector.getConstantXOffset());
							copyConnector.setConstantYOffset(originalConnector.getConstantYOffset());
							// Connectors fixed in the original graph are marked fixed on their
							// copies as well.
							if (spacing.FixedNodes().contains(originalConnector))
							{
								fixedConnectors.add(copyConnector);
							}
							map.put(originalConnector, copyConnector);
							map.put(copyConnector, originalConnector);
						}
						// Every node outside the source set is pinned with a point constraint at
						// its current center; source nodes stay free to move.
						if (!sourceSet.contains(original))
						{
							TSPointFixedRegionConstraint pin = new TSPointFixedRegionConstraint();
							pin.setNode(copy);
							pin.setCenter(copy.getLocalCenterX(), copy.getLocalCenterY());
							scratchConstraints.addConstraint(pin);
						}
					}
					Iterator edgeIterator = graph.edges().iterator();
					while (edgeIterator.hasNext())
					{
						TSDEdge originalEdge = (TSDEdge)edgeIterator.next();
						// Edge endpoints are found through the map, which holds a copy for every
						// node of the graph after the loop above.
						TSDNode sourceCopy = (TSDNode)map.get(originalEdge.getSourceNode());
						TSDNode targetCopy = (TSDNode)map.get(originalEdge.getTargetNode());
						TSDEdge copyEdge = (TSDEdge)scratchGraph.addEdge(sourceCopy, targetCopy);
						if (originalEdge.getSourceConnector() != null)
						{
							copyEdge.setSourceConnector((TSConnector)map.get(originalEdge.getSourceConnector()));
						}
						if (originalEdge.getTargetConnector() != null)
						{
							copyEdge.setTargetConnector((TSConnector)map.get(originalEdge.getTargetConnector()));
						}
						map.put(originalEdge, copyEdge);
						map.put(copyEdge, originalEdge);
					}
					layout.RunStep();
					edgeIterator = graph.nodes().iterator();
					while (edgeIterator.hasNext())
					{
						TSDNode sourceNode = (TSDNode)edgeIterator.next();
						// Only source nodes receive computed positions; pinned nodes are not
						// written back.
						if (sourceSet.contains(sourceNode))
						{
							TSDNode placedCopy = (TSDNode)map.get(sourceNode);
							sourceNode.setLocalCenter(placedCopy.getLocalCenter());
						}
					}
					graph.updateBounds();
					if (parentNode != null)
					{
						parentNode.setLocalCenter(parentCenter);
					}
				}
				else
				{
					graph.updateBounds();
				}
			}
		}

		/// <summary>
		/// Replaces each route-constrained edge with a chain of ordinary edges through the
		/// constraint's nodes, so the layouts treat the route as connections. Constraints and chain
		/// edges are filed under the edge's transform graph, and for non-intergraph edges the
		/// midpoint of the two end centers is recorded. RestoreRouteConstraints later discards the
		/// chains, reinserts the removed edge and shifts its bends by how far that midpoint moved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReplaceRouteConstraintEdges()
		{
			NestedGraphLayout2.ClearMap(this.routeEdgesByGraph);
			this.routeMidpoints.clear();
			// A fresh map each run, while the chain-edge map is only cleared, because it is
			// allocated with the other collections.
			this.routeConstraintsByGraph = new TSHashMap();
			Iterator graphIterator = this.graphs.iterator();
			while (graphIterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)graphIterator.next();
				TSConstraintManager constraintManager = this.options.GetGraphData(graph).ConstraintManager();
				Iterator iterator = constraintManager.getConstraints().iterator();
				while (iterator.hasNext())
				{
					TSConstraint constraint = (TSConstraint)iterator.next();
					if (constraint is TSRouteConstraint)
					{
						TSRouteConstraint routeConstraint = (TSRouteConstraint)constraint;
						TSDEdge routedEdge = (TSDEdge)routeConstraint.getEdge();
						TSDGraph transformGraph = (TSDGraph)routedEdge.getTransformGraph();
						List routeConstraints = this.GetRouteConstraints(transformGraph);
						routeConstraints.add(routeConstraint);
						if (!routedEdge.isIntergraphEdge())
						{
							double midX = (routedEdge.getLocalSourceCenter().getX() + routedEdge.getLocalTargetCenter().getX()) / 2.0;
							double midY = (routedEdge.getLocalSourceCenter().getY() + routedEdge.getLocalTargetCenter().getY()) / 2.0;
							this.routeMidpoints.put(routedEdge, new TSPoint(midX, midY));
						}
						List routeEdges = this.GetRouteEdges(transformGraph);
						TSDNode previous = (TSDNode)routedEdge.getSourceNode();
						// remove, not discard, keeps the edge object so graphManager.insert can
						// put it back later.
						this.graphManager.remove(routedEdge);
						// Example: route nodes [a, b] on edge s->t produce s->a, a->b and b->t; an
						// empty node list produces a single s->t edge.
						Iterator routeNodeIterator = routeConstraint.getNodeList().iterator();
						while (routeNodeIterator.hasNext())
						{
							TSDNode routeNode = (TSDNode)routeNodeIterator.next();
							routeEdges.add(this.graphManager.addEdge(previous, routeNode));
							previous = routeNode;
						}
						routeEdges.add(this.graphManager.addEdge(previous, routedEdge.getTargetNode()));
						// Marked fulfilled so that ApplyConstraints later hands the node routeConstraints to
						// the router as a fixed edge route.
						constraint.setFulfilled(true);
					}
				}
			}
		}

		/// <summary>
		/// Creates group graphs for every graph and rebuilds this.graphs so that each graph is
		/// followed by its own group graphs. Walking backwards, appending a graph's groups and then
		/// the graph, and finally reversing: for [G0, G1], where G0 gets group g0 and G1 gets g1a
		/// and g1b, the build gives [g1a, g1b, G1, g0, G0] and the reverse gives [G0, g0, G1, g1b,
		/// g1a]. groupGraphs collects every created group graph for the routing postprocessor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildGroupGraphs()
		{
			TSArrayList ordered = new TSArrayList(this.graphs.size());
			this.groupGraphs.clear();
			ListIterator listIterator = this.graphs.listIterator(this.graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph graph = (TSDGraph)listIterator.previous();
				List groupGraphs = this.CreateGroupGraphs(graph);
				ordered.addAll(groupGraphs);
				ordered.add(graph);
				this.groupGraphs.addAll(groupGraphs);
			}
			Collections.reverse(ordered);
			this.graphs = ordered;
		}

		/// <summary>
		/// Non-seeded path: clears the cluster bookkeeping, then collapses clusters in each graph
		/// that does not allow resizing. Intergraph end nodes are gathered once and passed to
		/// cluster detection, where they are marked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollapseAllClusters()
		{
			this.connectorMap.clear();
			this.sourceConnectors.clear();
			this.targetConnectors.clear();
			this.groupNodeMap.clear();
			Set endNodes = this.GetIntergraphEndNodes();
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)iterator.next();
				if (!this.options.GetGraphData(graph).GetAllowResize())
				{
					this.CollapseClusters(graph, endNodes);
				}
			}
		}

		/// <summary>
		/// Collects both endpoints of every intergraph edge in the manager; the set absorbs
		/// duplicates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Set GetIntergraphEndNodes()
		{
			NodeSet endNodes = new NodeSet();
			Iterator iterator = this.graphManager.intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				endNodes.add(edge.getSourceNode());
				endNodes.add(edge.getTargetNode());
			}
			return endNodes;
		}

		/// <summary>
		/// Runs NestedGraphLayout4 over all graphs, with one constraint-settings object per graph
		/// built from its spacing, then discards all bends so that routing starts from straight
		/// edges. RunLayout reaches this only after UseSeed() returned false, so there a converged
		/// run gets scale 0 and a non-converged run is inactive.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RunNestedLayout()
		{
			NestedGraphLayout4 nestedLayout = new NestedGraphLayout4();
			DrawingSettings drawingSettings = new DrawingSettings();
			drawingSettings.SetEntries(this.graphs);
			if (this.options.Converged())
			{
				drawingSettings.SetIsActive(true);
				if (!this.options.UseSeed())
				{
					drawingSettings.SetScale(0.0);
				}
			}
			else
			{
				drawingSettings.SetIsActive(this.options.UseSeed());
			}
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph member = (TSDGraph)iterator.next();
				SpacingSettings spacing = this.options.GetGraphData(member);
				LayoutConstraintSettings constraintSettings = new LayoutConstraintSettings();
				constraintSettings.Graph(member);
				constraintSettings.EdgeSpacing(spacing.EdgeSpacing());
				constraintSettings.NodeSpacing(spacing.NodeSpacing());
				constraintSettings.Rotated(spacing.Rotated());
				constraintSettings.Padding(spacing.Padding());
				constraintSettings.MaxDistance(spacing.MaxDistance());
				constraintSettings.MinDistance(spacing.MinDistance());
				constraintSettings.PassCount(spacing.PassCount());
				constraintSettings.FixedNodes(spacing.FixedNodes());
				constraintSettings.ConstraintManager(spacing.ConstraintManager());
				constraintSettings.SetNodeSpacing(spacing.GetMinWidth());
				drawingSettings.SetStyle(member, constraintSettings);
				// Only the main display graph gets the options' offset and scale, set on the
				// object already registered with SetStyle.
				if (member == this.graphManager.getMainDisplayGraph())
				{
					constraintSettings.Offset(this.options.Offset());
					constraintSettings.Scale(this.options.Scale());
				}
			}
			nestedLayout.Initialize(drawingSettings);
			nestedLayout.RunStep();
			iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)iterator.next();
				TSCommonGraphLayoutHelper.discardAllBends(graph);
			}
		}

		/// <summary>
		/// Builds one EdgeRouteCache for the whole hierarchy and runs ConnectorOrderLayout with it.
		/// Per graph it copies the edge weights and costs set by AssignContactEdgeSides, notes
		/// whether labels exist and keeps the largest pass count. Unseeded runs route every edge of
		/// every graph plus the intergraph edges among the laid-out graphs; seeded runs route only
		/// the second list produced by BundleRouteLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RouteAllEdges()
		{
			ConnectorOrderLayout connectorLayout = new ConnectorOrderLayout();
			EdgeRouteCache routeCache = new EdgeRouteCache();
			this.ConfigureRoutingSettings(routeCache);
			int hasLabels = 0;
			int passCount = 0;
			ListIterator listIterator = this.graphs.listIterator(this.graphs.size());
			while (listIterator.hasPrevious())
			{
				TSDGraph member = (TSDGraph)listIterator.previous();
				SpacingSettings spacing = this.options.GetGraphData(member);
				// Owned intergraph edges are listed together with the graph's own edges, so this
				// graph's spacing supplies the weight and cost for both.
				List edges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(member);
				edges.addAll(member.edges());
				Iterator iterator = edges.iterator();
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)iterator.next();
					routeCache.SetEdgeWeight(edge, spacing.GetEdgeWeight(edge));
					routeCache.SetEdgeCost(edge, spacing.GetEdgeCost(edge));
				}
				// hasLabels is a boolean flag: 1 if any graph or owned edge has labels. Label placement
				// runs only when the options are active and a label exists.
				hasLabels |= ((member.numberOfLabels() > 0) ? 1 : 0);
				hasLabels |= ((TSCommonGraphLayoutHelper.getEdgeLabels(edges).size() > 0) ? 1 : 0);
				// Example: pass counts 2, 5 and 3 give 5.
				passCount = Math.max(passCount, spacing.PassCount());
			}
			routeCache.PassCount(passCount);
			// Labeling needs both the IsActive option and at least one label; when labeling and
			// IsEnabled both hold, the cache turns balancing and reversing off and the registry
			// below turns them on.
			bool labeling = this.options.IsActive() && hasLabels != 0;
			routeCache.SetSnapped(!this.options.Rotated());
			routeCache.SetBalanced(!(this.IsEnabled() && labeling));
			routeCache.SetReversed(!(this.IsEnabled() && labeling));
			routeCache.SetHasBundles(this.options.IsVisible());
			routeCache.SetOuterY(5.0);
			routeCache.SetOuterX(0.5);
			if (!this.options.UseSeed())
			{
				Iterator graphIterator = this.graphs.iterator();
				while (graphIterator.hasNext())
				{
					TSDGraph routedGraph = (TSDGraph)graphIterator.next();
					routeCache.AddEdges(routedGraph.edges());
				}
				routeCache.AddEdges(TSCommonGraphLayoutHelper.getIntergraphEdgeList(this.layoutGraphs));
			}
			else
			{
				GraphSpacingMap spacingMap = new GraphSpacingMap();
				spacingMap.SetItems(this.graphs);
				Iterator graphIterator = this.graphs.iterator();
				while (graphIterator.hasNext())
				{
					TSDGraph graph = (TSDGraph)graphIterator.next();
					spacingMap.SetSpacing(graph, this.options.GetGraphData(graph));
				}
				BundleRouteLayout bundleLayout = new BundleRouteLayout();
				bundleLayout.Initialize(spacingMap);
				bundleLayout.RunStep();
				LayoutNodeLists nodeLists = (LayoutNodeLists)bundleLayout.GetOutput();
				routeCache.AddEdges(nodeLists.GetSecondList());
				routeCache.SetHiddenFlag(true);
				routeCache.SetFixedWidth(true);
			}
			// Bit set of the non-empty contact groups: A=1, B=2, C=4, D=8. With A and C non-empty
			// the mode is 1|4 = 5; with all four empty it is 0.
			int contactGroups = 0;
			if (!this.options.NodeGroupA().isEmpty())
			{
				contactGroups |= 1;
			}
			if (!this.options.NodeGroupB().isEmpty())
			{
				contactGroups |= 2;
			}
			if (!this.options.NodeGroupC().isEmpty())
			{
				contactGroups |= 4;
			}
			if (!this.options.NodeGroupD().isEmpty())
			{
				contactGroups |= 8;
			}
			routeCache.SetMode(contactGroups);
			// The registry gets its own ConfigureRoutingSettings pass, so it is built like the
			// cache, plus each graph's options and the list of compact graphs.
			if (labeling)
			{
				GraphRegistry registry = new GraphRegistry();
				registry.Graph(this.GetGraph());
				registry.AddGraphs(this.graphs);
				registry.UseSeed(this.IsEnabled());
				registry.SetDeferred(true);
				this.ConfigureRoutingSettings(registry);
				ListIterator listIterator2 = this.graphs.listIterator(this.graphs.size());
				while (listIterator2.hasPrevious())
				{
					TSDGraph labelGraph = (TSDGraph)listIterator2.previous();
					registry.SetData(labelGraph, this.options.GetGraphData(labelGraph).Options());
					if (this.options.GetGraphData(labelGraph).IsCompact())
					{
						registry.AddDirectGraph(labelGraph);
					}
				}
				registry.SetBalanced(true);
				registry.SetReversed(true);
				routeCache.SetHelper(registry);
			}
			routeCache.Padding(this.options.GetGraphData(this.GetGraph()).GetPadding());
			// The postprocessor receives the group graphs; when any exist the hidden flag is set,
			// as in the seeded branch.
			GroupConstraintPostprocessor postprocessor = new GroupConstraintPostprocessor();
			postprocessor.SetGroupGraphs(this.groupGraphs);
			routeCache.AddItem(postprocessor);
			if (!this.groupGraphs.isEmpty())
			{
				routeCache.SetHiddenFlag(true);
			}
			// Routing happens only in this RunStep, so every setting above has to be in place
			// before it.
			connectorLayout.Initialize(routeCache);
			connectorLayout.RunStep();
		}

		/// <summary>
		/// Unions the fixed sets of all graphs into a new set on every call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Set GetFixedObjects()
		{
			NodeSet fixedObjects = new NodeSet();
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)iterator.next();
				fixedObjects.addAll(this.options.GetGraphData(graph).FixedNodes());
			}
			return fixedObjects;
		}

		/// <summary>
		/// Twice the top graph's minimum height plus 5; a minimum height of 8 gives 21.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetVerticalContactSpacing()
		{
			SpacingSettings spacing = this.options.GetGraphData(this.GetGraph());
			return 2.0 * spacing.GetMinHeight() + 5.0;
		}

		/// <summary>
		/// Twice the top graph's minimum width plus 5; a minimum width of 10 gives 25.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetHorizontalContactSpacing()
		{
			SpacingSettings spacing = this.options.GetGraphData(this.GetGraph());
			return 2.0 * spacing.GetMinWidth() + 5.0;
		}

		/// <summary>
		/// Removes from the top graph's constraint manager each constraint that RunLayout recorded
		/// in contactConstraints.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveContactConstraints()
		{
			TSConstraintManager constraintManager = this.options.GetGraphData(this.GetGraph()).ConstraintManager();
			Iterator iterator = this.contactConstraints.iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				constraintManager.removeConstraint(constraint);
			}
		}

		/// <summary>
		/// Drops route nodes that only enclose a neighbouring endpoint. Walking forward from the
		/// edge source, a node is removed when it is the expanded parent, in its own graph, of the
		/// last node kept; walking backward from the target does the same on that side. The kept
		/// node is not advanced on removal, so a run of nested enclosing nodes is removed whole.
		/// Example: with source s inside expanded node P and route [P, x], P encloses s and is
		/// dropped, leaving [x].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SimplifyRoute(TSRouteConstraint routeConstraint)
		{
			List routeNodes = new NodeList(routeConstraint.getNodeList());
			routeConstraint.clear();
			TSDNode previous = (TSDNode)routeConstraint.getEdge().getSourceNode();
			Iterator iterator = routeNodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode routeNode = (TSDNode)iterator.next();
				// The routeNode != previous test stops a node from being matched against itself.
				if (routeNode != previous && TSNestingManager.getExpandedParentOf((TSDGraph)routeNode.getOwnerGraph(), previous) == routeNode)
				{
					iterator.remove();
				}
				else
				{
					previous = routeNode;
				}
			}
			TSDNode next = (TSDNode)routeConstraint.getEdge().getTargetNode();
			ListIterator listIterator = routeNodes.listIterator(routeNodes.size());
			while (listIterator.hasPrevious())
			{
				TSDNode routeNode2 = (TSDNode)listIterator.previous();
				if (routeNode2 != next && TSNestingManager.getExpandedParentOf((TSDGraph)routeNode2.getOwnerGraph(), next) == routeNode2)
				{
					listIterator.remove();
				}
				else
				{
					next = routeNode2;
				}
			}
			Iterator addIterator = routeNodes.iterator();
			while (addIterator.hasNext())
			{
				routeConstraint.addNode((TSDNode)addIterator.next());
			}
		}

		/// <summary>
		/// Fills one GraphValueSettings from each graph's spacing (spacing = min width, padding =
		/// min height, margin = vertical gap, scale = horizontal gap) plus the contact groups and
		/// margins, then runs EdgeSpacingLayout and EdgeBoundaryLayout in that order on the same
		/// settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyEdgeSpacing()
		{
			GraphValueSettings settings = new GraphValueSettings();
			settings.Graph(this.GetGraph());
			settings.SetItems(this.graphs);
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)iterator.next();
				SpacingSettings spacing = this.options.GetGraphData(graph);
				settings.SetGraphSpacing(graph, spacing.GetMinWidth());
				settings.SetGraphPadding(graph, spacing.GetMinHeight());
				settings.SetGraphMargin(graph, spacing.GetVerticalGap());
				settings.SetGraphScale(graph, spacing.GetHorizontalGap());
			}
			settings.NodeGroupA(this.options.NodeGroupA());
			settings.NodeGroupB(this.options.NodeGroupB());
			settings.NodeGroupC(this.options.NodeGroupC());
			settings.NodeGroupD(this.options.NodeGroupD());
			settings.BottomMargin(this.options.BottomMargin());
			settings.TopMargin(this.options.TopMargin());
			EdgeSpacingLayout spacingLayout = new EdgeSpacingLayout();
			spacingLayout.Initialize(settings);
			spacingLayout.RunStep();
			EdgeBoundaryLayout boundaryLayout = new EdgeBoundaryLayout();
			boundaryLayout.Initialize(settings);
			boundaryLayout.RunStep();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsContactNode(TSDNode node)
		{
			return this.contactNodes.contains(node);
		}

		/// <summary>
		/// Grows each open group by outside neighbours that are mostly tied to it. For each group
		/// it counts, per neighbour not yet in usedNodes, the edges joining it to group members;
		/// the neighbour joins when that count exceeds 0.6 of its degree and it is not a contact
		/// node. Joiners are added to usedNodes, so a later group cannot take them, and each group
		/// is extended once, from its original members only.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExtendOpenGroups(List groups, Set usedNodes)
		{
			// The count map and candidate list are reused and cleared for each group; the
			// candidate list keeps first-seen order without duplicates.
			TSHashMap groupEdgeCounts = new TSHashMap();
			TSNoDuplicateList candidates = new TSNoDuplicateList();
			Iterator iterator = groups.iterator();
			while (iterator.hasNext())
			{
				List group = (List)iterator.next();
				groupEdgeCounts.clear();
				candidates.clear();
				Iterator nodeIterator = group.iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					Iterator edgeIterator = node.outAndInEdgeIterator();
					while (edgeIterator.hasNext())
					{
						TSDEdge edge = (TSDEdge)edgeIterator.next();
						TSDNode neighbour = (TSDNode)edge.getOtherNode(node);
						// Group members are already in usedNodes, so edges inside the group and
						// self-loops are not counted.
						if (!usedNodes.contains(neighbour))
						{
							java.lang.Integer count = (java.lang.Integer)groupEdgeCounts.get(neighbour);
							if (count == null)
							{
								count = new java.lang.Integer(0);
							}
							groupEdgeCounts.put(neighbour, new java.lang.Integer(count.intValue() + 1));
							candidates.add(neighbour);
						}
					}
				}
				nodeIterator = candidates.iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					int edgesToGroup = ((java.lang.Integer)groupEdgeCounts.get(node)).intValue();
					// Example: a neighbour of degree 5 with 4 edges into the group joins (4 > 3);
					// with 3 it does not (3 > 3 is false).
					if (edgesToGroup > 0.6 * node.degree() && !this.IsContactNode(node))
					{
						group.add(node);
						usedNodes.add(node);
					}
				}
			}
		}

		/// <summary>
		/// When the connector lies strictly inside its owner graph horizontally, x is clamped so
		/// the whole connector stays inside; otherwise x is ignored and the connector's current
		/// center x is returned. Example: graph from 0 to 100 and a connector 10 wide: x 120
		/// becomes 95, x 2 becomes 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ClampConnectorX(TSConnector connector, double x)
		{
			TSDGraph graph = (TSDGraph)connector.getOwnerGraph();
			if (connector.getLeft() > graph.getLeft() && connector.getRight() < graph.getRight())
			{
				x = Math.max(graph.getLeft() + connector.getWidth() / 2.0, Math.min(graph.getRight() - connector.getWidth() / 2.0, x));
			}
			else
			{
				x = connector.getCenterX();
			}
			return x;
		}

		/// <summary>
		/// Vertical counterpart of ClampConnectorX with bottom below top: inside the graph, y is
		/// clamped to [bottom + h/2, top - h/2]; otherwise the connector's current center y is
		/// returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ClampConnectorY(TSConnector connector, double y)
		{
			TSDGraph graph = (TSDGraph)connector.getOwnerGraph();
			if (connector.getBottom() > graph.getBottom() && connector.getTop() < graph.getTop())
			{
				y = Math.max(graph.getBottom() + connector.getHeight() / 2.0, Math.min(graph.getTop() - connector.getHeight() / 2.0, y));
			}
			else
			{
				y = connector.getCenterY();
			}
			return y;
		}

		/// <summary>
		/// Cuts each end that has no connector at its node's border. It counts the leading bends
		/// inside the node, intersects the node bounds with the segment from the last inside point
		/// (or the end point) to the first outside point (or the opposite end point), and on a
		/// crossing discards the inside bends and moves the end point to the crossing, given
		/// relative to the node center. The target end works on the reversed bend list so counting
		/// still starts at that end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClipEdgeEnds(TSDEdge edge)
		{
			if (edge.getSourceConnector() == null)
			{
				List sourceBends = edge.pathNodes();
				TSConstRect bounds = ((TSDNode)edge.getSourceNode()).getBounds();
				int insideCount = this.CountPathNodesInside(sourceBends, bounds);
				TSConstPoint firstOutside;
				if (insideCount < sourceBends.size())
				{
					firstOutside = ((TSPNode)sourceBends.get(insideCount)).getCenter();
				}
				else
				{
					firstOutside = edge.getTargetPoint();
				}
				TSConstPoint lastInside;
				if (insideCount > 0)
				{
					lastInside = ((TSPNode)sourceBends.get(insideCount - 1)).getCenter();
				}
				else
				{
					lastInside = edge.getSourcePoint();
				}
				TSConstPoint crossing = bounds.intersection(lastInside.getX(), lastInside.getY(), firstOutside.getX(), firstOutside.getY());
				// Without a crossing this end is left unchanged, bends included.
				if (crossing != null)
				{
					for (int i = 0; i < insideCount; i++)
					{
						edge.discard((TSPNode)sourceBends.get(i));
					}
					Set fixedObjects = this.options.GetGraphData((TSDGraph)edge.getSourceNode().getOwnerGraph()).FixedNodes();
					TSCommonGraphLayoutHelper.setEndPointLocation(crossing.getX() - bounds.getCenterX(), crossing.getY() - bounds.getCenterY(), true, edge, fixedObjects, false);
				}
			}
			if (edge.getTargetConnector() == null)
			{
				List targetBends = edge.pathNodes();
				Collections.reverse(targetBends);
				TSConstRect bounds2 = ((TSDNode)edge.getTargetNode()).getBounds();
				int insideCount = this.CountPathNodesInside(targetBends, bounds2);
				TSConstPoint firstOutside;
				if (insideCount < targetBends.size())
				{
					firstOutside = ((TSPNode)targetBends.get(insideCount)).getCenter();
				}
				else
				{
					firstOutside = edge.getSourcePoint();
				}
				TSConstPoint lastInside;
				if (insideCount > 0)
				{
					lastInside = ((TSPNode)targetBends.get(insideCount - 1)).getCenter();
				}
				else
				{
					lastInside = edge.getTargetPoint();
				}
				TSConstPoint crossing = bounds2.intersection(lastInside.getX(), lastInside.getY(), firstOutside.getX(), firstOutside.getY());
				if (crossing != null)
				{
					for (int j = 0; j < insideCount; j++)
					{
						edge.discard((TSPNode)targetBends.get(j));
					}
					Set fixedObjects2 = this.options.GetGraphData((TSDGraph)edge.getTargetNode().getOwnerGraph()).FixedNodes();
					TSCommonGraphLayoutHelper.setEndPointLocation(crossing.getX() - bounds2.getCenterX(), crossing.getY() - bounds2.getCenterY(), false, edge, fixedObjects2, false);
				}
			}
		}

		/// <summary>
		/// Counts only the leading run of path nodes inside the rectangle and stops at the first
		/// one outside: inside, inside, outside, inside gives 2, and an empty list gives 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountPathNodesInside(List list, TSConstRect rect)
		{
			int count = 0;
			int stopped = 0;
			if (!list.isEmpty())
			{
				Iterator iterator = list.iterator();
				while (iterator.hasNext() && stopped == 0)
				{
					TSConstPoint center = ((TSPNode)iterator.next()).getCenter();
					if (!rect.contains(center.getX(), center.getY()))
					{
						stopped = 1;
					}
					else
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Undoes ReplaceRouteConstraintEdges for one graph: discards its chain edges and reinserts
		/// each removed route-constrained edge. For non-intergraph edges every bend is shifted by
		/// how far the edge midpoint moved since it was recorded, and bends that would land outside
		/// the owner graph's local bounds are discarded. Example: midpoint moved from (50, 50) to
		/// (70, 40), so a bend at (60, 55) goes to (80, 45).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestoreRouteConstraints(TSDGraph graph)
		{
			List routeEdges = this.GetRouteEdges(graph);
			Iterator iterator = routeEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge routeEdge = (TSDEdge)iterator.next();
				this.graphManager.discard(routeEdge);
			}
			List routeConstraints = this.GetRouteConstraints(graph);
			Iterator iterator2 = routeConstraints.iterator();
			while (iterator2.hasNext())
			{
				TSRouteConstraint routeConstraint = (TSRouteConstraint)iterator2.next();
				TSDEdge edge = (TSDEdge)routeConstraint.getEdge();
				TSConstRect localBounds = ((TSDGraph)edge.getOwnerGraph()).getLocalBounds();
				this.graphManager.insert(edge);
				if (!edge.isIntergraphEdge())
				{
					double midX = (edge.getLocalSourceCenter().getX() + edge.getLocalTargetCenter().getX()) / 2.0;
					double midY = (edge.getLocalSourceCenter().getY() + edge.getLocalTargetCenter().getY()) / 2.0;
					TSPoint recordedMid = (TSPoint)this.routeMidpoints.get(edge);
					List outsideBends = new TSArrayList(edge.numberOfPathNodes());
					Iterator iterator3 = edge.bendIterator();
					while (iterator3.hasNext())
					{
						TSPNode pathNode = (TSPNode)iterator3.next();
						double x = pathNode.getLocalCenterX() + midX - recordedMid.getX();
						double y = pathNode.getLocalCenterY() + midY - recordedMid.getY();
						if (localBounds.contains(x, y))
						{
							pathNode.setLocalCenter(x, y);
						}
						else
						{
							outsideBends.add(pathNode);
						}
					}
					// Bends found outside are collected and discarded after the walk, so the bend
					// iterator is not changed while in use.
					iterator3 = outsideBends.iterator();
					while (iterator3.hasNext())
					{
						TSPNode bend = (TSPNode)iterator3.next();
						edge.discard(bend);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkCollapsedGraphNodes(TSDGraph graph, LayoutSettings4 settings)
		{
			this.MarkCollapsedNodes(graph.nodes(), settings);
		}

		/// <summary>
		/// Derives a group graph's spacing from its parent's by cloning it and resetting: its own
		/// empty SynoFenConstraintManager, zero padding, offset and scale, empty contact groups,
		/// not rotated and not balanced. The fresh manager keeps the group graph from sharing the
		/// parent's constraints.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SpacingSettings CreateGroupSettings(TSDGraph graph, SpacingSettings parentSettings)
		{
			SpacingSettings spacing = (SpacingSettings)parentSettings.clone();
			spacing.Graph(graph);
			spacing.ConstraintManager(new SynoFenConstraintManager());
			spacing.Padding(0.0);
			spacing.Offset(0.0);
			spacing.Scale(0.0);
			spacing.NodeGroupC(Collections.EMPTY_LIST);
			spacing.NodeGroupD(Collections.EMPTY_LIST);
			spacing.NodeGroupA(Collections.EMPTY_LIST);
			spacing.NodeGroupB(Collections.EMPTY_LIST);
			spacing.Rotated(false);
			spacing.Balanced(false);
			return spacing;
		}

		/// <summary>
		/// Moves a set of nodes into a new nested graph under a new expanded node in graph. Edges
		/// touching the members are collected without duplicates and taken out before the nodes
		/// move, then put back through the graph manager, since afterwards an edge may run between
		/// the group graph and the rest of the hierarchy.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSDGraph CreateGroupGraph(TSDGraph graph, List groupNodes)
		{
			TSNoDuplicateList memberEdges = new TSNoDuplicateList();
			Iterator iterator = groupNodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode member = (TSDNode)iterator.next();
				Iterator edgeIterator = member.outAndInEdgeIterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge item = (TSDEdge)edgeIterator.next();
					memberEdges.add(item);
				}
			}
			iterator = memberEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				graph.remove(edge);
			}
			TSDGraph groupGraph = (TSDGraph)this.graphManager.addGraph();
			TSDNode groupNode = (TSDNode)graph.addNode();
			// Margin and nested view spacing of the new group graph are both set to 0.01.
			groupGraph.getTailor().setMargin(0.01);
			groupGraph.getTailor().setNestedViewSpacing(0.01);
			groupNode.setChildGraph(groupGraph);
			TSNestingManager.expand(groupNode);
			groupGraph.setGeometryChangeNotified(false);
			Iterator iterator3 = groupNodes.iterator();
			while (iterator3.hasNext())
			{
				TSDNode node = (TSDNode)iterator3.next();
				graph.remove(node);
				groupGraph.insert(node);
			}
			iterator3 = memberEdges.iterator();
			while (iterator3.hasNext())
			{
				TSDEdge memberEdge = (TSDEdge)iterator3.next();
				this.graphManager.insert(memberEdge);
			}
			groupGraph.updateBounds();
			return groupGraph;
		}

		/// <summary>
		/// Collapses each cluster found in graph into a cluster node, lays the cluster's nodes out
		/// with SideNodeLayout using the graph's fixed set and its min width and height, then
		/// resizes the cluster node to the laid-out cluster graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollapseClusters(TSDGraph graph, Set endNodes)
		{
			List clusters = this.FindClusters(graph, endNodes);
			SpacingSettings spacing = this.options.GetGraphData(graph);
			Iterator iterator = clusters.iterator();
			while (iterator.hasNext())
			{
				List cluster = (List)iterator.next();
				TSDGraph clusterGraph = this.CollapseCluster(graph, cluster);
				SideNodeLayout sideLayout = new SideNodeLayout();
				LayoutSpacing layoutSpacing = new LayoutSpacing(clusterGraph);
				layoutSpacing.FixedNodes(spacing.FixedNodes());
				layoutSpacing.SetSpacing(spacing.GetMinWidth());
				layoutSpacing.SetMargin(spacing.GetMinHeight());
				sideLayout.Initialize(layoutSpacing);
				sideLayout.RunStep();
				this.ResizeClusterNode(clusterGraph);
			}
		}

		/// <summary>
		/// Runs NodeGapFinder on the graph for one axis (horizontal when true) and returns its list
		/// of pairs in the form AddGapEdges reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List FindNodeGaps(TSDGraph graph, bool horizontal)
		{
			NodeGapFinder finder = new NodeGapFinder();
			LayoutContext3 context = new LayoutContext3();
			context.Graph(graph);
			context.SetEnabled(horizontal);
			finder.Initialize(context);
			finder.RunStep();
			ExtendedListHolder holder = (ExtendedListHolder)finder.GetOutput();
			return holder.GetItems();
		}

		/// <summary>
		/// Reverses CollapseCluster once the owner graph has been laid out. It centers the cluster
		/// graph on the cluster node, moves its edges and then its nodes into the owner graph, and
		/// reattaches the cluster node's in-, out- and intergraph edges to the member of highest
		/// degree. Those edges get back the connectors saved in targetConnectors and
		/// sourceConnectors (null where none was saved), and the cluster node and graph are
		/// discarded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExpandClusterNode(TSDNode clusterNode, TSDGraph clusterGraph)
		{
			TSDGraph ownerGraph = (TSDGraph)clusterNode.getOwnerGraph();
			// The hub is picked before any member moves, from degrees inside the cluster graph.
			TSDNode hub = this.FindHighestDegreeNode(clusterGraph.nodes());
			clusterGraph.setLocalCenter(clusterNode.getLocalCenter());
			TSArrayList clusterEdges = new TSArrayList(clusterGraph.edges());
			Iterator iterator = clusterEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				clusterGraph.remove(edge);
				ownerGraph.insert(edge);
			}
			TSArrayList clusterNodes = new TSArrayList(clusterGraph.nodes());
			Iterator nodeIterator = clusterNodes.iterator();
			while (nodeIterator.hasNext())
			{
				TSDNode node = (TSDNode)nodeIterator.next();
				clusterGraph.remove(node);
				ownerGraph.insert(node);
			}
			// Edge lists are copied so that redirecting endpoints does not change the collections
			// being walked.
			TSArrayList incomingEdges = new TSArrayList(clusterNode.inEdges());
			TSArrayList outgoingEdges = new TSArrayList(clusterNode.outEdges());
			Iterator edgeIterator = clusterNode.disconnectedEdges().iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge redirected = (TSDEdge)edgeIterator.next();
				if (redirected.isIntergraphEdge() && redirected.isUnderAnchorGraph())
				{
					if (redirected.getSourceNode() == clusterNode)
					{
						outgoingEdges.add(redirected);
					}
					else
					{
						incomingEdges.add(redirected);
					}
				}
			}
			edgeIterator = incomingEdges.iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge redirected = (TSDEdge)edgeIterator.next();
				redirected.setTargetNode(hub);
				redirected.setTargetConnector((TSConnector)this.targetConnectors.get(redirected));
			}
			edgeIterator = outgoingEdges.iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge outgoingEdge = (TSDEdge)edgeIterator.next();
				outgoingEdge.setSourceNode(hub);
				outgoingEdge.setSourceConnector((TSConnector)this.sourceConnectors.get(outgoingEdge));
			}
			ownerGraph.discard(clusterNode);
			this.graphManager.discard(clusterGraph);
		}

		/// <summary>
		/// Decides whether the segment from end point bendA to its first bend should be horizontal.
		/// An end point within 0.1 of the node's left or right side gives true, and within 0.1 of
		/// its top or bottom gives false. Otherwise segments bendA-bendB and bendB-other are
		/// compared: when dx1*dx2 &gt; dy1*dy2 the first segment's longer axis decides, else the
		/// second's. Example: dx1 10, dy1 2, dx2 1, dy2 8: 10 &gt; 16 fails, so the result is 1
		/// &lt; 8, true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsHorizontalBend(TSDNode node, TSConstPoint bendA, TSConstPoint bendB, TSConstPoint other)
		{
			bool result;
			if (Math.abs(bendA.getX() - node.getRight()) < 0.1 || Math.abs(bendA.getX() - node.getLeft()) < 0.1)
			{
				result = true;
			}
			else if (Math.abs(bendA.getY() - node.getTop()) < 0.1 || Math.abs(bendA.getY() - node.getBottom()) < 0.1)
			{
				result = false;
			}
			else
			{
				double firstDx = Math.abs(bendA.getX() - bendB.getX());
				double firstDy = Math.abs(bendA.getY() - bendB.getY());
				double secondDx = Math.abs(bendB.getX() - other.getX());
				double secondDy = Math.abs(bendB.getY() - other.getY());
				if (firstDx * secondDx > firstDy * secondDy)
				{
					result = (firstDx > firstDy);
				}
				else
				{
					result = (secondDx < secondDy);
				}
			}
			return result;
		}

		/// <summary>
		/// Sorts the hub's edges for CollapseCluster: edges with both ends in the cluster are
		/// internal, and the rest are out-edges when the hub is their source and in-edges
		/// otherwise. Disconnected intergraph edges under the anchor graph are added as in- or
		/// out-edges too. Self-loops are checked with contains because they may come up twice from
		/// the out-and-in iterator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClassifyEdges(TSDNode node, List members, List internalEdges, List inEdges, List outEdges)
		{
			NodeSet memberSet = new NodeSet(members);
			Iterator iterator = node.outAndInEdgeIterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (memberSet.contains(edge.getSourceNode()) && memberSet.contains(edge.getTargetNode()))
				{
					if (edge.getSourceNode() == edge.getTargetNode())
					{
						if (!internalEdges.contains(edge))
						{
							internalEdges.add(edge);
						}
					}
					else
					{
						internalEdges.add(edge);
					}
				}
				else if (edge.getSourceNode() == node)
				{
					outEdges.add(edge);
				}
				else
				{
					inEdges.add(edge);
				}
			}
			iterator = node.disconnectedEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge intergraphEdge = (TSDEdge)iterator.next();
				if (intergraphEdge.isIntergraphEdge() && intergraphEdge.isUnderAnchorGraph())
				{
					if (intergraphEdge.getSourceNode() == node)
					{
						outEdges.add(intergraphEdge);
					}
					else
					{
						inEdges.add(intergraphEdge);
					}
				}
			}
		}

		/// <summary>
		/// Feeds one graph's constraints into the shared constraint graphs (horizontal directly,
		/// vertical inverted) and into the routing settings. Fulfilled point-fixed constraints fix
		/// all sides of their node, and fulfilled route constraints give their edge a fixed route.
		/// Bundle constraints are passed on whether fulfilled or not, but only when the settings
		/// object is an EdgeRouteCache.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyConstraints(TSConstraintManager constraintManager, ConstraintGraph horizontalGraph, ConstraintGraph verticalGraph, LayoutSettings4 settings)
		{
			horizontalGraph.ApplyConstraints(constraintManager);
			verticalGraph.ApplyConstraintsInverse(constraintManager);
			this.ApplyAlignmentConstraints(constraintManager, horizontalGraph, verticalGraph, settings);
			Iterator iterator = constraintManager.getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				if (constraint.isFulfilled())
				{
					if (constraint is TSPointFixedRegionConstraint)
					{
						settings.SetNodeAllSides((TSDNode)((TSPointFixedRegionConstraint)constraint).getNode(), true);
					}
					else if (constraint is TSRouteConstraint)
					{
						TSRouteConstraint routeConstraint = (TSRouteConstraint)constraint;
						settings.SetEdgeRoute((TSDEdge)routeConstraint.getEdge(), routeConstraint.getNodeList());
					}
				}
				if (constraint is TSBundleConstraint)
				{
					TSBundleConstraint bundleConstraint = (TSBundleConstraint)constraint;
					if (settings is EdgeRouteCache)
					{
						settings.AddBundleConstraint(bundleConstraint);
					}
				}
			}
		}

		/// <summary>
		/// Turns each fulfilled alignment constraint with alignment 0 and at least two nodes into
		/// paired edges tying every node to the first one. Orientation 1 links bottom nodes in the
		/// vertical graph and locks both nodes; any other orientation links left nodes in the
		/// horizontal graph and selects them. Edges of weight offset and -offset fix the distance
		/// between the two sides at half the size difference: heights 40 and 20 give offset 10,
		/// which lines up the node centers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyAlignmentConstraints(TSConstraintManager constraintManager, ConstraintGraph horizontalGraph, ConstraintGraph verticalGraph, LayoutSettings4 settings)
		{
			Iterator iterator = constraintManager.getConstraints().iterator();
			while (iterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)iterator.next();
				if (constraint is TSAlignmentConstraint)
				{
					TSAlignmentConstraint alignment = (TSAlignmentConstraint)constraint;
					if (alignment.isFulfilled() && alignment.getNodeList().size() > 1 && alignment.getAlignment() == 0)
					{
						Iterator nodeIterator = alignment.getNodeList().iterator();
						TSDNode first = (TSDNode)nodeIterator.next();
						ConstraintNode firstNode;
						if (alignment.getOrientation() == 1)
						{
							firstNode = verticalGraph.GetBottomNode(first);
						}
						else
						{
							firstNode = horizontalGraph.GetLeftNode(first);
						}
						while (nodeIterator.hasNext())
						{
							TSDNode other = (TSDNode)nodeIterator.next();
							ConstraintNode otherNode;
							double offset;
							if (alignment.getOrientation() == 1)
							{
								otherNode = verticalGraph.GetBottomNode(other);
								offset = (first.getLocalHeight() - other.getLocalHeight()) / 2.0;
								verticalGraph.AddWeightedEdge(firstNode, otherNode, offset);
								verticalGraph.AddWeightedEdge(otherNode, firstNode, -offset);
								settings.SetNodeLocked(other, true);
								settings.SetNodeLocked(first, true);
							}
							else
							{
								otherNode = horizontalGraph.GetLeftNode(other);
								offset = (first.getLocalWidth() - other.getLocalWidth()) / 2.0;
								horizontalGraph.AddWeightedEdge(firstNode, otherNode, offset);
								horizontalGraph.AddWeightedEdge(otherNode, firstNode, -offset);
								settings.SetNodeSelected(other, true);
								settings.SetNodeSelected(first, true);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Discards each edge together with both end connectors, reading endpoints and connectors
		/// before the edge goes; used for the proxy edges of CreateIntergraphProxyEdges, which
		/// always get both connectors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DiscardTemporaryEdges(List edges)
		{
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				TSDGraph ownerGraph = (TSDGraph)edge.getOwnerGraph();
				TSDNode sourceNode = (TSDNode)edge.getSourceNode();
				TSDNode targetNode = (TSDNode)edge.getTargetNode();
				TSConnector sourceConnector = edge.getSourceConnector();
				TSConnector targetConnector = edge.getTargetConnector();
				ownerGraph.discard(edge);
				sourceNode.discard(sourceConnector);
				targetNode.discard(targetConnector);
			}
		}

		/// <summary>
		/// Returns the chain-edge list for a graph, creating and storing an empty one on first use
		/// so callers can append to it directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetRouteEdges(TSDGraph key)
		{
			object routeEdges = this.routeEdgesByGraph.get(key);
			if (routeEdges == null)
			{
				routeEdges = new TSArrayList(key.numberOfEdges());
				this.routeEdgesByGraph.put(key, routeEdges);
			}
			return (List)routeEdges;
		}

		/// <summary>
		/// Same lazy creation for route constraints, on the map that ReplaceRouteConstraintEdges
		/// assigns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetRouteConstraints(TSDGraph key)
		{
			object routeConstraints = this.routeConstraintsByGraph.get(key);
			if (routeConstraints == null)
			{
				routeConstraints = new NodeList();
				this.routeConstraintsByGraph.put(key, routeConstraints);
			}
			return (List)routeConstraints;
		}

		/// <summary>
		/// Makes one group graph per group returned by CollectGroups, registers spacing derived
		/// from the graph's own through CreateGroupSettings, and updates the graph's bounds once
		/// all members have moved. Open groups come before closed ones.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateGroupGraphs(TSDGraph graph)
		{
			TSArrayList groupGraphs = new TSArrayList(0);
			List groups = this.CollectGroups(graph);
			Iterator iterator = groups.iterator();
			while (iterator.hasNext())
			{
				List groupNodes = (List)iterator.next();
				TSDGraph groupGraph = this.CreateGroupGraph(graph, groupNodes);
				this.options.SetGraphData(groupGraph, this.CreateGroupSettings(groupGraph, this.options.GetGraphData(graph)));
				groupGraphs.add(groupGraph);
			}
			graph.updateBounds();
			return groupGraphs;
		}

		/// <summary>
		/// Replaces a cluster with one new node in graph whose child cluster graph holds the
		/// members. The member of highest degree is the hub: only its edges are classified, and its
		/// external edges move onto the cluster node. Each hub connector outside the fixed set gets
		/// a twin on the cluster node, paired both ways in connectorMap. Every moved edge's old
		/// connector is saved for ExpandClusterNode; edges on a fixed or missing connector get none
		/// on the cluster node. Internal edges move before the nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSDGraph CollapseCluster(TSDGraph graph, List cluster)
		{
			TSDNode hub = this.FindHighestDegreeNode(cluster);
			TSDGraph clusterGraph = (TSDGraph)this.graphManager.addGraph();
			clusterGraph.setGeometryChangeNotified(false);
			List internalEdges = new NodeList();
			List inEdges = new NodeList();
			List outEdges = new NodeList();
			this.ClassifyEdges(hub, cluster, internalEdges, inEdges, outEdges);
			TSDNode clusterNode = (TSDNode)graph.addNode();
			clusterNode.setLocalCenter(hub.getLocalCenter());
			// Pairs cluster node and cluster graph both ways: LayOutGraphs looks up by node and
			// ResizeClusterNode looks up by graph.
			this.groupNodeMap.put(clusterGraph, clusterNode);
			this.groupNodeMap.put(clusterNode, clusterGraph);
			Set fixedObjects = this.options.GetGraphData(graph).FixedNodes();
			Iterator iterator = hub.connectors().iterator();
			while (iterator.hasNext())
			{
				TSConnector originalConnector = (TSConnector)iterator.next();
				if (!fixedObjects.contains(originalConnector))
				{
					TSConnector clusterConnector = clusterNode.addConnector();
					this.connectorMap.put(clusterConnector, originalConnector);
					this.connectorMap.put(originalConnector, clusterConnector);
				}
			}
			iterator = inEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge inEdge = (TSDEdge)iterator.next();
				TSConnector targetConnector = inEdge.getTargetConnector();
				inEdge.setTargetNode(clusterNode);
				if (targetConnector != null)
				{
					this.targetConnectors.put(inEdge, targetConnector);
				}
				if (targetConnector != null && !fixedObjects.contains(targetConnector))
				{
					inEdge.setTargetConnector((TSConnector)this.connectorMap.get(targetConnector));
				}
				else
				{
					inEdge.setTargetConnector(null);
				}
			}
			iterator = outEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge outEdge = (TSDEdge)iterator.next();
				TSConnector sourceConnector = outEdge.getSourceConnector();
				outEdge.setSourceNode(clusterNode);
				if (sourceConnector != null)
				{
					this.sourceConnectors.put(outEdge, sourceConnector);
				}
				if (sourceConnector != null && !fixedObjects.contains(sourceConnector))
				{
					outEdge.setSourceConnector((TSConnector)this.connectorMap.get(sourceConnector));
				}
				else
				{
					outEdge.setSourceConnector(null);
				}
			}
			iterator = internalEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				graph.remove(edge);
				clusterGraph.insert(edge);
			}
			iterator = cluster.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				graph.remove(node);
				clusterGraph.insert(node);
			}
			return clusterGraph;
		}

		/// <summary>
		/// Runs ClusterBuilder2 at level 4 over graph with some nodes flagged: expanded nodes,
		/// nodes of any non-route constraint and, for the first graph in the list, all contact
		/// nodes are selected, and intergraph end nodes are marked. Clusters of exactly one node
		/// are removed from the result before it is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List FindClusters(TSDGraph graph, Set endNodes)
		{
			ClusterBuilder2 builder = new ClusterBuilder2();
			NodeStateBase state = new NodeStateBase();
			DefaultLayoutBase result = new DefaultLayoutBase();
			state.SetGraph(graph);
			state.SetLevel(4);
			Iterator iterator = graph.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (node.isExpanded())
				{
					state.SetSelected(node, true);
				}
				if (endNodes.contains(node))
				{
					state.SetMarked(node, true);
				}
			}
			TSConstraintManager constraintManager = this.options.GetGraphData(graph).ConstraintManager();
			Iterator constraintIterator = constraintManager.getConstraints().iterator();
			while (constraintIterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)constraintIterator.next();
				if (!(constraint is TSRouteConstraint))
				{
					List nodeList = SynoFenConstraints.buildAllNodeLists(constraint);
					Iterator nodeIterator = nodeList.iterator();
					while (nodeIterator.hasNext())
					{
						TSDNode node = (TSDNode)nodeIterator.next();
						state.SetSelected(node, true);
					}
				}
			}
			// graphs.get(0) is the first graph of the rebuilt list; contact nodes are only flagged
			// in that graph.
			if (graph == this.graphs.get(0))
			{
				TSArrayList sideNodes = new TSArrayList(this.options.NodeGroupA());
				sideNodes.addAll(this.options.NodeGroupB());
				sideNodes.addAll(this.options.NodeGroupC());
				sideNodes.addAll(this.options.NodeGroupD());
				Iterator sideIterator = sideNodes.iterator();
				while (sideIterator.hasNext())
				{
					TSDNode node = (TSDNode)sideIterator.next();
					state.SetSelected(node, true);
				}
			}
			builder.Initialize(state);
			builder.SetOutput(result);
			builder.RunStep();
			List clusters = result.GetItems();
			Iterator clusterIterator = clusters.iterator();
			while (clusterIterator.hasNext())
			{
				List cluster = (List)clusterIterator.next();
				if (cluster.size() == 1)
				{
					clusterIterator.remove();
				}
			}
			return clusters;
		}

		/// <summary>
		/// Rebuilds graph's constraint manager while pulling out group constraints. Constraints are
		/// taken in order: a group is rejected if any of its nodes is already claimed, and any
		/// constraint is rejected if one of its nodes is in an accepted group. Accepted non-group
		/// constraints go back into the manager, accepted groups are marked fulfilled and returned
		/// as node lists, and rejected ones are marked unfulfilled and dropped. Example: group {a,
		/// b} accepted, alignment {b, c} rejected, alignment {c, d} accepted, later group {d, e}
		/// rejected because d is claimed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CollectGroups(TSDGraph graph)
		{
			TSConstraintManager constraintManager = this.options.GetGraphData(graph).ConstraintManager();
			TSArrayList constraints = new TSArrayList(constraintManager.getConstraints());
			NodeList openGroups = new NodeList();
			NodeList closedGroups = new NodeList();
			// claimedNodes holds every node claimed by any accepted constraint. groupedNodes holds
			// only nodes claimed by groups.
			NodeSet claimedNodes = new NodeSet();
			NodeSet groupedNodes = new NodeSet();
			constraintManager.clear();
			Iterator iterator = constraints.iterator();
			while (iterator.hasNext())
			{
				SynoFenConstraint constraint = (SynoFenConstraint)iterator.next();
				int isGroup = (!(constraint is TSOpenGroupConstraint) && !(constraint is TSClosedGroupConstraint)) ? 0 : 1;
				List nodeList;
				// A route constraint claims only the ancestors in this graph of its edge's two
				// endpoints, not its route nodes.
				if (constraint is TSRouteConstraint)
				{
					nodeList = new TSArrayList(2);
					TSRouteConstraint routeConstraint = (TSRouteConstraint)constraint;
					TSDNode sourceNode = (TSDNode)routeConstraint.getEdge().getSourceNode();
					TSDNode targetNode = (TSDNode)routeConstraint.getEdge().getTargetNode();
					nodeList.add(sourceNode.getAncestorInGraph(graph));
					nodeList.add(targetNode.getAncestorInGraph(graph));
				}
				else
				{
					nodeList = SynoFenConstraints.buildAllNodeLists(constraint);
				}
				int rejected = 0;
				Iterator nodeIterator = nodeList.iterator();
				while (nodeIterator.hasNext() && rejected == 0)
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					if (isGroup != 0 && claimedNodes.contains(node))
					{
						rejected = 1;
					}
					else if (groupedNodes.contains(node))
					{
						rejected = 1;
					}
				}
				if (rejected != 0)
				{
					constraint.setFulfilled(false);
				}
				else
				{
					claimedNodes.addAll(nodeList);
					if (isGroup != 0)
					{
						groupedNodes.addAll(nodeList);
						constraint.setFulfilled(true);
						if (constraint is TSOpenGroupConstraint)
						{
							openGroups.add(new TSArrayList(nodeList));
						}
						else
						{
							closedGroups.add(new TSArrayList(nodeList));
						}
					}
					else
					{
						constraintManager.addConstraint(constraint);
					}
				}
			}
			// Open groups then absorb outside neighbours not yet claimed.
			this.ExtendOpenGroups(openGroups, claimedNodes);
			TSArrayList groups = new TSArrayList(openGroups.size() + closedGroups.size());
			groups.addAll(openGroups);
			groups.addAll(closedGroups);
			return groups;
		}

		/// <summary>
		/// Sizes the cluster node to its laid-out cluster graph and places each of its connectors
		/// at the local center of the hub connector it twins. Graph and node are both moved to the
		/// origin first so that those local centers carry over unchanged; the node's saved center
		/// is then set back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResizeClusterNode(TSDGraph clusterGraph)
		{
			TSDNode clusterNode = (TSDNode)this.groupNodeMap.get(clusterGraph);
			TSConstPoint center = clusterNode.getLocalCenter();
			clusterGraph.setLocalCenter(0.0, 0.0);
			clusterNode.setLocalCenter(0.0, 0.0);
			TSConstSize size = clusterGraph.getLocalSize();
			clusterNode.setLocalSize(size);
			Iterator iterator = clusterNode.connectors().iterator();
			while (iterator.hasNext())
			{
				TSConnector connector = (TSConnector)iterator.next();
				TSConnector originalConnector = (TSConnector)this.connectorMap.get(connector);
				connector.setLocalCenter(originalConnector.getLocalCenter());
			}
			clusterNode.setLocalCenter(center);
		}

		/// <summary>
		/// For each intergraph edge the graph owns, adds a temporary edge between the expanded
		/// ancestors of its endpoints within graph, with new connectors at the original end
		/// centers, so the layout of this graph accounts for the connection. LayOutGraph discards
		/// them after its layout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateIntergraphProxyEdges(TSDGraph graph)
		{
			NodeList proxyEdges = new NodeList();
			List edges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				TSDNode sourceNode = TSNestingManager.getExpandedParentOf(graph, (TSDNode)edge.getSourceNode());
				TSDNode targetNode = TSNestingManager.getExpandedParentOf(graph, (TSDNode)edge.getTargetNode());
				TSDEdge proxyEdge = (TSDEdge)graph.addEdge(sourceNode, targetNode);
				TSConnector sourceConnector = sourceNode.addConnector();
				TSConnector targetConnector = targetNode.addConnector();
				sourceConnector.setCenter(edge.getSourceCenter());
				targetConnector.setCenter(edge.getTargetCenter());
				proxyEdge.setSourceConnector(sourceConnector);
				proxyEdge.setTargetConnector(targetConnector);
				proxyEdges.add(proxyEdge);
			}
			return proxyEdges;
		}

		/// <summary>
		/// Lays out one graph with ConstraintLayout, using ForceDirectedLayout as primary and
		/// ConstraintAnchorLayout as secondary layout. Proxy edges stand in for intergraph edges
		/// during the run, and the parent node's center is saved and set back afterwards. Default
		/// node sizes and, for the top graph only, the contact groups configure the force layout;
		/// the anchor layout gets every cluster node plus the spacing chosen below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayOutGraph(TSDGraph graph)
		{
			List proxyEdges = this.CreateIntergraphProxyEdges(graph);
			TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
			TSConstPoint parentCenter = null;
			if (parentNode != null)
			{
				parentCenter = parentNode.getLocalCenter();
			}
			SpacingSettings spacing = this.options.GetGraphData(graph);
			NodeSizeSettings nodeSizes = new NodeSizeSettings();
			nodeSizes.SetDefaultWidth(spacing.GetMinWidth());
			nodeSizes.SetDefaultHeight(spacing.GetMinHeight());
			nodeSizes.UseSeed(this.options.UseSeed());
			if (graph == this.GetGraph())
			{
				nodeSizes.NodeGroupA(this.options.NodeGroupA());
				nodeSizes.NodeGroupB(this.options.NodeGroupB());
				nodeSizes.NodeGroupC(this.options.NodeGroupC());
				nodeSizes.NodeGroupD(this.options.NodeGroupD());
			}
			if (this.options.UseSeed())
			{
				nodeSizes.SetUseDefaultSize(spacing.GetUseFixedSpacing());
			}
			ForceDirectedLayout forceLayout = new ForceDirectedLayout();
			forceLayout.Initialize(nodeSizes);
			ConstraintAnchorLayout anchorLayout = new ConstraintAnchorLayout();
			// Every TSDNode key in groupNodeMap is a cluster node, so the anchor layout receives
			// all of them.
			LayoutOptions2 anchorOptions = new LayoutOptions2(this.groupNodeMap.size());
			anchorOptions.UseSeed(this.options.UseSeed());
			Iterator keyIterator = this.groupNodeMap.keySet().iterator();
			while (keyIterator.hasNext())
			{
				object key = keyIterator.next();
				if (key is TSDNode)
				{
					anchorOptions.AddNode((TSDNode)key);
				}
			}
			// Nested graphs, and the top graph whenever any contact group is non-empty, use a
			// seeded anchor layout with the larger of min width and height as edge and border
			// spacing and zero for the rest.
			if (graph != this.GetGraph() || !this.options.NodeGroupA().isEmpty() || !this.options.NodeGroupB().isEmpty() || !this.options.NodeGroupC().isEmpty() || !this.options.NodeGroupD().isEmpty())
			{
				anchorOptions.UseSeed(true);
				double maxSize = Math.max(spacing.GetMinWidth(), spacing.GetMinHeight());
				anchorOptions.EdgeSpacing(maxSize);
				anchorOptions.NodeSpacing(0.0);
				anchorOptions.SetBorderSpacing(maxSize);
				anchorOptions.SetEdgeSpacing(0.0);
			}
			else
			{
				anchorOptions.EdgeSpacing(spacing.EdgeSpacing());
				anchorOptions.NodeSpacing(spacing.NodeSpacing());
				anchorOptions.SetBorderSpacing(spacing.MaxDistance());
				anchorOptions.SetEdgeSpacing(spacing.MinDistance());
				// Rotated graphs use the spacing's edge and node spacing; others use the larger of
				// bottom and top margin, with node spacing 0.
				if (spacing.Rotated())
				{
					anchorOptions.EdgeSpacing(spacing.EdgeSpacing());
					anchorOptions.NodeSpacing(spacing.NodeSpacing());
				}
				else
				{
					anchorOptions.EdgeSpacing(Math.max(spacing.BottomMargin(), spacing.TopMargin()));
					anchorOptions.NodeSpacing(0.0);
				}
				if (spacing.Balanced())
				{
					anchorOptions.SetBorderSpacing(spacing.MaxDistance());
					anchorOptions.SetEdgeSpacing(spacing.MinDistance());
				}
				else
				{
					anchorOptions.SetBorderSpacing(spacing.EdgeSpacing());
					anchorOptions.SetEdgeSpacing(spacing.NodeSpacing());
				}
				// Border spacing is raised to at least min(1, smallest positive side / 100): a
				// smallest side of 40 gives 0.4. With no positive side at all the bound is 1.
				double minSize = double.PositiveInfinity;
				Iterator nodeIterator = graph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					if (node.getLocalWidth() > 0.0)
					{
						minSize = Math.min(minSize, node.getLocalWidth());
					}
					if (node.getLocalHeight() > 0.0)
					{
						minSize = Math.min(minSize, node.getLocalHeight());
					}
				}
				anchorOptions.SetBorderSpacing(Math.max(Math.min(1.0, minSize / 100.0), anchorOptions.BorderSpacing()));
			}
			if (this.options.UseSeed())
			{
				anchorOptions.SetEnabled(spacing.Smoothing());
			}
			else
			{
				anchorOptions.SetEnabled(true);
			}
			anchorOptions.Balanced(spacing.Balanced());
			anchorOptions.Padding(spacing.Padding());
			anchorLayout.Initialize(anchorOptions);
			ConstraintLayout constraintLayout = new ConstraintLayout();
			ConstraintLayoutOptions constraintOptions = new ConstraintLayoutOptions(graph, spacing.ConstraintManager());
			constraintLayout.Initialize(constraintOptions);
			constraintOptions.UseSeed(this.options.UseSeed());
			constraintOptions.FixedNodes(spacing.FixedNodes());
			constraintOptions.SetPrimaryLayout(forceLayout);
			constraintOptions.SetSecondaryLayout(anchorLayout);
			constraintOptions.Rotated(spacing.Rotated());
			constraintLayout.RunStep();
			if (parentNode != null)
			{
				parentNode.setLocalCenter(parentCenter);
			}
			this.DiscardTemporaryEdges(proxyEdges);
			// In seeded runs, when the parent node sits in a laid-out graph and has at least one
			// non-fixed connector, the nested graph's tailor margins are reset to their original
			// values.
			if (parentNode != null && this.options.UseSeed())
			{
				bool hasFreeConnector = false;
				TSDGraph ownerGraph = (TSDGraph)parentNode.getOwnerGraph();
				if (this.layoutGraphs.contains(ownerGraph))
				{
					SpacingSettings ownerSpacing = this.options.GetGraphData(ownerGraph);
					Iterator connectorIterator = parentNode.connectors().iterator();
					while (connectorIterator.hasNext() && !hasFreeConnector)
					{
						TSConnector connector = (TSConnector)connectorIterator.next();
						if (!ownerSpacing.FixedNodes().contains(connector))
						{
							hasFreeConnector = true;
						}
					}
					if (hasFreeConnector)
					{
						PrinoVanTailor tailor = graph.getTailor();
						tailor.setTopMargin(tailor.getOriginalTopMargin());
						tailor.setBottomMargin(tailor.getOriginalBottomMargin());
						tailor.setLeftMargin(tailor.getOriginalLeftMargin());
						tailor.setRightMargin(tailor.getOriginalRightMargin());
					}
				}
			}
		}

		/// <summary>
		/// Seeded runs only. For edges with bends, the first and last bends move onto the end
		/// point's row or column as picked by IsHorizontalBend. For straight edges whose end nodes
		/// overlap in y or in x, both ends move to one shared y or x inside the overlap. Every edge
		/// is then clipped by ClipEdgeEnds, and owned intergraph edges take part only when both
		/// endpoint graphs were laid out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StraightenEdges(TSDGraph graph)
		{
			List edges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
			Iterator iterator = edges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				if (!this.layoutGraphs.contains(edge.getSourceNode().getOwnerGraph()) || !this.layoutGraphs.contains(edge.getTargetNode().getOwnerGraph()))
				{
					iterator.remove();
				}
			}
			edges.addAll(graph.edges());
			Set fixedObjects = this.options.GetGraphData(graph).FixedNodes();
			if (edges.size() > 0)
			{
				TSPoint nextPoint = new TSPoint();
				TSPoint bendPoint = new TSPoint();
				Iterator edgeIterator = edges.iterator();
				while (edgeIterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)edgeIterator.next();
					TSConstPoint sourcePoint = edge.getSourcePoint();
					TSConstPoint targetPoint = edge.getTargetPoint();
					if (edge.numberOfPathNodes() > 0)
					{
						// Path node indices run from 1 to numberOfPathNodes(); with a single bend
						// the next point is the target, or the source for the last-bend check.
						TSPNode firstBend = edge.getPathNodeAt(1);
						if (edge.numberOfPathNodes() > 1)
						{
							nextPoint.setLocation(edge.getPathNodeAt(2).getCenter());
						}
						else
						{
							nextPoint.setLocation(targetPoint);
						}
						bendPoint.setLocation(firstBend.getCenter());
						if (this.IsHorizontalBend((TSDNode)edge.getSourceNode(), sourcePoint, bendPoint, nextPoint))
						{
							firstBend.setCenterY(sourcePoint.getY());
						}
						else
						{
							firstBend.setCenterX(sourcePoint.getX());
						}
						TSPNode lastBend = edge.getPathNodeAt(edge.numberOfPathNodes());
						if (edge.numberOfPathNodes() > 1)
						{
							nextPoint.setLocation(edge.getPathNodeAt(edge.numberOfPathNodes() - 1).getCenter());
						}
						else
						{
							nextPoint.setLocation(sourcePoint);
						}
						bendPoint.setLocation(lastBend.getCenter());
						if (this.IsHorizontalBend((TSDNode)edge.getTargetNode(), targetPoint, bendPoint, nextPoint))
						{
							lastBend.setCenterY(targetPoint.getY());
						}
						else
						{
							lastBend.setCenterX(targetPoint.getX());
						}
					}
					else
					{
						TSDNode sourceNode = (TSDNode)edge.getSourceNode();
						TSDNode targetNode = (TSDNode)edge.getTargetNode();
						TSConnector sourceConnector = edge.getSourceConnector();
						TSConnector targetConnector = edge.getTargetConnector();
						// Bounds have top above bottom, so top > bottom means the nodes overlap in
						// y. Example: tops 100 and 90, bottoms 60 and 40 give 90 > 60; a midpoint
						// y of 75 is kept, and a node centered at 80 with height 40 gets
						// proportional offset (75 - 80) / 40 = -0.125.
						double top = Math.min(sourceNode.getTop(), targetNode.getTop());
						double bottom = Math.max(sourceNode.getBottom(), targetNode.getBottom());
						if (top > bottom)
						{
							double y;
							if (sourceConnector != null)
							{
								y = sourceConnector.getCenterY();
							}
							else if (targetConnector != null)
							{
								y = targetConnector.getCenterY();
							}
							else
							{
								y = (sourcePoint.getY() + targetPoint.getY()) / 2.0;
							}
							// y is kept 0.01 inside the overlap on either side.
							if (y > top - 0.01)
							{
								y = top - 0.01;
							}
							if (y < bottom + 0.01)
							{
								y = bottom + 0.01;
							}
							if (sourceConnector != null)
							{
								// Only fixed connectors with at most one edge are moved, and one
								// on a node of another graph is first clamped to stay inside that
								// graph. An end without a connector gets a new clipping y offset
								// instead, keeping its x offset.
								if (fixedObjects.contains(sourceConnector) && sourceConnector.degree() <= 1)
								{
									if (sourceNode.getOwnerGraph() != graph)
									{
										y = this.ClampConnectorY(sourceConnector, y);
									}
									sourceConnector.setProportionalYOffset((y - sourceNode.getCenterY()) / sourceNode.getHeight());
									sourceConnector.setConstantYOffset(0.0);
									edge.setSourceClipping(0.0, 0.0, true);
								}
							}
							else
							{
								edge.setSourceClipping(edge.getSourceClipping().getXOffset(), (y - sourceNode.getCenterY()) / sourceNode.getHeight(), true);
							}
							if (targetConnector != null)
							{
								if (fixedObjects.contains(targetConnector) && targetConnector.degree() <= 1)
								{
									if (targetNode.getOwnerGraph() != graph)
									{
										y = this.ClampConnectorY(targetConnector, y);
									}
									targetConnector.setProportionalYOffset((y - targetNode.getCenterY()) / targetNode.getHeight());
									targetConnector.setConstantYOffset(0.0);
									edge.setTargetClipping(0.0, 0.0, true);
								}
							}
							else
							{
								edge.setTargetClipping(edge.getTargetClipping().getXOffset(), (y - targetNode.getCenterY()) / targetNode.getHeight(), true);
							}
						}
						else
						{
							// Otherwise the same is tried along x when the nodes overlap
							// horizontally; with no overlap on either axis the ends stay where
							// they are.
							double right = Math.min(sourceNode.getRight(), targetNode.getRight());
							double left = Math.max(sourceNode.getLeft(), targetNode.getLeft());
							if (right > left)
							{
								double x;
								if (sourceConnector != null)
								{
									x = sourceConnector.getCenterX();
								}
								else if (targetConnector != null)
								{
									x = targetConnector.getCenterX();
								}
								else
								{
									x = (sourcePoint.getX() + targetPoint.getX()) / 2.0;
								}
								if (x > right - 0.01)
								{
									x = right - 0.01;
								}
								if (x < left + 0.01)
								{
									x = left + 0.01;
								}
								if (sourceConnector != null)
								{
									if (fixedObjects.contains(sourceConnector) && sourceConnector.degree() <= 1)
									{
										if (sourceNode.getOwnerGraph() != graph)
										{
											x = this.ClampConnectorX(sourceConnector, x);
										}
										sourceConnector.setProportionalXOffset((x - sourceNode.getCenterX()) / sourceNode.getWidth());
										sourceConnector.setConstantXOffset(0.0);
										edge.setSourceClipping(0.0, 0.0, true);
									}
								}
								else
								{
									edge.setSourceClipping((x - sourceNode.getCenterX()) / sourceNode.getWidth(), edge.getSourceClipping().getYOffset(), true);
								}
								if (targetConnector != null)
								{
									if (fixedObjects.contains(targetConnector) && targetConnector.degree() <= 1)
									{
										if (targetNode.getOwnerGraph() != graph)
										{
											x = this.ClampConnectorX(targetConnector, x);
										}
										targetConnector.setProportionalXOffset((x - targetNode.getCenterX()) / targetNode.getWidth());
										targetConnector.setConstantXOffset(0.0);
										edge.setTargetClipping(0.0, 0.0, true);
									}
								}
								else
								{
									edge.setTargetClipping((x - targetNode.getCenterX()) / targetNode.getWidth(), edge.getTargetClipping().getYOffset(), true);
								}
							}
						}
					}
					this.ClipEdgeEnds(edge);
				}
			}
		}

		/// <summary>
		/// Ties go to the first node reaching the highest degree, since only a strictly higher
		/// degree replaces it; an empty list gives null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSDNode FindHighestDegreeNode(List nodes)
		{
			TSDNode highest = null;
			Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (highest == null || highest.degree() < node.degree())
				{
					highest = node;
				}
			}
			return highest;
		}

		/// <summary>
		/// Selects and locks only nodes that are not expanded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MarkCollapsedNodes(List nodes, LayoutSettings4 settings)
		{
			Iterator iterator = nodes.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				if (!node.isExpanded())
				{
					settings.SetNodeSelectedAndLocked(node, true);
				}
			}
		}

		/// <summary>
		/// Set by RunLayout from the input; null until then.
		/// </summary>
		private LayoutOptions options;

		/// <summary>
		/// Graphs to lay out; after BuildGroupGraphs each graph is followed by its own group
		/// graphs.
		/// </summary>
		private List graphs;

		/// <summary>
		/// Constraints added for contact nodes in RunLayout and removed again by
		/// RemoveContactConstraints.
		/// </summary>
		private List contactConstraints;

		/// <summary>
		/// Manager owning the top graph; edges and graphs are added, removed and reinserted through
		/// it.
		/// </summary>
		private TSDGraphManager graphManager;

		/// <summary>
		/// Transform graph to the route constraints whose edges were replaced by chains.
		/// </summary>
		private Map routeConstraintsByGraph;

		/// <summary>
		/// Transform graph to the chain edges standing in for route-constrained edges.
		/// </summary>
		private Map routeEdgesByGraph;

		/// <summary>
		/// Route-constrained non-intergraph edge to the midpoint of its end centers at the time it
		/// was replaced.
		/// </summary>
		private Map routeMidpoints;

		/// <summary>
		/// Two-way map between cluster-node connectors and the hub connectors they stand for.
		/// </summary>
		private Map connectorMap;

		/// <summary>
		/// Edge to the source connector it had before being moved onto a cluster node.
		/// </summary>
		private Map sourceConnectors;

		/// <summary>
		/// Edge to the target connector it had before being moved onto a cluster node.
		/// </summary>
		private Map targetConnectors;

		/// <summary>
		/// Two-way map between cluster nodes and their cluster graphs.
		/// </summary>
		private Map groupNodeMap;

		/// <summary>
		/// Every group graph created by BuildGroupGraphs, handed to the routing postprocessor.
		/// </summary>
		private List groupGraphs;

		/// <summary>
		/// Union of the four contact node groups.
		/// </summary>
		private Set contactNodes;

		/// <summary>
		/// Snapshot of the graph list taken after the group graphs were added.
		/// </summary>
		private Set layoutGraphs;
	}
}
