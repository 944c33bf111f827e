/*
 * Lays out a graph on two levels. The graph is split into components, or kept as one component
 * holding every node when Rotated is off, and copied so that each node of a separate component
 * graph stands for one copied graph. Each copied graph is arranged by the inner layout. Then the
 * component nodes are arranged and each copied graph is moved onto its node. ExecuteLayout drives
 * the sequence: DistributeConstraints splits constraints beforehand, LayoutGraphs and
 * LayoutComponentNodes run the two levels, and the DrawingStateCopier writes each arranged copy
 * back through CopyGraph.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class GraphLayoutBase : OrthogonalConnectorRouter
	{
		/// <summary>
		/// Created fresh in each ExecuteLayout run from that run's copy map; it supplies selected
		/// and marked copies and connector copies, and writes each arranged graph back.
		/// </summary>
		private DrawingStateCopier copier;
		/// <summary>
		/// Maps each input constraint to the list of clones that were added to a per-graph or
		/// top-level manager; it is cleared at the start of every run.
		/// </summary>
		private java.util.Map derivedConstraints;
		/// <summary>
		/// Stored by LayoutGraphs and read by FilterNodesInGraph, so filtering works only after
		/// LayoutGraphs has set it for the current run.
		/// </summary>
		private GraphCopyMap copyMap;

		/// <summary>
		/// Arranges the component graph with the given layout and then moves every copied graph
		/// onto the new center of its component node. It must run after ExecuteLayout has centered
		/// each component node on its graph, because the connector offsets below are measured from
		/// those centers.
		/// </summary>
		private void LayoutComponentNodes(GraphCopyMap copyMap, OrthogonalConnectorRouter layout, TSConstraintManager constraintManager, java.util.Map managersByGraph)
		{
			LayoutSettings settings = (LayoutSettings)this.GetInput();
			LayoutSettings2 layoutSettings = (LayoutSettings2)layout.GetInput();
			// The top-level manager is put on the layout's settings and left there after this
			// method returns.
			layoutSettings.ConstraintManager(constraintManager);
			TSDGraph componentGraph = (TSDGraph)copyMap.GetTargetGraph();
			TSDGraph sourceGraph = (TSDGraph)copyMap.GetSourceGraph();
			java.util.Iterator nodeIterator = componentGraph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSDNode node = (TSDNode)nodeIterator.next();
				TSDGraph graph = (TSDGraph)copyMap.GetGraphForNode(node);
				// Pairs the graph with its own constraint manager, which is null when no
				// constraint was split off to that graph.
				node.setUtilityObject(new TSPair(graph, managersByGraph.get(graph)));
				TSConstSize size = graph.getLocalSize();
				// A graph holding one node and no edges is sized like that node, and later that
				// node itself is moved rather than the graph.
				if (graph.numberOfNodes() == 1 && graph.numberOfEdges() == 0)
				{
					TSDNode singleNode = (TSDNode)graph.nodes().get(0);
					size = singleNode.getLocalSize();
				}
				// Incremental mode makes a square node: for example, a width of 40 and a connected
				// node height of 60 give a size of 60 by 60.
				if (settings.IsIncremental())
				{
					TSDNode connectedNode = (TSDNode)copyMap.FindConnectedNode(graph);
					double extent = (double)size.getWidth();
					if (connectedNode != null)
					{
						extent = (double)java.lang.Math.max(connectedNode.getLocalHeight(), extent);
					}
					node.setSize(extent, extent);
				}
				else
				{
					node.setSize(size);
				}
			}
			componentGraph.updateBounds();
			java.util.Iterator edgeIterator = componentGraph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIterator.next();
				// The edge returned for the component edge supplies the endpoints and connectors
				// that are mapped back to drawing nodes.
				TSDEdge originalEdge = (TSDEdge)copyMap.GetEdgeCopy(edge);
				TSDNode sourceNode = copyMap.GetDrawingNode(originalEdge.getSourceNode());
				TSDNode targetNode = copyMap.GetDrawingNode(originalEdge.getTargetNode());
				TSConnector sourceConnector = this.copier.GetConnectorCopy(originalEdge.getSourceConnector());
				if (sourceConnector != null)
				{
					TSConnector newSourceConnector = ((TSDNode)edge.getSourceNode()).addConnector();
					newSourceConnector.setProportionalXOffset(0f);
					newSourceConnector.setProportionalYOffset(0f);
					TSConstPoint sourceCenter = ((TSDGraph)sourceNode.getOwnerGraph()).getLocalCenter();
					newSourceConnector.setConstantXOffset(sourceConnector.getLocalCenterX() - sourceCenter.getX());
					newSourceConnector.setConstantYOffset(sourceConnector.getLocalCenterY() - sourceCenter.getY());
					edge.setSourceConnector(newSourceConnector);
				}
				TSConnector targetConnector = this.copier.GetConnectorCopy(originalEdge.getTargetConnector());
				if (targetConnector != null)
				{
					TSConnector newTargetConnector = ((TSDNode)edge.getTargetNode()).addConnector();
					newTargetConnector.setProportionalXOffset(0f);
					newTargetConnector.setProportionalYOffset(0f);
					TSConstPoint targetCenter = ((TSDGraph)targetNode.getOwnerGraph()).getLocalCenter();
					newTargetConnector.setConstantXOffset(targetConnector.getLocalCenterX() - targetCenter.getX());
					newTargetConnector.setConstantYOffset(targetConnector.getLocalCenterY() - targetCenter.getY());
					edge.setTargetConnector(newTargetConnector);
				}
				// Clipping is copied from the edge that supplied the connectors, whether or not a
				// connector was added.
				edge.setSourceClipping(originalEdge.getSourceClipping());
				edge.setTargetClipping(originalEdge.getTargetClipping());
			}
			layoutSettings.Graph(componentGraph);
			// The fixed set is saved and emptied so that no component node is held in place during
			// this run; it is restored right after Run.
			java.util.Set fixedNodes = layoutSettings.FixedNodes();
			layoutSettings.FixedNodes(java.util.Collections.EMPTY_SET);
			// For this layout type the anchor node set is replaced by the drawing copies of the
			// anchor nodes.
			if (layout is ConstraintAnchorLayout)
			{
				java.util.Set nodes = ((LayoutOptions2)(object)layoutSettings).Nodes();
				NodeSet mappedNodes = new NodeSet(nodes.size());
				java.util.Iterator anchorIterator = nodes.iterator();
				while (anchorIterator.hasNext())
				{
					TSDNode anchorNode = (TSDNode)anchorIterator.next();
					((java.util.Set)mappedNodes).add(copyMap.GetDrawingNode((TSNode)anchorNode));
				}
				((LayoutOptions2)(object)layoutSettings).ClearNodes();
				((LayoutOptions2)(object)layoutSettings).AddNodes((java.util.Set)mappedNodes);
			}
			layout.Run();
			layoutSettings.FixedNodes(fixedNodes);
			// Each graph is moved onto its node's center, and its labels are refreshed because
			// they do not follow the move on their own.
			java.util.Iterator placeIterator = componentGraph.nodes().iterator();
			while (placeIterator.hasNext())
			{
				TSDNode node = (TSDNode)placeIterator.next();
				TSDGraph graph = (TSDGraph)copyMap.GetGraphForNode(node);
				if (graph.numberOfNodes() == 1 && graph.numberOfEdges() == 0)
				{
					TSDNode singleNode = (TSDNode)graph.nodes().get(0);
					singleNode.setLocalCenter(node.getLocalCenterX(), node.getLocalCenterY());
				}
				else
				{
					graph.setLocalCenter(node.getLocalCenter());
				}
				TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph);
			}
			// Copy-back happens in a separate pass, only after every graph has been moved.
			java.util.Iterator copyIterator = componentGraph.nodes().iterator();
			while (copyIterator.hasNext())
			{
				TSDNode node = (TSDNode)copyIterator.next();
				TSDGraph graph = (TSDGraph)copyMap.GetGraphForNode(node);
				this.copier.CopyGraph(graph);
			}
			sourceGraph.updateBounds();
		}

		/// <summary>
		/// Runs the inner layout once per copied graph. For each graph it narrows the shared layout
		/// settings to that graph, runs the layout, copies the result back, and restores every
		/// saved setting, so each graph starts from the caller's values.
		/// </summary>
		public virtual void LayoutGraphs(GraphCopyMap copyMap, OrthogonalConnectorRouter layout, java.util.Map managersByGraph)
		{
			// Stored first so that FilterNodesInGraph, called further down, can map nodes through
			// it.
			this.copyMap = copyMap;
			TSDGraphManager graphManager = (TSDGraphManager)copyMap.GetGraphManager();
			LayoutSettings settings = (LayoutSettings)this.GetInput();
			LayoutSettings2 layoutSettings = (LayoutSettings2)layout.GetInput();
			java.util.Map nodeConstraints = null;
			if (layoutSettings is HierarchicalLayoutSettings)
			{
				nodeConstraints = ((HierarchicalLayoutSettings)layoutSettings).GetConstraints();
			}
			java.util.Iterator graphIterator = graphManager.graphs().iterator();
			while (graphIterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)graphIterator.next();
				graphManager.setAnchorGraph(graph);
				this.PrepareGraph(graph, copyMap);
				// Edge data and edge extras from the copy map are added again on every loop pass.
				if (layout.GetInput() is HierarchicalLayoutSettings)
				{
					HierarchicalLayoutSettings hierarchicalSettings = (HierarchicalLayoutSettings)layout.GetInput();
					hierarchicalSettings.AddNodeProperties(copyMap.GetEdgeData());
					hierarchicalSettings.AddEdgeProperties(copyMap.GetEdgeExtras());
				}
				TSConstraintManager savedConstraintManager = layoutSettings.ConstraintManager();
				java.util.Set savedFixedNodes = layoutSettings.FixedNodes();
				double savedPadding = (double)layoutSettings.Padding();
				double savedOffset = (double)layoutSettings.Offset();
				double savedScale = (double)layoutSettings.Scale();
				// The manager comes from DistributeConstraints and may be null for a graph that
				// received no constraints.
				layoutSettings.ConstraintManager((TSConstraintManager)managersByGraph.get(graph));
				layoutSettings.FixedNodes(this.copier.GetSelectedCopies());
				layoutSettings.ExtraNodes(this.copier.GetMarkedCopies());
				// Padding is kept only for the sole graph or for a dominant graph. With 100 nodes
				// in 2 graphs, a 60-node graph passes the half test but not 60 > 65, so its
				// padding, offset and scale are zeroed.
				if (((double)graph.numberOfNodes() / (double)settings.Graph().numberOfNodes() > 0.5 && graph.numberOfNodes() > 1.3 * settings.Graph().numberOfNodes() / graphManager.numberOfGraphs()) || graphManager.numberOfGraphs() == 1)
				{
					layoutSettings.Padding(savedPadding);
				}
				else
				{
					layoutSettings.Padding(0.0);
					layoutSettings.Offset(0f);
					layoutSettings.Scale(0f);
				}
				java.util.List groupA = layoutSettings.NodeGroupA();
				java.util.List groupB = layoutSettings.NodeGroupB();
				java.util.List groupD = layoutSettings.NodeGroupD();
				java.util.List groupC = layoutSettings.NodeGroupC();
				java.util.List sourceNodes = layoutSettings.SourceNodes();
				// Each list is replaced by the drawing copies that lie in this graph; the
				// originals are put back at the end of the pass.
				layoutSettings.NodeGroupA(this.FilterNodesInGraph(groupA, graph));
				layoutSettings.NodeGroupB(this.FilterNodesInGraph(groupB, graph));
				layoutSettings.NodeGroupD(this.FilterNodesInGraph(groupD, graph));
				layoutSettings.NodeGroupC(this.FilterNodesInGraph(groupC, graph));
				layoutSettings.SourceNodes(this.FilterNodesInGraph(sourceNodes, graph));
				GraphObjectBase result;
				// Incremental mode runs an EdgeReverser around the graph's connected node instead
				// of the layout itself.
				if (settings.IsIncremental())
				{
					TSDNode connectedNode = (TSDNode)copyMap.FindConnectedNode(graph);
					EdgeReverser reverser = new EdgeReverser();
					LayoutContext4 context = new LayoutContext4();
					context.SetOwner(layout);
					context.Graph(graph);
					context.FixedNodes(this.copier.GetSelectedCopies());
					context.ExtraNodes(this.copier.GetMarkedCopies());
					context.SetNode(connectedNode);
					((AlgorithmBase)reverser).Initialize(context);
					reverser.Run();
					result = reverser.GetOutput();
				}
				else
				{
					// The layout's graph is swapped for this graph and swapped back after the run.
					TSDGraph previousGraph = layoutSettings.Graph();
					layoutSettings.Graph(graph);
					if (nodeConstraints != null)
					{
						// Builds a constraint map for this graph, keyed by its nodes and filled
						// from the entry for the node that GetNodeCopy returns.
						TSHashMap graphConstraints = new TSHashMap(graph.numberOfNodes());
						java.util.Iterator nodeIterator = graph.nodes().iterator();
						while (nodeIterator.hasNext())
						{
							TSDNode node = (TSDNode)nodeIterator.next();
							TSDNode originalNode = (TSDNode)copyMap.GetNodeCopy((TSNode)node);
							((java.util.Map)graphConstraints).put(node, nodeConstraints.get(originalNode));
						}
						((HierarchicalLayoutSettings)layoutSettings).SetConstraints((java.util.Map)graphConstraints);
					}
					// For undirected hierarchical settings an EdgeReverser runs in place of the
					// layout.
					if (layoutSettings is HierarchicalLayoutSettings && !((HierarchicalLayoutSettings)layoutSettings).IsDirected())
					{
						EdgeReverser reverser = new EdgeReverser();
						LayoutContext4 context = new LayoutContext4(graph);
						((AlgorithmBase)reverser).Initialize(context);
						context.SetOwner(layout);
						reverser.Run();
					}
					else
					{
						if ((object)layoutSettings is NodeSizeSettings)
						{
							this.copier.ClearLabels(graph);
						}
						layout.Run();
					}
					// Both branches take their result from the layout's output.
					result = layout.GetOutput();
					layoutSettings.Graph(previousGraph);
					if (nodeConstraints != null)
					{
						((HierarchicalLayoutSettings)layoutSettings).SetConstraints(nodeConstraints);
					}
				}
				// The hook sees the graph before labels, bounds and copy-back are updated.
				this.OnAfterGraphLayout(graph, copyMap, result);
				TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph);
				graph.updateBounds();
				this.copier.CopyGraph(graph);
				layoutSettings.ConstraintManager(savedConstraintManager);
				layoutSettings.FixedNodes(savedFixedNodes);
				layoutSettings.NodeGroupA(groupA);
				layoutSettings.NodeGroupB(groupB);
				layoutSettings.NodeGroupD(groupD);
				layoutSettings.NodeGroupC(groupC);
				layoutSettings.SourceNodes(sourceNodes);
				layoutSettings.Padding(savedPadding);
				layoutSettings.Offset(savedOffset);
				layoutSettings.Scale(savedScale);
			}
		}

		/// <summary>
		/// Splits each input constraint into one clone per copied graph that holds its nodes, plus
		/// one top-level clone whose nodes are the component nodes standing for those graphs. Input
		/// nodes without a drawing copy are skipped, and every clone that is kept is recorded as
		/// derived from its input constraint.
		/// </summary>
		private void DistributeConstraints(GraphCopyMap copyMap, TSConstraintManager sourceManager, TSConstraintManager topManager, java.util.Map managersByGraph)
		{
			java.util.Iterator constraintIterator = sourceManager.getConstraints().iterator();
			while (constraintIterator.hasNext())
			{
				SynoFenConstraint constraint = (SynoFenConstraint)constraintIterator.next();
				TSConstraint topConstraint = this.CloneConstraint(constraint);
				java.util.List nodeList = SynoFenConstraints.buildAllNodeLists(constraint);
				TSHashMap graphsByConstraint = new TSHashMap(nodeList.size());
				TSHashMap constraintsByGraph = new TSHashMap(nodeList.size());
				NodeList graphConstraints = new NodeList();
				java.util.Iterator nodeIterator = nodeList.iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					TSDNode nodeCopy = copyMap.GetDrawingNode((TSNode)node);
					if (nodeCopy != null)
					{
						TSDGraph graph = (TSDGraph)nodeCopy.getOwnerGraph();
						TSDNode graphNode = (TSDNode)copyMap.GetNodeForGraph(graph);
						TSConstraint graphConstraint = (TSConstraint)((java.util.Map)constraintsByGraph).get(graph);
						// One clone is created per graph, on the first node found there; the
						// reverse map lets the second loop find the clone's graph.
						if (graphConstraint == null)
						{
							graphConstraint = this.CloneConstraint(constraint);
							((java.util.Map)constraintsByGraph).put(graph, graphConstraint);
							((java.util.Map)graphsByConstraint).put(graphConstraint, graph);
							((java.util.List)graphConstraints).add(graphConstraint);
						}
						SynoFenConstraints.addMatchingNodeToConstraint(nodeCopy, graphConstraint, node, constraint);
						SynoFenConstraints.addMatchingNodeToConstraint(graphNode, topConstraint, node, constraint);
					}
				}
				java.util.Iterator graphConstraintIterator = ((java.util.List)graphConstraints).iterator();
				while (graphConstraintIterator.hasNext())
				{
					TSConstraint graphConstraint = (TSConstraint)graphConstraintIterator.next();
					// Clones that fail their validity check are dropped, and a graph's manager is
					// created only when one of its clones is kept.
					if (graphConstraint.checkValidity())
					{
						TSDGraph graph = (TSDGraph)((java.util.Map)graphsByConstraint).get(graphConstraint);
						TSConstraintManager graphManager = (TSConstraintManager)managersByGraph.get(graph);
						if (graphManager == null)
						{
							graphManager = new SynoFenConstraintManager();
							managersByGraph.put(graph, graphManager);
						}
						graphManager.addConstraint(graphConstraint);
						this.AddDerivedConstraint(constraint, graphConstraint);
					}
				}
				// The top-level clone is kept only for non-local constraints, and never for
				// separate, closed or open group constraints.
				if (!constraint.isLocal() && topConstraint.checkValidity() && !(constraint is TSSeparateGroupConstraint) && !(constraint is TSClosedGroupConstraint) && !(constraint is TSOpenGroupConstraint))
				{
					topManager.addConstraint(topConstraint);
					this.AddDerivedConstraint(constraint, topConstraint);
				}
			}
		}

		/// <summary>
		/// Hook called before each graph's layout, after that graph has been made the anchor graph;
		/// the base version does nothing.
		/// </summary>
		protected internal virtual void PrepareGraph(TSDGraph graph, GraphCopyMap copyMap)
		{
		}

		/// <summary>
		/// Hook called after each graph's layout; result is the layout's output for that pass.
		/// </summary>
		protected internal virtual void OnAfterGraphLayout(TSDGraph graph, GraphCopyMap copyMap, GraphObjectBase result)
		{
		}

		private TSConstraint CloneConstraint(TSConstraint constraint)
		{
			return constraint.cloneWithAttributes();
		}

		/// <summary>
		/// Appends the clone to the original's list, creating the list on first use.
		/// </summary>
		private void AddDerivedConstraint(TSConstraint original, TSConstraint derived)
		{
			java.util.List list = (java.util.List)this.derivedConstraints.get(original);
			if (list == null)
			{
				list = new NodeList();
				this.derivedConstraints.put(original, list);
			}
			list.add(derived);
		}

		/// <summary>
		/// An input constraint counts as fulfilled only if all of its clones are. For clones that
		/// report true, false, true, the check stops at the second clone and stores false.
		/// Constraints with no clones keep their current state.
		/// </summary>
		private void UpdateFulfilledState(TSConstraintManager constraintManager)
		{
			java.util.Iterator constraintIterator = constraintManager.getConstraints().iterator();
			while (constraintIterator.hasNext())
			{
				TSConstraint constraint = (TSConstraint)constraintIterator.next();
				bool fulfilled = true;
				java.util.List list = (java.util.List)this.derivedConstraints.get(constraint);
				if (list != null)
				{
					java.util.Iterator iterator = list.iterator();
					while (fulfilled && iterator.hasNext())
					{
						TSConstraint derived = (TSConstraint)iterator.next();
						fulfilled = derived.isFulfilled();
					}
					constraint.setFulfilled(fulfilled);
				}
			}
		}

		/// <summary>
		/// Keeps, in input order, the drawing copy of each node whose copy belongs to the graph.
		/// Every listed node must have a copy, because the owner graph is read from it directly.
		/// </summary>
		private java.util.List FilterNodesInGraph(java.util.List nodes, TSDGraph graph)
		{
			TSArrayList result = new TSArrayList(nodes.size());
			java.util.Iterator nodeIterator = nodes.iterator();
			while (nodeIterator.hasNext())
			{
				TSDNode node = (TSDNode)nodeIterator.next();
				TSDNode nodeCopy = this.copyMap.GetDrawingNode((TSNode)node);
				if (nodeCopy.getOwnerGraph() == graph)
				{
					((java.util.List)result).add(nodeCopy);
				}
			}
			return result;
		}

		/// <summary>
		/// Hook that receives the component graph after LayoutGraphs and before the component nodes
		/// are arranged.
		/// </summary>
		protected internal virtual void PostProcessGraph(TSDGraph graph, GraphCopyMap copyMap)
		{
		}

		public GraphLayoutBase()
		{
			this.derivedConstraints = new TSHashMap();
		}

		/// <summary>
		/// Does nothing for a graph without nodes. Otherwise it copies the graph into components,
		/// splits the constraints, lays out each copied graph, arranges the component nodes,
		/// updates the fulfilled state of the constraints, and hands the copy map and copier to the
		/// output binding.
		/// </summary>
		protected internal override void ExecuteLayout()
		{
			LayoutSettings settings = (LayoutSettings)this.GetInput();
			NodeBinding binding = (NodeBinding)this.GetOutput();
			if (this.GetGraph().numberOfNodes() > 0)
			{
				TSDLList components;
				// When Rotated is set, the settings' layout algorithm supplies the components;
				// otherwise the graph's whole node set forms a single component.
				if (settings.Rotated())
				{
					GraphBinding algorithm = settings.GetLayoutAlgorithm();
					algorithm.PropagateGraph(this.GetGraph());
					algorithm.Run();
					components = new TSDLList((java.util.Collection)((ItemListHolder3)algorithm.GetOutput()).GetItems());
				}
				else
				{
					components = new TSDLList();
					((java.util.List)components).add(this.GetGraph().nodeSet);
				}
				TSDGraphManager componentManager = TSCommonGraphLayoutHelper.newDGraphManager();
				TSDGraph componentGraph = TSCommonGraphLayoutHelper.addDGraph(componentManager);
				TSDGraphManager copyManager = TSCommonGraphLayoutHelper.newDGraphManager();
				// The state passes the components, both graphs, the copy manager and the compact,
				// router and option settings to GraphCopier, whose binding yields the copy map.
				LayoutState state = new LayoutState();
				state.SetItems((java.util.List)components);
				state.SetGraph((PrinoVan)settings.Graph());
				state.SetSecondaryGraph((PrinoVan)componentGraph);
				state.SetGraphManager(copyManager);
				state.SetEnabled(settings.IsCompactMode());
				state.SetPendingState(settings.Router());
				state.SetOptions(settings.Options());
				ModelBinding modelBinding = new ModelBinding();
				GraphCopier graphCopier = new GraphCopier();
				((AlgorithmBase)graphCopier).Initialize(state);
				graphCopier.SetOutput(modelBinding);
				graphCopier.Run();
				GraphCopyMap copyMap = modelBinding.GetBinding();
				this.copier = new DrawingStateCopier(copyMap);
				this.copier.DisableNotifications();
				this.copier.SetSelectedConnectors(this.GetObstacles());
				this.copier.SetMarkedConnectors(settings.ExtraNodes());
				TSConstraintManager constraintManager = settings.ConstraintManager();
				SynoFenConstraintManager topManager = new SynoFenConstraintManager();
				TSHashMap managersByGraph = new TSHashMap();
				// Cleared here so that clones from an earlier run do not affect
				// UpdateFulfilledState.
				this.derivedConstraints.clear();
				if (constraintManager != null)
				{
					this.DistributeConstraints(copyMap, constraintManager, topManager, (java.util.Map)managersByGraph);
				}
				OrthogonalConnectorRouter innerLayout = settings.GetInputGraph();
				java.util.Iterator nodeIterator = componentGraph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					TSDNode node = (TSDNode)nodeIterator.next();
					TSDGraph graph = (TSDGraph)copyMap.GetGraphForNode((TSNode)node);
					if (innerLayout != null)
					{
						LayoutSettings2 innerSettings = (LayoutSettings2)innerLayout.GetInput();
						java.util.Iterator edgeIterator = graph.edges().iterator();
						while (edgeIterator.hasNext())
						{
							TSDEdge edge = (TSDEdge)edgeIterator.next();
							TSDEdge originalEdge = (TSDEdge)copyMap.GetEdgeCopy((TSEdge)edge);
							// Edge weight and cost are moved from the input edge onto the copied
							// edge in the inner layout's settings.
							innerSettings.SetEdgeWeight(edge, settings.GetEdgeWeight(originalEdge));
							innerSettings.SetEdgeCost(edge, settings.GetEdgeCost(originalEdge));
						}
					}
					this.copier.MapGraphElements(graph);
					TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph);
					graph.updateBounds();
					// Centering the node on its graph sets up the reference point for the
					// connector offsets in LayoutComponentNodes.
					node.setLocalCenter(graph.getLocalCenter());
				}
				if (innerLayout != null)
				{
					this.LayoutGraphs(copyMap, innerLayout, (java.util.Map)managersByGraph);
				}
				this.PostProcessGraph(componentGraph, copyMap);
				// The inner layout also arranges the component graph only when reflow is pending
				// and the component graph has as many nodes as the input graph, for example 5 and
				// 5; otherwise the output layout arranges it.
				if (innerLayout != null && componentGraph.numberOfNodes() == this.GetGraph().numberOfNodes() && settings.IsReflowPending())
				{
					this.LayoutComponentNodes(copyMap, innerLayout, topManager, (java.util.Map)managersByGraph);
				}
				else
				{
					this.LayoutComponentNodes(copyMap, settings.GetOutputGraph(), topManager, (java.util.Map)managersByGraph);
				}
				if (constraintManager != null)
				{
					this.UpdateFulfilledState(constraintManager);
				}
				if (binding != null)
				{
					binding.SetSource(copyMap);
					binding.SetSink(this.copier);
				}
				this.GetGraph().updateBounds();
			}
		}
	}
}
