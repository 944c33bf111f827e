/*
 * Turns a tree layout specification into flat per-node and per-edge arrays, computes node sizes,
 * spacing and port offsets on them, and writes the computed coordinates back onto the drawing
 * nodes and edges. InitializeLayout must run first, because it builds nodeIndexMap and the
 * kept-edge arrays that the other methods index into. All work happens in a frame chosen by the
 * level direction (iterationLimit), so sizes and positions may be read with their axes swapped.
 * RestoreOrientation undoes that swap before node bounds and edge bends are applied. minSpacing,
 * derived from node sizes, is also the base for the small distance threshold minSpacing / 100 used
 * when classifying ports and trimming bends.
 */
#pragma warning disable 1591,626,109,169,108

namespace com.soldetro.common
{

	public partial class CompactionLayout : global::com.soldetro.common.LayoutStepBase
	{
		/// <summary>
		/// Reads the specification into the fields the other methods share. Node lists are split by
		/// kind into groups, clusters and chains. Layout nodes get dense indexes, with sizes, ranks
		/// and starting positions filled per index. Edges between adjacent ranks and self-loops are
		/// kept. Each distinct drawing edge gets its end indexes ordered by rank.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeLayout()
		{
			global::com.soldetro.common.TreeLayoutSpecification spec = (global::com.soldetro.common.TreeLayoutSpecification)(object)this.GetInput();
			global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.discardEdgeConnectors(this.GetGraph(), spec.ExtraNodes());
			// fixedConnectors is filled from both the fixed nodes and the extra nodes of the
			// specification. Later methods skip any connector found in it when they place ports or
			// clip edges.
			this.fixedConnectors = new global::com.soldetro.common.NodeSet((global::java.util.Collection)spec.FixedNodes());
			this.fixedConnectors.addAll((global::java.util.Collection)spec.ExtraNodes());
			this.distanceSolver = spec.GetTree();
			this.attributeValues = new global::com.soldetro.util.TSArrayList((global::java.util.Collection)spec.GetChildNodes());
			this.sizeCalculator = ((global::com.soldetro.common.LayoutSpecification)spec).GetSpacing();
			this.isCompactionEnabled = spec.IsVariableLevelSpacing();
			// The level direction is kept in iterationLimit and drives every orientation test
			// below. IsBalanced is kept in isConverged.
			this.iterationLimit = spec.GetLevelDirection();
			this.layoutMode = spec.GetMode();
			this.isConverged = spec.IsBalanced();
			this.compactionPhase = 1;
			// Directions 3 and 1 read the bottom margin and the others the top margin. The same
			// test decides later whether width and height are read as they are or swapped.
			if (this.iterationLimit == 3 || this.iterationLimit == 1)
			{
				this.fixedGap = (double)spec.BottomMargin();
			}
			else
			{
				this.fixedGap = (double)spec.TopMargin();
			}
			this.graph = spec.Graph();
			this.graph2 = spec.GetLayoutRoot();
			global::com.soldetro.common.NodeList sequences = new global::com.soldetro.common.NodeList();
			global::com.soldetro.common.NodeList slots = new global::com.soldetro.common.NodeList();
			global::com.soldetro.common.NodeList flaggedLists = new global::com.soldetro.common.NodeList();
			global::java.util.Iterator iterator = spec.GetNodeList().iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				// Items of any other type in the node list are ignored. Sequences with fewer than
				// two nodes, and slots that lack nodes on either side, are dropped.
				if (item is global::com.soldetro.common.NodeSequence)
				{
					global::com.soldetro.common.NodeSequence sequence = (global::com.soldetro.common.NodeSequence)item;
					if (sequence.GetNodes().size() > 1)
					{
						((global::java.util.List)sequences).add(sequence);
					}
				}
				else if (item is global::com.soldetro.common.NodeSlot)
				{
					global::com.soldetro.common.NodeSlot slot = (global::com.soldetro.common.NodeSlot)item;
					if (slot.GetLeftNodes().size() > 0 && slot.GetRightNodes().size() > 0)
					{
						((global::java.util.List)slots).add(slot);
					}
				}
				else if (item is global::com.soldetro.common.WeightedNodeList)
				{
					global::com.soldetro.common.WeightedNodeList weighted = (global::com.soldetro.common.WeightedNodeList)item;
					global::java.util.List vertices = weighted.GetNodes();
					// A weighted sequences becomes one slot per consecutive pair, all sharing its
					// weight. Lists with fewer than two nodes, or whose nodes are all pinned, add
					// nothing.
					if (vertices.size() > 1 && !this.AllPinned(vertices))
					{
						double weight = (double)weighted.GetWeight();
						global::com.soldetro.common.LayoutNode previous = (global::com.soldetro.common.LayoutNode)vertices.get(0);
						// Example: nodes A, B, C give slots A|B and B|C. previous carries the
						// right node of one slot into the left side of the next.
						global::java.util.ListIterator listIterator = vertices.listIterator(1);
						while (((global::java.util.Iterator)listIterator).hasNext())
						{
							global::com.soldetro.common.LayoutNode target = (global::com.soldetro.common.LayoutNode)(object)((global::java.util.Iterator)listIterator).next();
							global::com.soldetro.common.NodeSlot newSlot = new global::com.soldetro.common.NodeSlot();
							newSlot.SetPosition(weight);
							newSlot.AddLeftNode((global::com.soldetro.graph.TSNode)previous);
							newSlot.AddRightNode((global::com.soldetro.graph.TSNode)target);
							((global::java.util.List)slots).add(newSlot);
							previous = target;
						}
					}
				}
				else if (item is global::com.soldetro.common.FlaggedList)
				{
					global::com.soldetro.common.FlaggedList flagged = (global::com.soldetro.common.FlaggedList)item;
					if (flagged.GetEntries().size() > 1)
					{
						((global::java.util.List)flaggedLists).add(flagged);
					}
				}
			}
			// In balanced mode, each graph edge whose chain in the layout root has at least two
			// nodes also becomes a sequence, with index 0.
			if (this.isConverged)
			{
				iterator = this.graph.edges().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator.next();
					global::java.util.List chainNodes = this.graph2.GetChainNodes(edge);
					if (chainNodes.size() > 1)
					{
						global::com.soldetro.common.NodeSequence sequence = new global::com.soldetro.common.NodeSequence();
						sequence.SetIndex(0);
						sequence.SetNodes(chainNodes);
						((global::java.util.List)sequences).add(sequence);
					}
				}
			}
			this.GroupCount = ((global::java.util.List)sequences).size();
			this.Groups = new global::com.soldetro.common.NodeSequence[this.GroupCount];
			((global::java.util.List)sequences).toArray((object[])this.Groups);
			this.ClusterCount = ((global::java.util.List)slots).size();
			this.Clusters = new global::com.soldetro.common.NodeSlot[this.ClusterCount];
			((global::java.util.List)slots).toArray((object[])this.Clusters);
			this.chainCount = ((global::java.util.List)flaggedLists).size();
			// A non-null horizontalCompaction attribute adds one to chainCount. chains then has
			// one more slot than there are collected lists, and toArray leaves that last slot
			// null.
			if ((object)((global::com.soldetro.util.TSConcreteAttributedObject)this.graph).getAttributeValue("horizontalCompaction") != null)
			{
				this.chainCount++;
			}
			this.chains = new global::com.soldetro.common.FlaggedList[this.chainCount];
			((global::java.util.List)flaggedLists).toArray((object[])this.chains);
			// Unplaced nodes are listed first, in layout-root order, so they take the lowest
			// indexes.
			global::com.soldetro.common.NodeList orderedNodes = new global::com.soldetro.common.NodeList();
			global::java.util.Iterator nodeIterator = this.graph2.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)nodeIterator.next();
				if (!node.IsPlaced())
				{
					((global::java.util.List)orderedNodes).add(node);
				}
			}
			// Placed nodes follow run by run. A walk starts at each placed node whose in-edge
			// source is unplaced and follows out-edges while the nodes stay placed. Example: U,
			// then placed P1 and P2, then V appends P1 and P2 in path order.
			nodeIterator = this.graph2.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)nodeIterator.next();
				if (node.IsPlaced() && !((global::com.soldetro.common.LayoutNode)(object)node.inEdge().getSourceNode()).IsPlaced())
				{
					global::com.soldetro.common.LayoutNode chainNode = node;
					while (chainNode.IsPlaced())
					{
						((global::java.util.List)orderedNodes).add(chainNode);
						chainNode = (global::com.soldetro.common.LayoutNode)(object)chainNode.outEdge().getTargetNode();
					}
				}
			}
			// nodeCount is the layout root's node count, and every per-node array is sized by it.
			this.nodeCount = this.graph2.numberOfNodes();
			this.nodeWidths = new double[this.nodeCount];
			this.heights = new double[this.nodeCount];
			this.nodePositions = new double[this.nodeCount];
			this.nodeRank = new int[this.nodeCount];
			this.alternateOrder = new bool[this.nodeCount];
			this.layoutNodes = new global::com.soldetro.common.LayoutNode[this.nodeCount];
			((global::java.util.List)orderedNodes).toArray((object[])this.layoutNodes);
			this.nodeIndexMap = new global::com.soldetro.util.TSHashMap(this.layoutNodes.Length);
			int nodeIndex = 0;
			global::java.util.Iterator iterator3 = ((global::java.util.List)orderedNodes).iterator();
			while (iterator3.hasNext())
			{
				global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)iterator3.next();
				this.nodeIndexMap.put(node, new global::java.lang.Integer(nodeIndex));
				// Placed nodes take no room. In the other directions, width and height are
				// swapped, so nodeWidths always measures along the same axis that nodePositions
				// uses.
				if (node.IsPlaced())
				{
					this.nodeWidths[nodeIndex] = 0.0;
					this.heights[nodeIndex] = 0.0;
				}
				else if (this.iterationLimit == 3 || this.iterationLimit == 1)
				{
					this.nodeWidths[nodeIndex] = (double)node.GetDrawingNode().getLocalWidth();
					this.heights[nodeIndex] = (double)node.GetDrawingNode().getLocalHeight();
				}
				else
				{
					this.nodeWidths[nodeIndex] = (double)node.GetDrawingNode().getLocalHeight();
					this.heights[nodeIndex] = (double)node.GetDrawingNode().getLocalWidth();
				}
				this.nodeRank[nodeIndex] = node.GetRank();
				nodeIndex++;
			}
			// Balanced mode starts from the drawing. Each unplaced node takes its current center
			// on the position axis. The chain nodes of each edge take the midpoint of that edge's
			// end centers. Example: end centers at 10 and 50 put every chain node of the edge at
			// 30.
			if (this.isConverged)
			{
				iterator3 = this.graph2.nodes().iterator();
				while (iterator3.hasNext())
				{
					global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)iterator3.next();
					if (!node.IsPlaced())
					{
						global::com.soldetro.drawing.TSDNode drawingNode = node.GetDrawingNode();
						if (this.iterationLimit == 3 || this.iterationLimit == 1)
						{
							this.nodePositions[((global::java.lang.Integer)this.nodeIndexMap.get((object)node)).intValue()] = (double)drawingNode.getLocalCenterX();
						}
						else
						{
							this.nodePositions[((global::java.lang.Integer)this.nodeIndexMap.get((object)node)).intValue()] = (double)drawingNode.getLocalCenterY();
						}
					}
				}
				iterator3 = this.graph.edges().iterator();
				while (iterator3.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)iterator3.next();
					double center;
					if (this.iterationLimit == 3 || this.iterationLimit == 1)
					{
						center = (double)((((global::com.soldetro.drawing.TSDNode)(object)edge.getSourceNode()).getLocalCenterX() + ((global::com.soldetro.drawing.TSDNode)(object)edge.getTargetNode()).getLocalCenterX()) / 2.0);
					}
					else
					{
						center = (double)((((global::com.soldetro.drawing.TSDNode)(object)edge.getSourceNode()).getLocalCenterY() + ((global::com.soldetro.drawing.TSDNode)(object)edge.getTargetNode()).getLocalCenterY()) / 2.0);
					}
					global::java.util.Iterator chainIterator = this.graph2.GetChainNodes(edge).iterator();
					while (chainIterator.hasNext())
					{
						global::com.soldetro.common.LayoutNode chainNode = (global::com.soldetro.common.LayoutNode)chainIterator.next();
						this.nodePositions[((global::java.lang.Integer)this.nodeIndexMap.get((object)chainNode)).intValue()] = center;
					}
				}
			}
			else
			{
				// Otherwise, a node's position is just its place within its layer: 0, 1, 2 and so
				// on in layer order.
				for (int i = 0; i < this.graph2.GetLayerCount(); i++)
				{
					double position = 0.0;
					global::java.util.Iterator layerIterator = this.graph2.GetLayer(i).iterator();
					while (layerIterator.hasNext())
					{
						global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)layerIterator.next();
						this.nodePositions[((global::java.lang.Integer)this.nodeIndexMap.get((object)node)).intValue()] = position;
						position = position + 1.0;
					}
				}
			}
			this.edgeCount = this.graph2.numberOfEdges();
			this.layoutEdges = new global::com.soldetro.common.PortedEdge[this.edgeCount];
			this.edgeSourceIndex = new int[this.edgeCount];
			this.edgeTargetIndex = new int[this.edgeCount];
			this.leftOffsets = new global::com.soldetro.drawing.geometry.TSPoint[this.edgeCount];
			this.rightOffsets = new global::com.soldetro.drawing.geometry.TSPoint[this.edgeCount];
			this.leftCorners = new global::com.soldetro.drawing.geometry.TSPoint[this.edgeCount];
			this.centerPoints = new global::com.soldetro.drawing.geometry.TSPoint[this.edgeCount];
			this.hasSourcePoint = new bool[this.edgeCount];
			this.hasTargetPoint = new bool[this.edgeCount];
			this.edgeHasClip = new bool[this.edgeCount];
			int kept = 0;
			global::java.util.Iterator edgeIterator = this.graph2.edges().iterator();
			while (edgeIterator.hasNext())
			{
				global::com.soldetro.common.PortedEdge edge = (global::com.soldetro.common.PortedEdge)edgeIterator.next();
				int source = ((global::java.lang.Integer)this.nodeIndexMap.get((object)edge.getSourceNode())).intValue();
				int target = ((global::java.lang.Integer)this.nodeIndexMap.get((object)edge.getTargetNode())).intValue();
				// Only edges that go down exactly one rank, such as rank 2 to 3, or loop on one
				// node are kept. edgeCount becomes the kept count, but the per-edge arrays keep
				// their full length, so edge loops must stop at edgeCount.
				if (this.nodeRank[target] - this.nodeRank[source] == 1 || source == target)
				{
					this.layoutEdges[kept] = edge;
					this.edgeSourceIndex[kept] = source;
					this.edgeTargetIndex[kept] = target;
					kept++;
				}
			}
			this.edgeCount = kept;
			// Each nodeCoordinates row holds center x, center y, width and height. Only width and
			// height are filled here, taken from the first RealNodeCount layout indexes.
			this.RealNodeCount = this.graph.numberOfNodes();
			this.boxStride = this.graph.numberOfEdges();
			this.nodeCoordinates = new double[this.RealNodeCount][];
			this.edgeEndpoints = new int[this.boxStride][];
			this.edges2 = new global::com.soldetro.drawing.TSDEdge[this.boxStride];
			this.edgeForward = new bool[this.boxStride];
			this.edgeRoutes = new global::com.soldetro.drawing.geometry.TSPoint[this.boxStride][];
			for (int j = 0; j < this.RealNodeCount; j++)
			{
				this.nodeCoordinates[j] = new double[4];
				this.nodeCoordinates[j][2] = this.nodeWidths[j];
				this.nodeCoordinates[j][3] = this.heights[j];
			}
			for (int k = 0; k < this.boxStride; k++)
			{
				this.edgeEndpoints[k] = new int[2];
			}
			// Layout edges that return the same drawing edge are counted once. drawingEdgeIndex
			// therefore counts distinct drawing edges and indexes edges2, edgeEndpoints and
			// edgeForward.
			global::com.soldetro.common.NodeSet set = new global::com.soldetro.common.NodeSet(this.graph2.numberOfEdges());
			int drawingEdgeIndex = 0;
			global::java.util.Iterator iterator5 = this.graph2.edges().iterator();
			while (iterator5.hasNext())
			{
				global::com.soldetro.common.PortedEdge edge = (global::com.soldetro.common.PortedEdge)iterator5.next();
				global::com.soldetro.drawing.TSDEdge drawingEdge = edge.DrawingEdge();
				if (((global::java.util.Set)set).add(drawingEdge))
				{
					global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)(object)drawingEdge.getSourceNode();
					global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)(object)drawingEdge.getTargetNode();
					int source = ((global::java.lang.Integer)this.nodeIndexMap.get((object)this.graph2.GetNode(sourceNode))).intValue();
					int target = ((global::java.lang.Integer)this.nodeIndexMap.get((object)this.graph2.GetNode(targetNode))).intValue();
					// The lower-rank end is listed first, and edgeForward records whether it is
					// the drawing edge's own source. Example: source rank 4 and target rank 2 give
					// endpoints (target, source) with edgeForward false. Equal ranks count as
					// forward.
					if (this.nodeRank[source] <= this.nodeRank[target])
					{
						this.edgeEndpoints[drawingEdgeIndex][0] = source;
						this.edgeEndpoints[drawingEdgeIndex][1] = target;
						this.edgeForward[drawingEdgeIndex] = true;
					}
					else
					{
						this.edgeEndpoints[drawingEdgeIndex][0] = target;
						this.edgeEndpoints[drawingEdgeIndex][1] = source;
						this.edgeForward[drawingEdgeIndex] = false;
					}
					this.edges2[drawingEdgeIndex] = drawingEdge;
					drawingEdgeIndex++;
				}
			}
			((global::java.util.Set)set).clear();
		}

		/// <summary>
		/// Returns true when AllPinned accepts every node of the given layer.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool IsGroupFixed(int layer)
		{
			return this.AllPinned((global::java.util.List)this.graph2.GetLayer(layer));
		}

		/// <summary>
		/// Places the ports of each kept edge on the sides of its end nodes. For an end with a
		/// movable connector, the connector's offset is clamped into the node box and, unless the
		/// edge is a self-loop or the offset is near the center, assigned to a side region. The
		/// offset is then rewritten onto that side, and the edge is added to the node's per-side
		/// lists, which are spread out at the end.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AssignBendSides()
		{
			global::java.util.List[] leftSidePorts = new global::java.util.List[this.nodeCount];
			global::java.util.List[] rightSidePorts = new global::java.util.List[this.nodeCount];
			this.leftNeighbors = new global::java.util.List[this.nodeCount];
			this.rightNeighbors = new global::java.util.List[this.nodeCount];
			this.incomingLists = new global::java.util.List[this.nodeCount];
			this.lowerLists = new global::java.util.List[this.nodeCount];
			this.predecessorLists = new global::java.util.List[this.nodeCount];
			this.lowerNeighbors = new global::java.util.List[this.nodeCount];
			for (int i = 0; i < this.nodeCount; i++)
			{
				leftSidePorts[i] = new global::com.soldetro.common.NodeList();
				rightSidePorts[i] = new global::com.soldetro.common.NodeList();
				this.leftNeighbors[i] = new global::com.soldetro.common.NodeList();
				this.rightNeighbors[i] = new global::com.soldetro.common.NodeList();
				this.incomingLists[i] = new global::com.soldetro.common.NodeList();
				this.lowerLists[i] = new global::com.soldetro.common.NodeList();
				this.predecessorLists[i] = new global::com.soldetro.common.NodeList();
				this.lowerNeighbors[i] = new global::com.soldetro.common.NodeList();
				this.alternateOrder[i] = false;
			}
			this.IsFixed = new bool[this.edgeCount];
			this.IsPinned = new bool[this.edgeCount];
			this.IsLowerSource = new bool[this.edgeCount];
			this.IsLowerTarget = new bool[this.edgeCount];
			for (int j = 0; j < this.edgeCount; j++)
			{
				this.IsFixed[j] = false;
				this.IsPinned[j] = false;
				this.IsLowerSource[j] = false;
				this.IsLowerTarget[j] = false;
			}
			for (int k = 0; k < this.edgeCount; k++)
			{
				global::com.soldetro.common.PortedEdge edge = this.layoutEdges[k];
				global::com.soldetro.drawing.TSDEdge drawingEdge = edge.DrawingEdge();
				global::com.soldetro.drawing.TSConnector sourceConnector;
				global::com.soldetro.drawing.TSConnector targetConnector;
				// For a marked edge, the drawing target connector is used at the layout source
				// end, and the drawing source connector at the layout target end.
				if (edge.IsMarked())
				{
					sourceConnector = drawingEdge.getTargetConnector();
					targetConnector = drawingEdge.getSourceConnector();
				}
				else
				{
					sourceConnector = drawingEdge.getSourceConnector();
					targetConnector = drawingEdge.getTargetConnector();
				}
				this.hasSourcePoint[k] = false;
				this.hasTargetPoint[k] = false;
				this.edgeHasClip[k] = false;
				this.leftOffsets[k] = new global::com.soldetro.drawing.geometry.TSPoint(0.0, 0.0);
				// alternateOrder marks nodes that have at least one movable port. ApplyEdgePaths
				// later uses this mark to decide whether it clips an end itself.
				if (!((global::com.soldetro.common.LayoutNode)(object)edge.getSourceNode()).IsPlaced() && (object)sourceConnector != null && !this.fixedConnectors.contains((object)sourceConnector))
				{
					this.alternateOrder[this.edgeSourceIndex[k]] = true;
					global::com.soldetro.drawing.geometry.TSPoint offset = this.GetPortOffset(sourceConnector);
					double x = (double)offset.getX();
					double y = (double)offset.getY();
					// Clamping keeps the offset inside the node box. Example: half-width 20 with x
					// = 35 gives x = 20.
					double halfWidth = this.nodeWidths[this.edgeSourceIndex[k]] / 2.0;
					double halfHeight = this.heights[this.edgeSourceIndex[k]] / 2.0;
					if (x < -halfWidth)
					{
						x = -halfWidth;
					}
					else if (halfWidth < x)
					{
						x = halfWidth;
					}
					if (y < -halfHeight)
					{
						y = -halfHeight;
					}
					else if (halfHeight < y)
					{
						y = halfHeight;
					}
					if ((object)edge.getSourceNode() != (object)edge.getTargetNode())
					{
						int node = ((global::java.lang.Integer)this.nodeIndexMap.get((object)edge.getSourceNode())).intValue();
						// Offsets within minSpacing / 100 of the center on both axes stay
						// unclassified and keep their clamped value.
						if (global::java.lang.Math.abs(x) > this.minSpacing / 100.0 || global::java.lang.Math.abs(y) > this.minSpacing / 100.0)
						{
							// Outside the left and right side regions, only negative-y ports are
							// classified. A source port in the positive-y region keeps its clamped
							// offset and joins no list.
							if (x < 0.0)
							{
								// The two diagonals, shifted by halfHeight - halfWidth, split the box into
								// side regions. Example: half-width 20 and half-height 10 with
								// offset (-15, 2) give -13 < -10 and -17 <= -10, so the port goes
								// on the left side and snaps to x = -20.
								if (x + y < halfHeight - halfWidth && x - y <= halfHeight - halfWidth)
								{
									leftSidePorts[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
									this.IsFixed[k] = true;
									x = -halfWidth;
								}
								else if (x - y > halfHeight - halfWidth && y < 0.0)
								{
									// The corner keeps the real x, and the offset becomes
									// (-halfWidth, -x). Example: with half-width 20 and
									// half-height 10, offset (-5, -9) fails the side test because
									// 4 is not <= -10, passes this test, and stores corner (-5,
									// -10) and offset (-20, 5).
									this.leftNeighbors[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
									this.incomingLists[node].add(new global::java.lang.Integer(k));
									this.IsFixed[k] = true;
									this.leftCorners[k] = new global::com.soldetro.drawing.geometry.TSPoint(x, -halfHeight);
									y = -x;
									x = -halfWidth;
								}
							}
							else if (halfWidth - halfHeight < x - y && halfWidth - halfHeight <= x + y)
							{
								// The right side region mirrors the left one. Example: with
								// half-width 20 and half-height 10, offset (15, 2) gives 13 > 10
								// and 17 >= 10, so the port snaps to x = 20.
								rightSidePorts[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
								this.IsLowerSource[k] = true;
								x = halfWidth;
							}
							else if (halfWidth - halfHeight > x + y && y < 0.0)
							{
								// Example: (5, -9) with half-width 20 and half-height 10 fails the
								// right-side test because -4 < 10, then passes this test. It
								// stores corner (5, -10) and offset (20, 5).
								this.leftNeighbors[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
								this.predecessorLists[node].add(new global::java.lang.Integer(k));
								this.IsLowerSource[k] = true;
								this.leftCorners[k] = new global::com.soldetro.drawing.geometry.TSPoint(x, -halfHeight);
								y = x;
								x = halfWidth;
							}
						}
					}
					this.leftOffsets[k].setLocation(x, y);
					this.hasSourcePoint[k] = true;
					this.edgeHasClip[k] = true;
				}
				this.rightOffsets[k] = new global::com.soldetro.drawing.geometry.TSPoint(0.0, 0.0);
				// Target ends follow the same steps mirrored in y. Only positive-y ports outside
				// the side regions are classified, and corners go to centerPoints at y =
				// halfHeight. The strict and non-strict diagonal comparisons trade places relative
				// to the source tests.
				if (!((global::com.soldetro.common.LayoutNode)(object)edge.getTargetNode()).IsPlaced() && (object)targetConnector != null && !this.fixedConnectors.contains((object)targetConnector))
				{
					this.alternateOrder[this.edgeTargetIndex[k]] = true;
					global::com.soldetro.drawing.geometry.TSPoint offset = this.GetPortOffset(targetConnector);
					double x = (double)offset.getX();
					double y = (double)offset.getY();
					double halfWidth = this.nodeWidths[this.edgeTargetIndex[k]] / 2.0;
					double halfHeight = this.heights[this.edgeTargetIndex[k]] / 2.0;
					if (x < -halfWidth)
					{
						x = -halfWidth;
					}
					else if (halfWidth < x)
					{
						x = halfWidth;
					}
					if (y < -halfHeight)
					{
						y = -halfHeight;
					}
					else if (halfHeight < y)
					{
						y = halfHeight;
					}
					if ((object)edge.getSourceNode() != (object)edge.getTargetNode())
					{
						int node = ((global::java.lang.Integer)this.nodeIndexMap.get((object)edge.getTargetNode())).intValue();
						if (global::java.lang.Math.abs(x) > this.minSpacing / 100.0 || global::java.lang.Math.abs(y) > this.minSpacing / 100.0)
						{
							if (x < 0.0)
							{
								if (x + y <= halfHeight - halfWidth && x - y < halfHeight - halfWidth)
								{
									leftSidePorts[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
									this.IsPinned[k] = true;
									x = -halfWidth;
								}
								else if (x + y > halfHeight - halfWidth && y > 0.0)
								{
									// Example: target offset (-5, 9) with half-width 20 and
									// half-height 10 fails the left-side test because 4 > -10.
									// Here it stores corner (-5, 10) and offset (-20, -5).
									this.rightNeighbors[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
									this.lowerLists[node].add(new global::java.lang.Integer(k));
									this.IsPinned[k] = true;
									this.centerPoints[k] = new global::com.soldetro.drawing.geometry.TSPoint(x, halfHeight);
									y = x;
									x = -halfWidth;
								}
							}
							else if (halfWidth - halfHeight <= x - y && x + y > halfWidth - halfHeight)
							{
								rightSidePorts[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
								this.IsLowerTarget[k] = true;
								x = halfWidth;
							}
							else if (halfWidth - halfHeight > x - y && y > 0.0)
							{
								// Example: (5, 9) fails the right-side test because -4 < 10, then
								// passes this test. It stores corner (5, 10) and offset (20, -5).
								this.rightNeighbors[node].add(new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
								this.lowerNeighbors[node].add(new global::java.lang.Integer(k));
								this.IsLowerTarget[k] = true;
								this.centerPoints[k] = new global::com.soldetro.drawing.geometry.TSPoint(x, halfHeight);
								y = -x;
								x = halfWidth;
							}
						}
					}
					this.rightOffsets[k].setLocation(x, y);
					this.hasTargetPoint[k] = true;
					this.edgeHasClip[k] = true;
				}
				// For a self-loop, the offsets are swapped so that leftOffsets holds the smaller
				// x. Example: source 8 and target -8 end up as left -8 and right 8.
				if ((object)edge.getSourceNode() == (object)edge.getTargetNode() && this.rightOffsets[k].getX() < this.leftOffsets[k].getX())
				{
					global::com.soldetro.drawing.geometry.TSPoint swapped = this.rightOffsets[k];
					this.rightOffsets[k] = this.leftOffsets[k];
					this.leftOffsets[k] = swapped;
				}
			}
			// Once every edge is classified, each node's four lists are spread along their sides,
			// each ordered by its own comparator. The side lists use the node height, and the
			// neighbor lists use the node width with -1 or 1 giving the side.
			global::com.soldetro.common.ReversePointOrderComparator reverseOrder = new global::com.soldetro.common.ReversePointOrderComparator(this);
			global::com.soldetro.common.PointOrderComparator pointOrder = new global::com.soldetro.common.PointOrderComparator(this);
			global::com.soldetro.common.MirroredOffsetComparator mirroredOffsetOrder = new global::com.soldetro.common.MirroredOffsetComparator(this);
			global::com.soldetro.common.OffsetPointOrderComparator offsetPointOrder = new global::com.soldetro.common.OffsetPointOrderComparator(this);
			for (int l = 0; l < this.nodeCount; l++)
			{
				this.SpreadPortsVertically(this.heights[l], leftSidePorts[l], (global::java.util.Comparator)reverseOrder);
				this.SpreadPortsVertically(this.heights[l], rightSidePorts[l], (global::java.util.Comparator)pointOrder);
				this.SpreadPortsHorizontally(-1, this.nodeWidths[l], this.leftNeighbors[l], (global::java.util.Comparator)mirroredOffsetOrder);
				this.SpreadPortsHorizontally(1, this.nodeWidths[l], this.rightNeighbors[l], (global::java.util.Comparator)offsetPointOrder);
			}
		}

		/// <summary>
		/// Chooses the bend side of each self-loop from the sum of its two port y offsets. Other
		/// edges keep side 0, the array default. Example: with minSpacing 10 the cutoff is -0.1. y
		/// offsets -6 and 2 sum to -4, giving side 0 and isAboveBendNode. A sum of 0 gives side 1.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ClassifyBends()
		{
			this.bendSides = new int[this.edgeCount];
			this.isAboveBendNode = new bool[this.nodeCount];
			this.isBelowBendNode = new bool[this.nodeCount];
			for (int i = 0; i < this.nodeCount; i++)
			{
				this.isAboveBendNode[i] = false;
				this.isBelowBendNode[i] = false;
			}
			for (int j = 0; j < this.edgeCount; j++)
			{
				int source = this.edgeSourceIndex[j];
				int target = this.edgeTargetIndex[j];
				if (source == target)
				{
					if (this.leftOffsets[j].getY() + this.rightOffsets[j].getY() < -this.minSpacing / 100.0)
					{
						this.bendSides[j] = 0;
						this.isAboveBendNode[source] = true;
					}
					else
					{
						this.bendSides[j] = 1;
						this.isBelowBendNode[source] = true;
					}
				}
			}
		}

		/// <summary>
		/// Directions 1 and 3 set IsHorizontal, and 0 and 1 set isCompacted. Values outside 0 to 3
		/// count as horizontal and not compacted.
		/// </summary>
		private void SetOrientationFlags()
		{
			this.IsHorizontal = !(this.iterationLimit == 0 || this.iterationLimit == 2);
			this.isCompacted = this.iterationLimit == 1 || this.iterationLimit == 0;
		}

		/// <summary>
		/// Derives minSpacing from the nodes that are not fixed. It averages the smaller of the
		/// minimum width and height with the smaller of the mean width and height. Example: widths
		/// 40 and 60 with heights 20 and 30 give 20 and 25, so minSpacing is 22.5. The loop relies
		/// on layoutNodes and nodeCoordinates sharing row order.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeUnitSize()
		{
			int freeCount = 0;
			double minWidth = double.MaxValue;
			double maxWidth = 0.0;
			double minHeight = double.MaxValue;
			double maxHeight = 0.0;
			double meanWidth = 0.0;
			double meanHeight = 0.0;
			for (int i = 0; i < this.RealNodeCount; i++)
			{
				if (!this.layoutNodes[i].IsFixed())
				{
					minWidth = global::java.lang.Math.min(minWidth, this.nodeCoordinates[i][2]);
					maxWidth = global::java.lang.Math.max(maxWidth, this.nodeCoordinates[i][2]);
					minHeight = global::java.lang.Math.min(minHeight, this.nodeCoordinates[i][3]);
					maxHeight = global::java.lang.Math.max(maxHeight, this.nodeCoordinates[i][3]);
					meanWidth += this.nodeCoordinates[i][2];
					meanHeight += this.nodeCoordinates[i][3];
					freeCount++;
				}
			}
			// If every node is fixed, freeCount stays 0 and the averages stay 0 instead of dividing by
			// zero.
			if (freeCount > 0)
			{
				meanWidth /= (double)freeCount;
				meanHeight /= (double)freeCount;
			}
			this.minSpacing = (global::java.lang.Math.min(minWidth, minHeight) + global::java.lang.Math.min(meanWidth, meanHeight)) / 2.0;
			double epsilon = 1.0;
			// Halves epsilon until subtracting half of it from 1.0 no longer changes the result. This
			// leaves a power of two near the double precision limit, so 100 * epsilon is a tiny
			// cutoff below which minSpacing is treated as zero-sized and replaced by 1.0.
			while (1.0 - epsilon / 2.0 < 1.0)
			{
				epsilon /= 2.0;
			}
			if (this.minSpacing < 100.0 * epsilon)
			{
				this.minSpacing = 1.0;
			}
			// fixedGap becomes the largest of its margin value, GetSpacing() and minSpacing / 100.
			// Example: margin 5, spacing 10 and minSpacing 22.5 give 10.
			this.fixedGap = global::java.lang.Math.max(this.fixedGap, global::java.lang.Math.max(this.GetSpacing(), this.minSpacing / 100.0));
			// averageWidth is the mean width of the non-fixed nodes, or 0 when there are none.
			this.averageWidth = meanWidth;
		}

		/// <summary>
		/// Maps nodeCoordinates and edgeRoutes back to the drawing frame, then writes them to the
		/// drawing. Negation comes before swapping. For direction 2, (3, 5) becomes (3, -5) and
		/// then (-5, 3). Direction 0 gives (5, 3), and any direction other than 0, 1 or 2 gives (3,
		/// -5). Width and height swap with the axes but are never negated.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RestoreOrientation()
		{
			int swapAxes = 0;
			// negateY = 1 means y is negated, and swapAxes = 1 means x and y are swapped. Direction 1
			// keeps both, 0 only swaps, 2 negates then swaps, and any other value only negates.
			int negateY = 1;
			if (this.iterationLimit == 1)
			{
				negateY = 0;
			}
			else if (this.iterationLimit == 0)
			{
				swapAxes = 1;
				negateY = 0;
			}
			else if (this.iterationLimit == 2)
			{
				swapAxes = 1;
			}
			if (negateY == 1)
			{
				for (int i = 0; i < this.RealNodeCount; i++)
				{
					this.nodeCoordinates[i][1] = -this.nodeCoordinates[i][1];
				}
				for (int j = 0; j < this.boxStride; j++)
				{
					// Every edgeRoutes row must be filled before this runs, since each row's
					// length is read.
					for (int k = 0; k < this.edgeRoutes[j].Length; k++)
					{
						this.edgeRoutes[j][k].setY(-this.edgeRoutes[j][k].getY());
					}
				}
			}
			if (swapAxes == 1)
			{
				for (int l = 0; l < this.RealNodeCount; l++)
				{
					double centerX = this.nodeCoordinates[l][0];
					this.nodeCoordinates[l][0] = this.nodeCoordinates[l][1];
					this.nodeCoordinates[l][1] = centerX;
					double width = this.nodeCoordinates[l][2];
					this.nodeCoordinates[l][2] = this.nodeCoordinates[l][3];
					this.nodeCoordinates[l][3] = width;
				}
				for (int m = 0; m < this.boxStride; m++)
				{
					for (int n = 0; n < this.edgeRoutes[m].Length; n++)
					{
						double x = (double)this.edgeRoutes[m][n].getX();
						this.edgeRoutes[m][n].setX(this.edgeRoutes[m][n].getY());
						this.edgeRoutes[m][n].setY(x);
					}
				}
			}
			// Bounds go first, because edge clipping intersects the end nodes' shapes at their new
			// centers.
			this.ApplyNodeBounds();
			this.ApplyEdgePaths();
		}

		/// <summary>
		/// Centers each drawing node on its row's x and y, using the node's own local size rather
		/// than the row's width and height columns. Rows are matched to graph.nodes() by iteration
		/// position.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyNodeBounds()
		{
			int nodeIndex = 0;
			global::java.util.Iterator iterator = this.graph.nodes().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				global::com.soldetro.drawing.geometry.TSConstSize localSize = node.getLocalSize();
				node.setLocalBoundsInternal(this.nodeCoordinates[nodeIndex][0] - localSize.getWidth() / 2.0, this.nodeCoordinates[nodeIndex][1] - localSize.getHeight() / 2.0, this.nodeCoordinates[nodeIndex][0] + localSize.getWidth() / 2.0, this.nodeCoordinates[nodeIndex][1] + localSize.getHeight() / 2.0);
				nodeIndex++;
			}
		}

		/// <summary>
		/// Replaces each drawing edge's bends with the interior points of its route. Between
		/// different ranks, an end is clipped here against the node shape along the first or last
		/// route segment when its node has a movable port and its connector is absent or fixed with
		/// degree 1. Other ends go to adjustClipping after the bends are added.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyEdgePaths()
		{
			for (int i = 0; i < this.boxStride; i++)
			{
				global::com.soldetro.drawing.TSDEdge edge = this.edges2[i];
				edge.discardAllPathNodes();
				int pointCount = this.edgeRoutes[i].Length;
				int firstBend = 1;
				int lastBend = pointCount - 2;
				global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)(object)edge.getSourceNode();
				global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)(object)edge.getTargetNode();
				int adjustSource = 1;
				int adjustTarget = 1;
				global::com.soldetro.drawing.TSConnector connector;
				global::com.soldetro.drawing.geometry.TSConstPoint clipPoint;
				if (this.graph2.GetNode(sourceNode).GetRank() != this.graph2.GetNode(targetNode).GetRank())
				{
					if (this.alternateOrder[((global::java.lang.Integer)this.nodeIndexMap.get((object)this.graph2.GetNode(sourceNode))).intValue()])
					{
						connector = edge.getSourceConnector();
						// The clip point is set as the edge's clipping when there is no connector;
						// otherwise it becomes the connector's center.
						if ((object)connector == null || this.fixedConnectors.contains((object)connector) && connector.degree() == 1)
						{
							clipPoint = sourceNode.getShape().intersection(this.edgeRoutes[i][0].getX(), this.edgeRoutes[i][0].getY(), this.edgeRoutes[i][1].getX(), this.edgeRoutes[i][1].getY(), sourceNode.getLocalCenterX(), sourceNode.getLocalCenterY(), sourceNode.getLocalWidth(), sourceNode.getLocalHeight());
							if ((object)clipPoint != null)
							{
								if ((object)connector == null)
								{
									edge.setLocalSourceClipping(clipPoint, true);
								}
								else
								{
									connector.setLocalCenter(clipPoint);
								}
								// A clip point within minSpacing / 100 of route point 1 makes that
								// point skipped as a bend. Example: a 5-point route normally gives
								// bends 1 to 3; with this, 2 to 3.
								if (clipPoint.distance((global::com.soldetro.drawing.geometry.TSConstPoint)this.edgeRoutes[i][1]) < this.minSpacing / 100.0)
								{
									firstBend = 2;
								}
							}
							// The source end is excluded from adjustClipping whether or not an
							// intersection was found.
							adjustSource = 0;
						}
					}
					if (this.alternateOrder[((global::java.lang.Integer)this.nodeIndexMap.get((object)this.graph2.GetNode(targetNode))).intValue()])
					{
						connector = edge.getTargetConnector();
						if ((object)connector == null || this.fixedConnectors.contains((object)connector) && connector.degree() == 1)
						{
							clipPoint = targetNode.getShape().intersection(this.edgeRoutes[i][pointCount - 1].getX(), this.edgeRoutes[i][pointCount - 1].getY(), this.edgeRoutes[i][pointCount - 2].getX(), this.edgeRoutes[i][pointCount - 2].getY(), targetNode.getLocalCenterX(), targetNode.getLocalCenterY(), targetNode.getLocalWidth(), targetNode.getLocalHeight());
							if ((object)clipPoint != null)
							{
								if ((object)connector == null)
								{
									edge.setLocalTargetClipping(clipPoint, true);
								}
								else
								{
									connector.setLocalCenter(clipPoint);
								}
								// This mirrors the source case: the last interior point is
								// dropped, and the target end is excluded from adjustClipping only
								// after a hit.
								if (clipPoint.distance((global::com.soldetro.drawing.geometry.TSConstPoint)this.edgeRoutes[i][pointCount - 2]) < this.minSpacing / 100.0)
								{
									lastBend = pointCount - 3;
								}
								adjustTarget = 0;
							}
						}
					}
				}
				global::com.soldetro.drawing.TSPEdge outEdge = edge.getSourceEdge();
				// The route's first and last points are the end points. Only indexes firstBend..lastBend
				// become bends, each inserted after the previous path edge so the order is kept.
				for (int j = firstBend; j <= lastBend; j++)
				{
					global::com.soldetro.drawing.TSPNode pathNode = edge.addPathNode(outEdge, new global::com.soldetro.drawing.geometry.TSPoint(this.edgeRoutes[i][j].getX(), this.edgeRoutes[i][j].getY()));
					outEdge = pathNode.getOutEdge();
				}
				// The boolean passed matches the end: true with the source check, false with the
				// target check.
				if (adjustSource != 0)
				{
					global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.adjustClipping(edge, true, this.fixedConnectors, true);
				}
				if (adjustTarget != 0)
				{
					global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.adjustClipping(edge, false, this.fixedConnectors, true);
				}
			}
		}

		/// <summary>
		/// Numbers each ring's nodes by position and records in centerEdgeIndex the last node, in
		/// that order, whose index is below RealNodeCount; if no node qualifies, the entry stays 0.
		/// When not balanced, each ring is then packed with minSpacing gaps and centered on 0.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CompactChains()
		{
			this.nodeOrder = new int[this.nodeCount];
			this.centerEdgeIndex = new int[this.groupCount];
			for (int ring = 0; ring < this.groupCount; ring++)
			{
				// indexSort is given the ring's node indexes with nodePositions as keys. nodeOrder
				// then follows the resulting array order, starting at 0 in each ring.
				this.quickSorter.indexSort(this.Rings[ring].Length, this.Rings[ring], this.nodePositions);
				int order = 0;
				for (int i = 0; i < this.Rings[ring].Length; i++)
				{
					int node = this.Rings[ring][i];
					this.nodeOrder[node] = order;
					order++;
					if (node < this.RealNodeCount)
					{
						this.centerEdgeIndex[ring] = node;
					}
				}
			}
			if (!this.isConverged)
			{
				for (int ring = 0; ring < this.groupCount; ring++)
				{
					int ringSize = this.Rings[ring].Length;
					// Empty rings are skipped, which also keeps the mean from dividing by zero.
					if (ringSize != 0)
					{
						for (int j = 1; j < ringSize; j++)
						{
							int node = this.Rings[ring][j];
							int previous = this.Rings[ring][j - 1];
							// Example: widths 10 and 20 with minSpacing 5 put the second node 15 +
							// 5 = 20 after the first. The mean lies 10 after the first, so the
							// nodes end at -10 and 10. Subtracting the mean cancels the first
							// node's starting value.
							this.nodePositions[node] = this.nodePositions[previous] + (this.nodeWidths[previous] + this.nodeWidths[node]) / 2.0 + this.minSpacing;
						}
						double mean = 0.0;
						for (int k = 0; k < ringSize; k++)
						{
							mean += this.nodePositions[this.Rings[ring][k]];
						}
						mean /= (double)ringSize;
						for (int l = 0; l < ringSize; l++)
						{
							this.nodePositions[this.Rings[ring][l]] -= mean;
						}
					}
				}
			}
		}
	}

}
