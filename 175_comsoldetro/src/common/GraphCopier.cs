/*
 * Builds a grouped copy of a layout graph: each group of source nodes gets its own drawing graph
 * under a graph manager and one node in a separate group graph. Every link between copies and
 * originals is recorded in a GraphCopyMap that becomes the output binding. Nodes are copied with
 * their labels into their group's drawing. Edges inside a group become edges there, and edges
 * between groups become edges between the group nodes. When the state is enabled, an edge that
 * buildEdgeList finds between the same endpoints is reused, and self-loops are dropped.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class GraphCopier : com.soldetro.common.AlgorithmBase
	{
		public GraphCopier() : base()
		{
		}

		/// <summary>
		/// Adds a label to the copied edge for each source label and records the pairing in both
		/// directions, so either side can be looked up from the other. Size, center and text are
		/// always copied; kind, side and selection are copied only when options are given.
		/// </summary>
		private void CopyEdgeLabels(com.soldetro.drawing.TSDEdge edge, com.soldetro.drawing.TSDEdge copy, com.soldetro.common.LabelOptions options, com.soldetro.common.GraphCopyMap map)
		{
			for (global::java.util.Iterator it = edge.labels().iterator(); it.hasNext(); )
			{
				com.soldetro.drawing.TSEdgeLabel label = (com.soldetro.drawing.TSEdgeLabel)it.next();
				com.soldetro.drawing.TSEdgeLabel labelCopy = copy.addLabel();
				map.SetEdgeLabelCopy(label, labelCopy);
				map.SetEdgeLabelCopy(labelCopy, label);
				labelCopy.setSize(label.getSize());
				labelCopy.setLocalCenter(label.getLocalCenter());
				((com.soldetro.drawing.TSLabel)labelCopy).setName(label.getText());
				if (options != null)
				{
					options.SetEdgeLabelKind(labelCopy, options.GetEdgeLabelKind(label));
					options.SetEdgeLabelSide(labelCopy, options.GetEdgeLabelSide(label));
					options.SetLabelSelected(labelCopy, options.IsLabelSelected(label));
				}
			}
		}

		/// <summary>
		/// Copies each node label's bounds, center, text, and proportional and constant offsets
		/// onto a new label of the node copy, and maps the pair both ways. Option values follow
		/// only when options are non-null.
		/// </summary>
		private void CopyNodeLabels(com.soldetro.drawing.TSDNode node, com.soldetro.drawing.TSDNode copy, com.soldetro.common.LabelOptions options, com.soldetro.common.GraphCopyMap map)
		{
			for (global::java.util.Iterator it = node.labels().iterator(); it.hasNext(); )
			{
				com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)it.next();
				com.soldetro.drawing.TSNodeLabel labelCopy = copy.addLabel();
				labelCopy.setBounds(label.getBounds());
				labelCopy.setCenter(label.getCenter());
				((com.soldetro.drawing.TSLabel)labelCopy).setName(label.getText());
				labelCopy.setProportionalOffset(label.getProportionalOffset().getX(), label.getProportionalOffset().getY());
				labelCopy.setConstantOffset(label.getConstantOffset().getWidth(), label.getConstantOffset().getHeight());
				map.SetNodeLabelCopy(label, labelCopy);
				map.SetNodeLabelCopy(labelCopy, label);
				if (options != null)
				{
					// The node label setters store crosswise (see LabelStore), so each setter is
					// given the getter that reads back the map it writes.
					options.SetNodeLabelMode(labelCopy, options.GetNodeLabelKind(label));
					options.SetNodeLabelKind(labelCopy, options.GetNodeLabelSide(label));
					options.SetNodeLabelSide(labelCopy, options.GetNodeLabelMode(label));
					options.SetLabelSelected(labelCopy, options.IsLabelSelected(label));
				}
			}
		}

		/// <summary>
		/// Delegates counting to CollectionUtil.CountElements. Execute uses the result to size the
		/// member-to-graph map.
		/// </summary>
		private static int CountItems(global::java.util.List items)
		{
			return com.soldetro.common.CollectionUtil.CountElements(items);
		}

		/// <summary>
		/// Reads the input graph and the group count without keeping either result.
		/// </summary>
		internal virtual void PrepareGraph()
		{
			com.soldetro.common.LayoutState state = (com.soldetro.common.LayoutState)this.GetInput();
			state.GetGraph();
			this.CountGroupedItems();
		}

		private int CountGroupedItems()
		{
			com.soldetro.common.LayoutState state = (com.soldetro.common.LayoutState)this.GetInput();
			global::java.util.List groups = state.GetItems();
			return CountItems(groups);
		}

		protected internal override void Execute()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			this.PrepareGraph();
			com.soldetro.common.LayoutState state = (com.soldetro.common.LayoutState)this.GetInput();
			// The output must already be a ModelBinding before Execute runs, since the new map is
			// attached to it.
			com.soldetro.common.ModelBinding binding = (com.soldetro.common.ModelBinding)this.GetOutput();
			com.soldetro.graph.PrinoVan sourceGraph = state.GetGraph();
			global::java.util.List groups = state.GetItems();
			com.soldetro.graph.PrinoVan groupGraph = state.GetSecondaryGraph();
			com.soldetro.drawing.TSDGraphManager manager = state.GetGraphManager();
			// An existing group graph and manager are emptied and reused, so results of an earlier
			// run are discarded; missing ones are created.
			if (groupGraph == null)
			{
				groupGraph = new com.soldetro.graph.PrinoVan();
			}
			else
			{
				groupGraph.emptyTopology();
			}
			if (manager == null)
			{
				manager = new com.soldetro.drawing.TSDGraphManager();
			}
			else
			{
				manager.emptyTopology();
			}
			com.soldetro.common.GraphCopyMap map = new com.soldetro.common.GraphCopyMap((com.soldetro.graph.PrinoVanManager)manager, sourceGraph, groupGraph);
			binding.SetBinding(map);
			// An empty source graph leaves the new, empty map bound and nothing copied.
			if (sourceGraph.numberOfNodes() != 0)
			{
				com.soldetro.util.TSHashMap nodeGraphs = new com.soldetro.util.TSHashMap(CountItems(groups));
				for (global::java.util.Iterator groupIt = groups.iterator(); groupIt.hasNext(); )
				{
					com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
					global::java.util.List group = (global::java.util.List)groupIt.next();
					com.soldetro.graph.TSNode groupNode = groupGraph.addNode();
					com.soldetro.drawing.TSDGraph groupDrawing = (com.soldetro.drawing.TSDGraph)manager.addGraph();
					groupDrawing.setViewability(true);
					groupDrawing.setUnderAnchorGraph(true);
					map.SetNodeForGraph(groupDrawing, groupNode);
					map.SetGraphForNode(groupNode, groupDrawing);
					// Each member is mapped to its group's drawing; a node listed in two groups
					// ends up in the later one.
					for (global::java.util.Iterator memberIt = group.iterator(); memberIt.hasNext(); )
					{
						((global::java.util.Map)nodeGraphs).put(memberIt.next(), groupDrawing);
					}
				}
				com.soldetro.common.LabelOptions options = state.GetOptions();
				for (global::java.util.Iterator nodeIt = sourceGraph.nodes().iterator(); nodeIt.hasNext(); )
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIt.next();
					com.soldetro.drawing.TSDGraph owner = (com.soldetro.drawing.TSDGraph)((global::java.util.Map)nodeGraphs).get(node);
					// Every source node must appear in some group, since its copy is added to the
					// drawing looked up here.
					com.soldetro.drawing.TSDNode nodeCopy = (com.soldetro.drawing.TSDNode)owner.addNode();
					this.CopyNodeLabels(node, nodeCopy, options, map);
					map.SetDrawingNode(node, nodeCopy);
					map.SetNodeCopy(nodeCopy, node);
				}
				for (global::java.util.Iterator edgeIt = sourceGraph.edges().iterator(); edgeIt.hasNext(); )
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIt.next();
					com.soldetro.drawing.TSDNode source = map.GetDrawingNode(edge.getSourceNode());
					com.soldetro.drawing.TSDNode target = map.GetDrawingNode(edge.getTargetNode());
					com.soldetro.drawing.TSDGraph sourceOwner = (com.soldetro.drawing.TSDGraph)source.getOwnerGraph();
					com.soldetro.drawing.TSDGraph targetOwner = (com.soldetro.drawing.TSDGraph)target.getOwnerGraph();
					// Both ends are in one group drawing, so the edge stays inside that drawing.
					if (sourceOwner == targetOwner)
					{
						// A disabled state copies every edge one to one, self-loops included.
						if (!state.IsEnabled())
						{
							com.soldetro.drawing.TSDEdge edgeCopy = (com.soldetro.drawing.TSDEdge)sourceOwner.addEdge(source, target);
							map.SetDrawingEdgeCopy(edge, edgeCopy);
							map.SetEdgeCopy(edgeCopy, edge);
						}
						else if (source != target)
						{
							// An enabled state reuses the first edge buildEdgeList returns for
							// these endpoints and adds one only when the list is empty. When it
							// lists an earlier copy, several source edges map to that one shared
							// edge.
							global::java.util.List existing = sourceOwner.buildEdgeList(source, target, true);
							com.soldetro.graph.TSEdge sharedEdge;
							if (existing.size() > 0)
							{
								sharedEdge = (com.soldetro.graph.TSEdge)existing.get(0);
							}
							else
							{
								sharedEdge = sourceOwner.addEdge(source, target);
							}
							map.SetDrawingEdgeCopy(edge, sharedEdge);
							map.SetEdgeCopy(sharedEdge, edge);
						}
						// A self-loop skipped above has no edge copy, so its labels are not copied.
						com.soldetro.drawing.TSDEdge drawingCopy = map.GetDrawingEdgeCopy(edge);
						if (drawingCopy != null)
						{
							this.CopyEdgeLabels(edge, drawingCopy, options, map);
						}
					}
					else if (source != target)
					{
						// The ends are in different groups, so the edge is lifted to the group
						// nodes of the two drawings and no labels are copied.
						source = (com.soldetro.drawing.TSDNode)map.GetNodeForGraph(sourceOwner);
						target = (com.soldetro.drawing.TSDNode)map.GetNodeForGraph(targetOwner);
						if (!state.IsEnabled())
						{
							com.soldetro.graph.TSEdge groupEdge = groupGraph.addEdge(source, target);
							map.SetDrawingEdgeCopy(edge, groupEdge);
							map.SetEdgeCopy(groupEdge, edge);
						}
						else if (source != target)
						{
							global::java.util.List existing = groupGraph.buildEdgeList(source, target, true);
							com.soldetro.graph.TSEdge sharedEdge;
							if (existing.size() > 0)
							{
								sharedEdge = (com.soldetro.graph.TSEdge)existing.get(0);
							}
							else
							{
								sharedEdge = groupGraph.addEdge(source, target);
							}
							map.SetDrawingEdgeCopy(edge, sharedEdge);
							map.SetEdgeCopy(sharedEdge, edge);
						}
					}
					((global::java.util.Map)nodeGraphs).clear();
				}
			}
		}
	}
}
