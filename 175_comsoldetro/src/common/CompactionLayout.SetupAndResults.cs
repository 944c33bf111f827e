#pragma warning disable 1591,626,109,169,108

namespace com.soldetro.common
{

	public partial class CompactionLayout : global::com.soldetro.common.LayoutStepBase
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeLayout()
		{
			global::com.soldetro.common.TreeLayoutSpecification spec = (global::com.soldetro.common.TreeLayoutSpecification)(object)this.e();
			global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.discardEdgeConnectors(this.GetGraph(), spec.ExtraNodes());
			this.fixedConnectors = new global::com.soldetro.common.NodeSet((global::java.util.Collection)spec.FixedNodes());
			this.fixedConnectors.addAll((global::java.util.Collection)spec.ExtraNodes());
			this.distanceSolver = spec.GetTree();
			this.attributeValues = new global::com.soldetro.util.TSArrayList((global::java.util.Collection)spec.GetChildNodes());
			this.sizeCalculator = ((global::com.soldetro.common.LayoutSpecification)spec).GetSpacing();
			this.isCompactionEnabled = spec.IsVariableLevelSpacing();
			this.iterationLimit = spec.GetLevelDirection();
			this.layoutMode = spec.GetMode();
			this.isConverged = spec.IsBalanced();
			this.compactionPhase = 1;
			// Directions 1 and 3 take the bottom margin as the level gap, and the others take the
			// top margin.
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
			global::com.soldetro.common.NodeList list = new global::com.soldetro.common.NodeList();
			global::com.soldetro.common.NodeList list2 = new global::com.soldetro.common.NodeList();
			global::com.soldetro.common.NodeList list3 = new global::com.soldetro.common.NodeList();
			global::java.util.Iterator iterator = spec.GetNodeList().iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (item is global::com.soldetro.common.NodeSequence)
				{
					global::com.soldetro.common.NodeSequence sequence = (global::com.soldetro.common.NodeSequence)item;
					if (sequence.GetNodes().size() > 1)
					{
						((global::java.util.List)list).add((object)sequence);
					}
				}
				else if (item is global::com.soldetro.common.NodeSlot)
				{
					global::com.soldetro.common.NodeSlot slot = (global::com.soldetro.common.NodeSlot)item;
					if (slot.GetLeftNodes().size() > 0 && slot.GetRightNodes().size() > 0)
					{
						((global::java.util.List)list2).add((object)slot);
					}
				}
				else if (item is global::com.soldetro.common.WeightedNodeList)
				{
					global::com.soldetro.common.WeightedNodeList weighted = (global::com.soldetro.common.WeightedNodeList)item;
					global::java.util.List vertices = weighted.GetNodes();
					// A weighted list becomes one slot per consecutive pair, all sharing its
					// weight. Lists with fewer than two nodes, or whose nodes are all pinned, add
					// nothing.
					if (vertices.size() > 1 && !this.AllPinned(vertices))
					{
						double num = (double)weighted.GetWeight();
						global::com.soldetro.common.LayoutNode previous = (global::com.soldetro.common.LayoutNode)(object)vertices.get(0);
						global::java.util.ListIterator listIterator = vertices.listIterator(1);
						while (((global::java.util.Iterator)listIterator).hasNext())
						{
							global::com.soldetro.common.LayoutNode target = (global::com.soldetro.common.LayoutNode)(object)((global::java.util.Iterator)listIterator).next();
							global::com.soldetro.common.NodeSlot newSlot = new global::com.soldetro.common.NodeSlot();
							newSlot.SetPosition(num);
							newSlot.AddLeftNode((global::com.soldetro.graph.TSNode)previous);
							newSlot.AddRightNode((global::com.soldetro.graph.TSNode)target);
							((global::java.util.List)list2).add((object)newSlot);
							previous = target;
						}
					}
				}
				else if (item is global::com.soldetro.common.FlaggedList)
				{
					global::com.soldetro.common.FlaggedList flagged = (global::com.soldetro.common.FlaggedList)item;
					if (flagged.GetEntries().size() > 1)
					{
						((global::java.util.List)list3).add((object)flagged);
					}
				}
			}
			if (this.isConverged)
			{
				iterator = this.graph.edges().iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)(object)iterator.next();
					global::java.util.List chainNodes = this.graph2.GetChainNodes(edge);
					if (chainNodes.size() > 1)
					{
						global::com.soldetro.common.NodeSequence sequence = new global::com.soldetro.common.NodeSequence();
						sequence.SetIndex(0);
						sequence.SetNodes(chainNodes);
						((global::java.util.List)list).add((object)sequence);
					}
				}
			}
			this.GroupCount = ((global::java.util.List)list).size();
			this.Groups = new global::com.soldetro.common.NodeSequence[this.GroupCount];
			((global::java.util.List)list).toArray((object[])this.Groups);
			this.ClusterCount = ((global::java.util.List)list2).size();
			this.Clusters = new global::com.soldetro.common.NodeSlot[this.ClusterCount];
			((global::java.util.List)list2).toArray((object[])this.Clusters);
			this.chainCount = ((global::java.util.List)list3).size();
			// One extra chain slot is counted when the graph carries the horizontalCompaction
			// attribute.
			if ((object)((global::com.soldetro.util.TSConcreteAttributedObject)this.graph).getAttributeValue("horizontalCompaction") != null)
			{
				this.chainCount++;
			}
			this.chains = new global::com.soldetro.common.FlaggedList[this.chainCount];
			((global::java.util.List)list3).toArray((object[])this.chains);
			global::com.soldetro.common.NodeList list4 = new global::com.soldetro.common.NodeList();
			// Non-placed nodes are taken first, so indexes below RealNodeCount are meant to match
			// the drawing nodes. ApplyNodeBounds relies on this, walking graph.nodes() with the
			// same counter.
			global::java.util.Iterator iterator2 = this.graph2.nodes().iterator();
			while (iterator2.hasNext())
			{
				global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)(object)iterator2.next();
				if (!node.IsPlaced())
				{
					((global::java.util.List)list4).add((object)node);
				}
			}
			// Chain nodes are appended after all non-placed nodes, following each chain from its
			// first placed node along the out edges. This keeps every chain contiguous in the
			// index order.
			iterator2 = this.graph2.nodes().iterator();
			while (iterator2.hasNext())
			{
				global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)(object)iterator2.next();
				if (node.IsPlaced() && !((global::com.soldetro.common.LayoutNode)(object)node.inEdge().getSourceNode()).IsPlaced())
				{
					global::com.soldetro.common.LayoutNode chainNode = node;
					while (chainNode.IsPlaced())
					{
						((global::java.util.List)list4).add((object)chainNode);
						chainNode = (global::com.soldetro.common.LayoutNode)(object)chainNode.outEdge().getTargetNode();
					}
				}
			}
			this.nodeCount = this.graph2.numberOfNodes();
			this.nodeWidths = new double[this.nodeCount];
			this.heights = new double[this.nodeCount];
			this.nodePositions = new double[this.nodeCount];
			this.nodeRank = new int[this.nodeCount];
			this.alternateOrder = new bool[this.nodeCount];
			this.layoutNodes = new global::com.soldetro.common.LayoutNode[this.nodeCount];
			((global::java.util.List)list4).toArray((object[])this.layoutNodes);
			this.nodeIndexMap = new global::com.soldetro.util.TSHashMap(this.layoutNodes.Length);
			int num2 = 0;
			global::java.util.Iterator iterator3 = ((global::java.util.List)list4).iterator();
			while (iterator3.hasNext())
			{
				global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)(object)iterator3.next();
				this.nodeIndexMap.put((object)node, (object)new global::java.lang.Integer(num2));
				// Placed chain nodes take zero size so they add no width to a layer.
				if (node.IsPlaced())
				{
					this.nodeWidths[num2] = 0.0;
					this.heights[num2] = 0.0;
				}
				else if (this.iterationLimit == 3 || this.iterationLimit == 1)
				{
					this.nodeWidths[num2] = (double)node.GetDrawingNode().getLocalWidth();
					this.heights[num2] = (double)node.GetDrawingNode().getLocalHeight();
				}
				else
				{
					this.nodeWidths[num2] = (double)node.GetDrawingNode().getLocalHeight();
					this.heights[num2] = (double)node.GetDrawingNode().getLocalWidth();
				}
				this.nodeRank[num2] = node.GetRank();
				num2++;
			}
			// In balanced mode, positions start from the current drawing centers, and every chain
			// node takes the midpoint of its edge's end centers. Otherwise nodes are numbered 0,
			// 1, 2 and so on within each layer.
			if (this.isConverged)
			{
				iterator3 = this.graph2.nodes().iterator();
				while (iterator3.hasNext())
				{
					global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)(object)iterator3.next();
					if (!node.IsPlaced())
					{
						global::com.soldetro.drawing.TSDNode tSDNode = node.GetDrawingNode();
						if (this.iterationLimit == 3 || this.iterationLimit == 1)
						{
							this.nodePositions[((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)node)).intValue()] = (double)tSDNode.getLocalCenterX();
						}
						else
						{
							this.nodePositions[((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)node)).intValue()] = (double)tSDNode.getLocalCenterY();
						}
					}
				}
				iterator3 = this.graph.edges().iterator();
				while (iterator3.hasNext())
				{
					global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)(object)iterator3.next();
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
						global::com.soldetro.common.LayoutNode chainNode = (global::com.soldetro.common.LayoutNode)(object)chainIterator.next();
						this.nodePositions[((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)chainNode)).intValue()] = center;
					}
				}
			}
			else
			{
				for (int i = 0; i < this.graph2.GetLayerCount(); i++)
				{
					double position = 0.0;
					global::java.util.Iterator layerIterator = this.graph2.GetLayer(i).iterator();
					while (layerIterator.hasNext())
					{
						global::com.soldetro.common.LayoutNode node = (global::com.soldetro.common.LayoutNode)(object)layerIterator.next();
						this.nodePositions[((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)node)).intValue()] = position;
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
			int num6 = 0;
			global::java.util.Iterator iterator4 = this.graph2.edges().iterator();
			while (iterator4.hasNext())
			{
				global::com.soldetro.common.PortedEdge edge = (global::com.soldetro.common.PortedEdge)(object)iterator4.next();
				int num7 = ((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)edge.getSourceNode())).intValue();
				int num8 = ((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)edge.getTargetNode())).intValue();
				// Only edges spanning exactly one rank and self-loops are kept. edgeCount is then
				// reduced to the kept number, so the arrays past edgeCount stay unused.
				if (this.nodeRank[num8] - this.nodeRank[num7] == 1 || num7 == num8)
				{
					this.layoutEdges[num6] = edge;
					this.edgeSourceIndex[num6] = num7;
					this.edgeTargetIndex[num6] = num8;
					num6++;
				}
			}
			this.edgeCount = num6;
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
			global::com.soldetro.common.NodeSet set = new global::com.soldetro.common.NodeSet(this.graph2.numberOfEdges());
			int num9 = 0;
			global::java.util.Iterator iterator5 = this.graph2.edges().iterator();
			while (iterator5.hasNext())
			{
				global::com.soldetro.common.PortedEdge edge = (global::com.soldetro.common.PortedEdge)(object)iterator5.next();
				global::com.soldetro.drawing.TSDEdge value = edge.DrawingEdge();
				// One drawing edge can map to several layout edges through chain nodes. The set
				// keeps the first one only, so each drawing edge gets exactly one slot.
				if (((global::java.util.Set)set).add((object)value))
				{
					global::com.soldetro.drawing.TSDNode sourceNode = (global::com.soldetro.drawing.TSDNode)(object)value.getSourceNode();
					global::com.soldetro.drawing.TSDNode targetNode = (global::com.soldetro.drawing.TSDNode)(object)value.getTargetNode();
					int num10 = ((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)this.graph2.GetNode(sourceNode))).intValue();
					int num11 = ((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)this.graph2.GetNode(targetNode))).intValue();
					// Endpoints are stored with the lower rank first. edgeForward records whether
					// that matches the drawing edge's direction, so the route can be read back the
					// right way.
					if (this.nodeRank[num10] <= this.nodeRank[num11])
					{
						this.edgeEndpoints[num9][0] = num10;
						this.edgeEndpoints[num9][1] = num11;
						this.edgeForward[num9] = true;
					}
					else
					{
						this.edgeEndpoints[num9][0] = num11;
						this.edgeEndpoints[num9][1] = num10;
						this.edgeForward[num9] = false;
					}
					this.edges2[num9] = value;
					num9++;
				}
			}
			((global::java.util.Set)set).clear();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool IsGroupFixed(int layer)
		{
			return this.AllPinned((global::java.util.List)this.graph2.GetLayer(layer));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AssignBendSides()
		{
			global::java.util.List[] array = new global::java.util.List[this.nodeCount];
			global::java.util.List[] array2 = new global::java.util.List[this.nodeCount];
			this.leftNeighbors = new global::java.util.List[this.nodeCount];
			this.rightNeighbors = new global::java.util.List[this.nodeCount];
			this.incomingLists = new global::java.util.List[this.nodeCount];
			this.lowerLists = new global::java.util.List[this.nodeCount];
			this.predecessorLists = new global::java.util.List[this.nodeCount];
			this.lowerNeighbors = new global::java.util.List[this.nodeCount];
			for (int i = 0; i < this.nodeCount; i++)
			{
				array[i] = new global::com.soldetro.common.NodeList();
				array2[i] = new global::com.soldetro.common.NodeList();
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
				global::com.soldetro.common.PortedEdge dn = this.layoutEdges[k];
				global::com.soldetro.drawing.TSDEdge value = dn.DrawingEdge();
				global::com.soldetro.drawing.TSConnector sourceConnector;
				global::com.soldetro.drawing.TSConnector targetConnector;
				// For marked edges the drawing connectors are swapped, so that "source" always
				// means the lower-rank end in layout order.
				if (dn.IsMarked())
				{
					sourceConnector = value.getTargetConnector();
					targetConnector = value.getSourceConnector();
				}
				else
				{
					sourceConnector = value.getSourceConnector();
					targetConnector = value.getTargetConnector();
				}
				this.hasSourcePoint[k] = false;
				this.hasTargetPoint[k] = false;
				this.edgeHasClip[k] = false;
				this.leftOffsets[k] = new global::com.soldetro.drawing.geometry.TSPoint(0.0, 0.0);
				// Only ports on non-placed nodes whose connector is not fixed are moved. Other
				// ends keep a zero offset and hasSourcePoint stays false.
				if (!((global::com.soldetro.common.LayoutNode)(object)dn.getSourceNode()).IsPlaced() && (object)sourceConnector != null && !this.fixedConnectors.contains((object)sourceConnector))
				{
					this.alternateOrder[this.edgeSourceIndex[k]] = true;
					global::com.soldetro.drawing.geometry.TSPoint tSPoint = this.GetPortOffset(sourceConnector);
					double num = (double)tSPoint.getX();
					double num2 = (double)tSPoint.getY();
					double num3 = this.nodeWidths[this.edgeSourceIndex[k]] / 2.0;
					double num4 = this.heights[this.edgeSourceIndex[k]] / 2.0;
					// Clamp the port offset into the node's half-extents before classifying it, so
					// a connector lying outside the box is treated as lying on its border.
					if (num < -num3)
					{
						num = -num3;
					}
					else if (num3 < num)
					{
						num = num3;
					}
					if (num2 < -num4)
					{
						num2 = -num4;
					}
					else if (num4 < num2)
					{
						num2 = num4;
					}
					if ((object)dn.getSourceNode() != (object)dn.getTargetNode())
					{
						int value2 = ((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)dn.getSourceNode())).intValue();
						// Ports within minSpacing / 100 of the node center are left unclassified
						// and keep their clamped offset.
						if (global::java.lang.Math.abs(num) > this.minSpacing / 100.0 || global::java.lang.Math.abs(num2) > this.minSpacing / 100.0)
						{
							if (num < 0.0)
							{
								// The two diagonals, shifted by num4 - num3, split the box into
								// side regions. Example: half-width 20 and half-height 10 with
								// offset (-15, 2) give -13 < -10 and -17 <= -10, so the port goes
								// on the left side and snaps to x = -20.
								if (num + num2 < num4 - num3 && num - num2 <= num4 - num3)
								{
									array[value2].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
									this.IsFixed[k] = true;
									num = -num3;
								}
								else if (num - num2 > num4 - num3 && num2 < 0.0)
								{
									this.leftNeighbors[value2].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
									this.incomingLists[value2].add((object)new global::java.lang.Integer(k));
									this.IsFixed[k] = true;
									this.leftCorners[k] = new global::com.soldetro.drawing.geometry.TSPoint(num, -num4);
									num2 = -num;
									num = -num3;
								}
							}
							else if (num3 - num4 < num - num2 && num3 - num4 <= num + num2)
							{
								array2[value2].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
								this.IsLowerSource[k] = true;
								num = num3;
							}
							else if (num3 - num4 > num + num2 && num2 < 0.0)
							{
								this.leftNeighbors[value2].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
								this.predecessorLists[value2].add((object)new global::java.lang.Integer(k));
								this.IsLowerSource[k] = true;
								this.leftCorners[k] = new global::com.soldetro.drawing.geometry.TSPoint(num, -num4);
								num2 = num;
								num = num3;
							}
						}
					}
					this.leftOffsets[k].setLocation(num, num2);
					this.hasSourcePoint[k] = true;
					this.edgeHasClip[k] = true;
				}
				this.rightOffsets[k] = new global::com.soldetro.drawing.geometry.TSPoint(0.0, 0.0);
				if (!((global::com.soldetro.common.LayoutNode)(object)dn.getTargetNode()).IsPlaced() && (object)targetConnector != null && !this.fixedConnectors.contains((object)targetConnector))
				{
					this.alternateOrder[this.edgeTargetIndex[k]] = true;
					global::com.soldetro.drawing.geometry.TSPoint tSPoint3 = this.GetPortOffset(targetConnector);
					double num5 = (double)tSPoint3.getX();
					double num6 = (double)tSPoint3.getY();
					double num8 = this.nodeWidths[this.edgeTargetIndex[k]] / 2.0;
					double num9 = this.heights[this.edgeTargetIndex[k]] / 2.0;
					if (num5 < -num8)
					{
						num5 = -num8;
					}
					else if (num8 < num5)
					{
						num5 = num8;
					}
					if (num6 < -num9)
					{
						num6 = -num9;
					}
					else if (num9 < num6)
					{
						num6 = num9;
					}
					if ((object)dn.getSourceNode() != (object)dn.getTargetNode())
					{
						int value3 = ((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)dn.getTargetNode())).intValue();
						if (global::java.lang.Math.abs(num5) > this.minSpacing / 100.0 || global::java.lang.Math.abs(num6) > this.minSpacing / 100.0)
						{
							if (num5 < 0.0)
							{
								// Target ports use the same diagonal split. The strict and
								// non-strict comparisons are swapped relative to the source
								// branch, so a port lying exactly on a diagonal may fall into a
								// different region here.
								if (num5 + num6 <= num9 - num8 && num5 - num6 < num9 - num8)
								{
									array[value3].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
									this.IsPinned[k] = true;
									num5 = -num8;
								}
								else if (num5 + num6 > num9 - num8 && num6 > 0.0)
								{
									this.rightNeighbors[value3].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
									this.lowerLists[value3].add((object)new global::java.lang.Integer(k));
									this.IsPinned[k] = true;
									this.centerPoints[k] = new global::com.soldetro.drawing.geometry.TSPoint(num5, num9);
									num6 = num5;
									num5 = -num8;
								}
							}
							else if (num8 - num9 <= num5 - num6 && num5 + num6 > num8 - num9)
							{
								array2[value3].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(-1)));
								this.IsLowerTarget[k] = true;
								num5 = num8;
							}
							else if (num8 - num9 > num5 - num6 && num6 > 0.0)
							{
								this.rightNeighbors[value3].add((object)new global::com.soldetro.util.TSPair((object)new global::java.lang.Integer(k), (object)new global::java.lang.Integer(1)));
								this.lowerNeighbors[value3].add((object)new global::java.lang.Integer(k));
								this.IsLowerTarget[k] = true;
								this.centerPoints[k] = new global::com.soldetro.drawing.geometry.TSPoint(num5, num9);
								num6 = -num5;
								num5 = num8;
							}
						}
					}
					this.rightOffsets[k].setLocation(num5, num6);
					this.hasTargetPoint[k] = true;
					this.edgeHasClip[k] = true;
				}
				// For self-loops the left offset must be the one with the smaller x. This swap
				// keeps that order regardless of connector roles.
				if ((object)dn.getSourceNode() == (object)dn.getTargetNode() && this.rightOffsets[k].getX() < this.leftOffsets[k].getX())
				{
					global::com.soldetro.drawing.geometry.TSPoint tSPoint2 = this.rightOffsets[k];
					this.rightOffsets[k] = this.leftOffsets[k];
					this.leftOffsets[k] = tSPoint2;
				}
			}
			global::com.soldetro.common.ReversePointOrderComparator ln = new global::com.soldetro.common.ReversePointOrderComparator(this);
			global::com.soldetro.common.PointOrderComparator lm = new global::com.soldetro.common.PointOrderComparator(this);
			global::com.soldetro.common.MirroredOffsetComparator ls = new global::com.soldetro.common.MirroredOffsetComparator(this);
			global::com.soldetro.common.OffsetPointOrderComparator lo = new global::com.soldetro.common.OffsetPointOrderComparator(this);
			// Each node's ports are spread per side: left and right sides by height, and top and
			// bottom lists by width. Each side uses its own comparator for ordering.
			for (int l = 0; l < this.nodeCount; l++)
			{
				this.SpreadPortsVertically(this.heights[l], array[l], (global::java.util.Comparator)ln);
				this.SpreadPortsVertically(this.heights[l], array2[l], (global::java.util.Comparator)lm);
				this.SpreadPortsHorizontally(-1, this.nodeWidths[l], this.leftNeighbors[l], (global::java.util.Comparator)ls);
				this.SpreadPortsHorizontally(1, this.nodeWidths[l], this.rightNeighbors[l], (global::java.util.Comparator)lo);
			}
		}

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
				int value = this.edgeSourceIndex[j];
				int value2 = this.edgeTargetIndex[j];
				if (value == value2)
				{
					// A self-loop bends above the node when its two port y offsets sum clearly
					// below zero. Otherwise, including the near-zero case, it bends below.
					if (this.leftOffsets[j].getY() + this.rightOffsets[j].getY() < -this.minSpacing / 100.0)
					{
						this.bendSides[j] = 0;
						this.isAboveBendNode[value] = true;
					}
					else
					{
						this.bendSides[j] = 1;
						this.isBelowBendNode[value] = true;
					}
				}
			}
		}

		private void SetOrientationFlags()
		{
			// Directions 1 and 3 are horizontal, and 0 and 2 are not.
			this.IsHorizontal = !(this.iterationLimit == 0 || this.iterationLimit == 2);
			this.isCompacted = this.iterationLimit == 1 || this.iterationLimit == 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeUnitSize()
		{
			int num = 0;
			double num2 = double.MaxValue;
			double num3 = 0.0;
			double num4 = double.MaxValue;
			double num5 = 0.0;
			double num6 = 0.0;
			double num7 = 0.0;
			for (int i = 0; i < this.RealNodeCount; i++)
			{
				if (!this.layoutNodes[i].IsFixed())
				{
					num2 = global::java.lang.Math.min(num2, this.nodeCoordinates[i][2]);
					num3 = global::java.lang.Math.max(num3, this.nodeCoordinates[i][2]);
					num4 = global::java.lang.Math.min(num4, this.nodeCoordinates[i][3]);
					num5 = global::java.lang.Math.max(num5, this.nodeCoordinates[i][3]);
					num6 += this.nodeCoordinates[i][2];
					num7 += this.nodeCoordinates[i][3];
					num++;
				}
			}
			// If every node is fixed, num stays 0 and the averages stay 0 instead of dividing by
			// zero.
			if (num > 0)
			{
				num6 /= (double)num;
				num7 /= (double)num;
			}
			// minSpacing mixes the smallest node side with the smaller average side. Example:
			// sizes 40x20 and 60x30 give min(40,20)=20 and averages 50 and 25, so (20 + 25) / 2 =
			// 22.5. Many checks use minSpacing / 100 as their tolerance.
			this.minSpacing = (global::java.lang.Math.min(num2, num4) + global::java.lang.Math.min(num6, num7)) / 2.0;
			double num8 = 1.0;
			// Halves num8 until subtracting half of it from 1.0 no longer changes the result. This
			// leaves a power of two near the double precision limit, so 100 * num8 is a tiny
			// cutoff below which minSpacing is treated as zero-sized and replaced by 1.0.
			while (1.0 - num8 / 2.0 < 1.0)
			{
				num8 /= 2.0;
			}
			if (this.minSpacing < 100.0 * num8)
			{
				this.minSpacing = 1.0;
			}
			// The level gap is at least the configured spacing and at least the tolerance
			// minSpacing / 100, so it never shrinks below the margin read in InitializeLayout.
			this.fixedGap = global::java.lang.Math.max(this.fixedGap, global::java.lang.Math.max(this.GetSpacing(), this.minSpacing / 100.0));
			this.averageWidth = num6;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RestoreOrientation()
		{
			int num = 0;
			// num2 = 1 means y is negated, and num = 1 means x and y are swapped. Direction 1
			// keeps both, 0 only swaps, 2 negates then swaps, and any other value only negates.
			int num2 = 1;
			if (this.iterationLimit == 1)
			{
				num2 = 0;
			}
			else if (this.iterationLimit == 0)
			{
				num = 1;
				num2 = 0;
			}
			else if (this.iterationLimit == 2)
			{
				num = 1;
			}
			// The negation runs before the swap. This order undoes the orientation used while
			// laying out, and reversing it would mirror along the wrong axis.
			if (num2 == 1)
			{
				for (int i = 0; i < this.RealNodeCount; i++)
				{
					this.nodeCoordinates[i][1] = -this.nodeCoordinates[i][1];
				}
				for (int j = 0; j < this.boxStride; j++)
				{
					for (int k = 0; k < this.edgeRoutes[j].Length; k++)
					{
						this.edgeRoutes[j][k].setY(-this.edgeRoutes[j][k].getY());
					}
				}
			}
			if (num == 1)
			{
				for (int l = 0; l < this.RealNodeCount; l++)
				{
					double num3 = this.nodeCoordinates[l][0];
					this.nodeCoordinates[l][0] = this.nodeCoordinates[l][1];
					this.nodeCoordinates[l][1] = num3;
					double num4 = this.nodeCoordinates[l][2];
					this.nodeCoordinates[l][2] = this.nodeCoordinates[l][3];
					this.nodeCoordinates[l][3] = num4;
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
			// Bounds and paths are written only after coordinates are back in drawing orientation.
			this.ApplyNodeBounds();
			this.ApplyEdgePaths();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyNodeBounds()
		{
			int num = 0;
			global::java.util.Iterator iterator = this.graph.nodes().iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)(object)iterator.next();
				global::com.soldetro.drawing.geometry.TSConstSize localSize = node.getLocalSize();
				// The node's own size is used rather than the stored layout size, so the bounds
				// stay centered on the computed center.
				node.setLocalBoundsInternal(this.nodeCoordinates[num][0] - localSize.getWidth() / 2.0, this.nodeCoordinates[num][1] - localSize.getHeight() / 2.0, this.nodeCoordinates[num][0] + localSize.getWidth() / 2.0, this.nodeCoordinates[num][1] + localSize.getHeight() / 2.0);
				num++;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyEdgePaths()
		{
			for (int i = 0; i < this.boxStride; i++)
			{
				global::com.soldetro.drawing.TSDEdge tSDEdge = this.edges2[i];
				tSDEdge.discardAllPathNodes();
				int num = this.edgeRoutes[i].Length;
				int num2 = 1;
				int num3 = num - 2;
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)(object)tSDEdge.getSourceNode();
				global::com.soldetro.drawing.TSDNode node2 = (global::com.soldetro.drawing.TSDNode)(object)tSDEdge.getTargetNode();
				int num4 = 1;
				int num5 = 1;
				global::com.soldetro.drawing.TSConnector connector;
				global::com.soldetro.drawing.geometry.TSConstPoint tSConstPoint;
				if (this.graph2.GetNode(node).GetRank() != this.graph2.GetNode(node2).GetRank())
				{
					if (this.alternateOrder[((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)this.graph2.GetNode(node))).intValue()])
					{
						connector = tSDEdge.getSourceConnector();
						// Only free or single-edge fixed connectors are clipped against the shape
						// here. Other ends are adjusted afterwards through adjustClipping.
						if ((object)connector == null || this.fixedConnectors.contains((object)connector) && connector.degree() == 1)
						{
							tSConstPoint = node.getShape().intersection(this.edgeRoutes[i][0].getX(), this.edgeRoutes[i][0].getY(), this.edgeRoutes[i][1].getX(), this.edgeRoutes[i][1].getY(), node.getLocalCenterX(), node.getLocalCenterY(), node.getLocalWidth(), node.getLocalHeight());
							if ((object)tSConstPoint != null)
							{
								if ((object)connector == null)
								{
									tSDEdge.setLocalSourceClipping(tSConstPoint, true);
								}
								else
								{
									connector.setLocalCenter(tSConstPoint);
								}
								// If the clip point almost coincides with the first bend, that
								// bend is skipped so the path does not double back.
								if (tSConstPoint.distance((global::com.soldetro.drawing.geometry.TSConstPoint)this.edgeRoutes[i][1]) < this.minSpacing / 100.0)
								{
									num2 = 2;
								}
							}
							num4 = 0;
						}
					}
					if (this.alternateOrder[((global::java.lang.Integer)(object)this.nodeIndexMap.get((object)this.graph2.GetNode(node2))).intValue()])
					{
						connector = tSDEdge.getTargetConnector();
						if ((object)connector == null || this.fixedConnectors.contains((object)connector) && connector.degree() == 1)
						{
							tSConstPoint = node2.getShape().intersection(this.edgeRoutes[i][num - 1].getX(), this.edgeRoutes[i][num - 1].getY(), this.edgeRoutes[i][num - 2].getX(), this.edgeRoutes[i][num - 2].getY(), node2.getLocalCenterX(), node2.getLocalCenterY(), node2.getLocalWidth(), node2.getLocalHeight());
							if ((object)tSConstPoint != null)
							{
								if ((object)connector == null)
								{
									tSDEdge.setLocalTargetClipping(tSConstPoint, true);
								}
								else
								{
									connector.setLocalCenter(tSConstPoint);
								}
								if (tSConstPoint.distance((global::com.soldetro.drawing.geometry.TSConstPoint)this.edgeRoutes[i][num - 2]) < this.minSpacing / 100.0)
								{
									num3 = num - 3;
								}
								num5 = 0;
							}
						}
					}
				}
				global::com.soldetro.drawing.TSPEdge outEdge = tSDEdge.getSourceEdge();
				// The route's first and last points are the end points. Only indexes num2..num3
				// become bends, each inserted after the previous path edge so the order is kept.
				for (int j = num2; j <= num3; j++)
				{
					global::com.soldetro.drawing.TSDEdge obj = tSDEdge;
					global::com.soldetro.drawing.TSPEdge obj2 = outEdge;
					global::com.soldetro.drawing.TSPNode node3 = obj.addPathNode(obj2, new global::com.soldetro.drawing.geometry.TSPoint(this.edgeRoutes[i][j].getX(), this.edgeRoutes[i][j].getY()));
					outEdge = node3.getOutEdge();
				}
				if (num4 != 0)
				{
					global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.adjustClipping(tSDEdge, true, this.fixedConnectors, true);
				}
				if (num5 != 0)
				{
					global::com.soldetro.service.layout.TSCommonGraphLayoutHelper.adjustClipping(tSDEdge, false, this.fixedConnectors, true);
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CompactChains()
		{
			this.nodeOrder = new int[this.nodeCount];
			this.centerEdgeIndex = new int[this.groupCount];
			for (int num = 0; num < this.groupCount; num++)
			{
				// Each ring is sorted by the current positions. nodeOrder then gives each node its
				// rank within its ring.
				this.quickSorter.indexSort(this.Rings[num].Length, this.Rings[num], this.nodePositions);
				int num2 = 0;
				for (int i = 0; i < this.Rings[num].Length; i++)
				{
					int num3 = this.Rings[num][i];
					this.nodeOrder[num3] = num2;
					num2++;
					if (num3 < this.RealNodeCount)
					{
						this.centerEdgeIndex[num] = num3;
					}
				}
			}
			if (!this.isConverged)
			{
				for (int num6 = 0; num6 < this.groupCount; num6++)
				{
					int num7 = this.Rings[num6].Length;
					if (num7 != 0)
					{
						for (int j = 1; j < num7; j++)
						{
							int num8 = this.Rings[num6][j];
							int num9 = this.Rings[num6][j - 1];
							// Neighbors are packed edge to edge with minSpacing between them.
							// Example: widths 10 and 20 at position 0 give 0 + 15 + minSpacing.
							this.nodePositions[num8] = this.nodePositions[num9] + (this.nodeWidths[num9] + this.nodeWidths[num8]) / 2.0 + this.minSpacing;
						}
						double num16 = 0.0;
						for (int k = 0; k < num7; k++)
						{
							num16 += this.nodePositions[this.Rings[num6][k]];
						}
						num16 /= (double)num7;
						for (int l = 0; l < num7; l++)
						{
							this.nodePositions[this.Rings[num6][l]] -= num16;
						}
					}
				}
			}
		}
	}

}
