/*
 * Places the highest-degree node in the center and arranges every other node in rows or columns
 * along its four sides. ApplyLayout picks the center, then AssignSides sends each node to the side
 * where most of its free connectors lie and maps it to its median connector. Nodes without such
 * connectors are spread over the sides with the most room. The center is grown to fit the side
 * rows. Each side then goes through InsertFreeNodes, AlignToConnectors and DistributeFreeNodes in
 * that order before being pushed just outside the center's edges. The side lists, connectorMap,
 * centerNode and spacing fields are refilled by ApplyLayout on every run and read by the helpers,
 * so the helpers depend on ApplyLayout having set them.
 */
namespace com.soldetro.common
{
	public class SideNodeLayout:OrthogonalConnectorRouter
	{
		
		/// <summary>
		/// Node of highest degree, chosen in ApplyLayout; its edges give the low and high bounds
		/// that every side is fitted between.
		/// </summary>
		private com.soldetro.drawing.TSDNode centerNode;
		
		/// <summary>
		/// The four side lists hold the nodes placed on each side, in the order later used for
		/// placement along that side.
		/// </summary>
		private java.util.List leftNodes;
		
		private java.util.List rightNodes;
		
		private java.util.List bottomNodes;
		
		private java.util.List topNodes;
		
		/// <summary>
		/// Maps each side node to the median of its free connectors. Presence in this map marks a
		/// node as anchored, and nodes missing from it are the free ones that InsertFreeNodes and
		/// DistributeFreeNodes position.
		/// </summary>
		private java.util.Map connectorMap;
		
		private LayoutSpacing spacing;
		
		/// <summary>
		/// Twice the input spacing and margin, set in ApplyLayout; gaps along X use
		/// horizontalSpacing and gaps along Y use verticalSpacing.
		/// </summary>
		private double horizontalSpacing;
		
		private double verticalSpacing;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SideNodeLayout():base()
		{
			this.centerNode = null;
			this.leftNodes = new com.soldetro.util.TSArrayList();
			this.rightNodes = new com.soldetro.util.TSArrayList();
			this.bottomNodes = new com.soldetro.util.TSArrayList();
			this.topNodes = new com.soldetro.util.TSArrayList();
			this.connectorMap = new com.soldetro.util.TSHashMap();
		}
		
		/// <summary>
		/// Exposes the given layout's node-to-connector map to code in the same assembly.
		/// </summary>
		internal static java.util.Map GetConnectorMap(SideNodeLayout layout)
		{
			return layout.connectorMap;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private java.util.List GetFreeConnectors(com.soldetro.drawing.TSDNode node)
		{
			com.soldetro.util.TSArrayList connectors = new com.soldetro.util.TSArrayList();
			java.util.Iterator iterator = node.outAndInEdgeIterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iterator.next();
				com.soldetro.drawing.TSConnector connector = null;
				if (edge.getSourceNode() != node)
				{
					connector = edge.getSourceConnector();
				}
                else if (edge.getTargetNode() != node)
				{
					connector = edge.getTargetConnector();
				}
				if (connector != null && !this.spacing.FixedNodes().contains(connector))
				{
					connectors.add(connector);
				}
			}
			return connectors;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int GetDominantSide(java.util.List connectors)
		{
			// Each connector votes for the center side it is closest to, measured inward from that
			// side, with ties going to left, then right, bottom and top; the same order breaks
			// ties between vote totals. Example: a center spanning X 0..100 and Y 0..50 with a
			// connector at (10, 40) gives distances 10, 90, 40 and 10, so left wins the tie with
			// top. The result is 0 for left, 1 for right, 2 for bottom and 3 for top.
			int leftCount = 0;
			int rightCount = 0;
			int bottomCount = 0;
			int topCount = 0;
			java.util.Iterator iterator = connectors.iterator();
			com.soldetro.drawing.TSConnector connector;
			double toLeft=0, toRight=0, toBottom=0, toTop=0, nearest=0;
			while (true)
			{
				if (!iterator.hasNext())
					break;
				connector = (com.soldetro.drawing.TSConnector) iterator.next();
				toLeft = (double) (connector.getLocalCenterX() - this.centerNode.getLocalLeft());
				toRight = (double) (this.centerNode.getLocalRight() - connector.getLocalCenterX());
				toBottom = (double) (connector.getLocalCenterY() - this.centerNode.getLocalBottom());
				// Bottom is the smaller Y, so toTop is positive for a connector below the top
				// edge.
				toTop = (double) (this.centerNode.getLocalTop() - connector.getLocalCenterY());
				nearest = (double) (java.lang.Math.min((double) (java.lang.Math.min((double) toLeft, (double) toRight)), (double) (java.lang.Math.min((double) toBottom, (double) toTop))));
				if (toLeft == nearest)
				{
					leftCount++;
				}
                else if (toRight == nearest)
				{
					rightCount++;
				}
                else if (toBottom == nearest)
				{
					bottomCount++;
				}
				else
				{
					topCount++;
				}
			}
			int mostCount = java.lang.Math.max(java.lang.Math.max(leftCount, rightCount), java.lang.Math.max(bottomCount, topCount));
			int side;
			if (leftCount == mostCount)
			{
				side = 0;
			}
            else if (rightCount == mostCount)
			{
				side = 1;
			}
            else if (bottomCount == mostCount)
			{
				side = 2;
			}
			else
			{
				side = 3;
			}
			return side;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.TSConnector GetMedianConnector(java.util.List connectors, bool horizontal)
		{
			// Sorts the caller's list in place and returns the element at index size/2, which is
			// the upper middle for even sizes (index 2 of 4). AssignSides never passes an empty
			// list because it skips nodes without connectors first.
			int horizontalFlag = horizontal ? 1 : 0;
			com.soldetro.util.TSSort.sort(connectors, (java.util.Comparator) new ConnectorAxisComparer(this, horizontalFlag != 0));
			return (com.soldetro.drawing.TSConnector) connectors.get(connectors.size() / 2);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DistributeEvenly(java.util.List nodes, bool horizontal, double start, double end)
		{
			int horizontalFlag = horizontal ? 1 : 0;
			// Spreads the nodes in list order between start and end so that the same extra gap
			// appears before the first node, after the last, and between each pair on top of the
			// fixed gap.
			double gap = this.horizontalSpacing;
			if (horizontalFlag == 0)
			{
				gap = this.verticalSpacing;
			}
			double totalSize = 0f;
			java.util.Iterator sizeIterator = nodes.iterator();
			com.soldetro.drawing.TSDNode sizedNode;
			while (true)
			{
				if (!sizeIterator.hasNext())
					break;
				sizedNode = (com.soldetro.drawing.TSDNode) sizeIterator.next();
				if (horizontalFlag != 0)
				{
					totalSize = totalSize + sizedNode.getLocalWidth();
				}
				else
				{
					totalSize = totalSize + sizedNode.getLocalHeight();
				}
			}
			// Example: start 0, end 100, two nodes of width 10 and gap 5 leave 100-20-5 = 75, so
			// extraGap is 25. The centers land at 30 and 70, and the last right edge is at 75. A
			// negative free space gives a negative extraGap and pulls the nodes closer than the
			// gap.
			double freeSpace = (double) end - (double) start - totalSize - gap * (nodes.size() - 1);
			double extraGap=0, position=0;
			extraGap = (double) (freeSpace / (nodes.size() + 1));
			position = (double) start + extraGap;
			java.util.Iterator iterator = nodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
				if (horizontalFlag != 0)
				{
					node.setLocalCenterX(position + node.getLocalWidth() / 2);
					// Reads back the edge just set, so the next node starts after this node's far
					// side plus both gaps.
					position = node.getLocalRight() + gap + extraGap;
				}
				else
				{
					node.setLocalCenterY(position + node.getLocalHeight() / 2);
					position = node.getLocalTop() + gap + extraGap;
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double GetTotalHeight(java.util.List nodes)
		{
			// Stacked height of the list with one verticalSpacing between neighbours; an empty
			// list gives 0 and a single node gives just its height.
			double total = 0f;
			java.util.Iterator iterator = nodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
				total = total + node.getLocalHeight();
			}
			if (nodes.size() > 1)
			{
				total = total + this.verticalSpacing * (nodes.size() - 1);
			}
			return total;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InsertFreeNodes(java.util.List nodes, bool horizontal)
		{
			int horizontalFlag = horizontal ? 1 : 0;
			// The anchored nodes, those in connectorMap, are first sorted by their connectors
			// along the side and aligned to them, forming the sequence that free nodes are
			// inserted into.
			com.soldetro.util.TSArrayList ordered = new com.soldetro.util.TSArrayList();
			java.util.Iterator anchoredIterator = nodes.iterator();
			com.soldetro.drawing.TSDNode anchoredNode;
			while (true)
			{
				if (!anchoredIterator.hasNext())
					break;
				anchoredNode = (com.soldetro.drawing.TSDNode) anchoredIterator.next();
				if (this.connectorMap.containsKey(anchoredNode))
				{
					ordered.add(anchoredNode);
				}
			}
			com.soldetro.util.TSSort.sort(ordered, (java.util.Comparator) new MappedConnectorAxisComparer(this, horizontalFlag != 0));
			this.AlignToConnectors(ordered, horizontalFlag != 0);
			double low = this.centerNode.getLocalLeft();
			double high = this.centerNode.getLocalRight();
			double gap = this.horizontalSpacing;
			if (horizontalFlag == 0)
			{
				low = this.centerNode.getLocalBottom();
				high = this.centerNode.getLocalTop();
				gap = this.verticalSpacing;
			}
			java.util.Iterator iterator = nodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
				if (!this.connectorMap.containsKey(node))
				{
					double size = node.getLocalWidth();
					if (horizontalFlag == 0)
					{
						size = node.getLocalHeight();
					}
					// Each free node goes into the largest gap of the current sequence, including
					// free nodes already inserted, and is placed at the start of that gap rather
					// than its middle. The gap before a placed node is its low edge minus the
					// spacing minus the running start, and the trailing gap is high minus the
					// start. Strict comparisons keep the earliest gap on ties.
					double center = double.NaN;
					double gapStart = low;
					// The very low starting value lets the first gap win even when it is negative.
					// With no anchored nodes, the loop is skipped and the trailing test puts the
					// node at index 0 with its low edge at the center's low edge.
					double largestGap = - 2147483648;
					int index = 0;
					int insertIndex = System.Int32.MinValue;
					java.util.Iterator orderedIterator = ordered.iterator();
					while (true)
					{
						if (!orderedIterator.hasNext())
							break;
						com.soldetro.drawing.TSDNode placed = (com.soldetro.drawing.TSDNode) orderedIterator.next();
						double placedLow = placed.getLocalLeft();
						double placedHigh = placed.getLocalRight();
						if (horizontalFlag == 0)
						{
							placedLow = placed.getLocalBottom();
							placedHigh = placed.getLocalTop();
						}
						// Example: bounds 0..100, gap 5 and one anchored node spanning 20..40 give
						// a leading gap of 15 at index 0 and a trailing gap of 100-45 = 55. The
						// free node therefore goes to index 1 with its low edge at 45.
						if (placedLow - gap - gapStart > largestGap)
						{
							largestGap = placedLow - gap - gapStart;
							insertIndex = index;
							center = gapStart + size / 2;
						}
						index++;
						gapStart = placedHigh + gap;
					}
					if (high - gapStart > largestGap)
					{
						insertIndex = ordered.size();
						center = gapStart + size / 2;
					}
					if (horizontalFlag != 0)
					{
						node.setLocalCenterX(center);
					}
					else
					{
						node.setLocalCenterY(center);
					}
					ordered.add(insertIndex, node);
				}
			}
			// The caller's list is replaced by the merged order, so later steps see anchored and
			// free nodes interleaved by position.
			nodes.clear();
			nodes.addAll(ordered);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double GetTotalWidth(java.util.List nodes)
		{
			double total = 0f;
			java.util.Iterator iterator = nodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
				total = total + node.getLocalWidth();
			}
			if (nodes.size() > 1)
			{
				total = total + this.horizontalSpacing * (nodes.size() - 1);
			}
			return total;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AlignToConnectors(java.util.List nodes, bool horizontal)
		{
			int horizontalFlag = horizontal ? 1 : 0;
			// Builds a model with one variable per node and adds a separation of half sizes plus
			// the gap between neighbours. It passes low+size/2 to the first node's anchor term and
			// high−size/2 to the last node's. Each anchored node gets a unit-weight squared term
			// at its connector's center, and the solved values become the node centers.
			BaselineAdjuster solver = new BaselineAdjuster();
			AnchoredModel.InitializeClass2();
			AnchoredModel model = new AnchoredModel(nodes.size());
			double low = this.centerNode.getLocalLeft();
			double high = this.centerNode.getLocalRight();
			double gap = this.horizontalSpacing;
			if (horizontalFlag == 0)
			{
				low = this.centerNode.getLocalBottom();
				high = this.centerNode.getLocalTop();
				gap = this.verticalSpacing;
			}
			com.soldetro.drawing.TSDNode previous = null;
			double previousSize = 0f;
			// Start positions pack the nodes from low: sizes 10 and 20 with gap 5 give centers 5
			// and 25, which matches the separation of 20.
			double position = low;
			java.util.Iterator iterator = nodes.iterator();
			com.soldetro.drawing.TSDNode node;
			double size=0, nextPosition=0;
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				size = node.getLocalWidth();
				if (horizontalFlag == 0)
				{
					size = node.getLocalHeight();
				}
				if (previous == null)
				{
					model.AddAnchorOffset(node, (double) (low + size / 2));
					model.SetPosition(node, (double) (low + size / 2));
					position = low + size / 2;
				}
				else
				{
					model.AddSeparation(previous, node, (double) (previousSize / 2 + size / 2 + gap));
					nextPosition = (double) (position + previousSize / 2 + size / 2 + gap);
					model.SetPosition(node, nextPosition);
					position = nextPosition;
				}
				// A single node receives both the low and the high anchor term.
				if (!iterator.hasNext())
				{
					model.AddNegatedAnchorOffset(node, (double) (high - size / 2));
				}
				previous = node;
				previousSize = size;
			}
			iterator = nodes.iterator();
			com.soldetro.drawing.TSConnector connector;
			double target=0;
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				connector = (com.soldetro.drawing.TSConnector) this.connectorMap.get(node);
				// Free nodes have no connector, so they take part only through separations and
				// anchor terms.
				if (connector != null)
				{
					target = connector.getLocalCenterX();
					if (horizontalFlag == 0)
					{
						target = connector.getLocalCenterY();
					}
					model.AddSquaredTerm(node, target, 1f);
				}
			}
			model.SetConverged(true);
			model.SetStepSize(0.01);
			solver.Initialize(model);
			solver.RunStep();
			EdgeValueLookup values = (EdgeValueLookup) solver.GetOutput();
			java.util.Iterator resultIterator = nodes.iterator();
			while (true)
			{
				if (!resultIterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode placedNode = (com.soldetro.drawing.TSDNode) resultIterator.next();
				if (horizontalFlag != 0)
				{
					placedNode.setLocalCenterX(values.GetValue(placedNode));
				}
				else
				{
					placedNode.setLocalCenterY(values.GetValue(placedNode));
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DistributeFreeNodes(java.util.List nodes, bool horizontal)
		{
			int horizontalFlag = horizontal ? 1 : 0;
			// Walks the side in order and hands each run of free nodes to DistributeEvenly. A run
			// between two anchored nodes spans from the earlier one's high edge plus the gap to
			// the later one's low edge minus the gap. A leading run starts at the center's low
			// edge, and a trailing run ends at its high edge with no gap subtracted. Anchored
			// nodes are not moved.
			double low = this.centerNode.getLocalLeft();
			double high = this.centerNode.getLocalRight();
			double gap = this.horizontalSpacing;
			if (horizontalFlag == 0)
			{
				low = this.centerNode.getLocalBottom();
				high = this.centerNode.getLocalTop();
				gap = this.verticalSpacing;
			}
			com.soldetro.util.TSArrayList pending = new com.soldetro.util.TSArrayList();
			double start = low;
			java.util.Iterator iterator = nodes.iterator();
			com.soldetro.drawing.TSDNode node;
			double nodeLow=0, nodeHigh=0;
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				if (this.connectorMap.containsKey(node))
				{
					nodeLow = node.getLocalLeft();
					nodeHigh = node.getLocalRight();
					if (horizontalFlag == 0)
					{
						nodeLow = node.getLocalBottom();
						nodeHigh = node.getLocalTop();
					}
					if (!pending.isEmpty())
					{
						this.DistributeEvenly(pending, horizontalFlag != 0, start, nodeLow - gap);
					}
					pending.clear();
					start = nodeHigh + gap;
				}
				else
				{
					pending.add(node);
				}
			}
			if (!pending.isEmpty())
			{
				this.DistributeEvenly(pending, horizontalFlag != 0, start, high);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AssignSides()
		{
			// All side lists and the map are rebuilt on each call, so an assignment from a
			// previous run does not carry over.
			this.leftNodes.clear();
			this.rightNodes.clear();
			this.bottomNodes.clear();
			this.topNodes.clear();
			this.connectorMap.clear();
            // Candidates are all graph nodes except the center. Nodes that get a side here are
            // removed from the copy through the iterator, leaving only nodes without free
            // connectors.
            NodeList remaining = new NodeList(this.GetGraph().nodes());
			remaining.remove(this.centerNode);
			java.util.Iterator iterator = remaining.iterator();
			com.soldetro.drawing.TSDNode node;
			java.util.List connectors;
			int side;
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				connectors = this.GetFreeConnectors(node);

                if (connectors.isEmpty())
					continue;
				side = this.GetDominantSide(connectors);
				if (side == 0)
				{
					this.leftNodes.add(node);
				}
                else if (side == 1)
				{
					this.rightNodes.add(node);
				}
                else if (side == 2)
				{
					this.bottomNodes.add(node);
				}
				else
				{
					this.topNodes.add(node);
				}
				this.connectorMap.put(node, this.GetMedianConnector(connectors, (side == 0 || side == 1?1:0) != 0));
				iterator.remove();
			}
			// Room per side is the center's original extent minus the stacked size already
			// assigned, less one more spacing when the side is non-empty. Example: original height
			// 100, one left node of height 20 and verticalSpacing 10 give leftRoom 70, while an
			// empty right side keeps 100.
			double leftRoom = (double) (this.centerNode.getOriginalHeight() - this.GetTotalHeight(this.leftNodes));
			double rightRoom = (double) (this.centerNode.getOriginalHeight() - this.GetTotalHeight(this.rightNodes));
			double bottomRoom = (double) (this.centerNode.getOriginalWidth() - this.GetTotalWidth(this.bottomNodes));
			double topRoom = (double) (this.centerNode.getOriginalWidth() - this.GetTotalWidth(this.topNodes));
			if (!this.leftNodes.isEmpty())
			{
				leftRoom = leftRoom - this.verticalSpacing;
			}
			if (!this.rightNodes.isEmpty())
			{
				rightRoom = rightRoom - this.verticalSpacing;
			}
			if (!this.bottomNodes.isEmpty())
			{
				bottomRoom = bottomRoom - this.horizontalSpacing;
			}
			if (!this.topNodes.isEmpty())
			{
				topRoom = topRoom - this.horizontalSpacing;
			}
			// Each remaining node goes to the side with the most room, with ties broken left,
			// right, bottom, top, and that side's room drops by the node's size plus spacing. Left
			// and right rooms come from heights and bottom and top rooms from widths, yet the four
			// are compared directly.
			java.util.Iterator freeIterator = remaining.iterator();
			while (true)
			{
				if (!freeIterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode freeNode = (com.soldetro.drawing.TSDNode) freeIterator.next();
                double mostRoom = (double)(java.lang.Math.max((double)(java.lang.Math.max((double)leftRoom, (double)rightRoom)), (double)(java.lang.Math.max((double)bottomRoom, (double)topRoom))));

                if (leftRoom == mostRoom)
				{
					this.leftNodes.add(freeNode);
					leftRoom = leftRoom - (freeNode.getLocalHeight() + this.verticalSpacing);
				}
                else if (rightRoom == mostRoom)
				{
					this.rightNodes.add(freeNode);
					rightRoom = rightRoom - (freeNode.getLocalHeight() + this.verticalSpacing);
				}
                else if (bottomRoom == mostRoom)
				{
					this.bottomNodes.add(freeNode);
					bottomRoom = bottomRoom - (freeNode.getLocalWidth() + this.horizontalSpacing);
				}
				else
				{
					this.topNodes.add(freeNode);
					topRoom = topRoom - (freeNode.getLocalWidth() + this.horizontalSpacing);
				}
				
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			// The input's spacing and margin are doubled before use.
			this.spacing = (LayoutSpacing) this.GetInput();
			this.horizontalSpacing = (double) (this.spacing.GetSpacing() * 2);
			this.verticalSpacing = (double) (this.spacing.GetMargin() * 2);
			// The first node is taken when none is set yet, and because the degree test is strict,
			// ties keep the earliest node of maximum degree.
			int maxDegree = 0;
			this.centerNode = null;
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			com.soldetro.drawing.TSDNode node;
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				if (this.centerNode == null || node.degree() > maxDegree)
				{
					this.centerNode = node;
					maxDegree = node.degree();
				}
			}
			this.AssignSides();
			// The center grows to the widest of the bottom and top rows and the tallest of the
			// left and right columns, but never below its original size.
			this.centerNode.setLocalSize(java.lang.Math.max((double) (java.lang.Math.max((double) (this.GetTotalWidth(this.bottomNodes)), (double) (this.GetTotalWidth(this.topNodes)))), (double) (this.centerNode.getOriginalWidth())), java.lang.Math.max((double) (java.lang.Math.max((double) (this.GetTotalHeight(this.leftNodes)), (double) (this.GetTotalHeight(this.rightNodes)))), (double) (this.centerNode.getOriginalHeight())));
			
			// Order matters: InsertFreeNodes merges free nodes into the anchored order,
			// AlignToConnectors then solves positions for the whole merged list, and
			// DistributeFreeNodes re-spaces the free nodes between the anchored ones.
			this.InsertFreeNodes(this.leftNodes, false);
			
			this.InsertFreeNodes(this.rightNodes, false);
			
			this.InsertFreeNodes(this.bottomNodes, true);
			
			this.InsertFreeNodes(this.topNodes, true);
			
			this.AlignToConnectors(this.leftNodes, false);
			
			this.AlignToConnectors(this.rightNodes, false);
			
			this.AlignToConnectors(this.bottomNodes, true);
			
			this.AlignToConnectors(this.topNodes, true);
			
			this.DistributeFreeNodes(this.leftNodes, false);
			
			this.DistributeFreeNodes(this.rightNodes, false);
			
			this.DistributeFreeNodes(this.bottomNodes, true);
			
			this.DistributeFreeNodes(this.topNodes, true);
			// Each side is finally pushed out along the other axis. Left and right nodes sit
			// horizontalSpacing beyond the center's left or right edge, and bottom and top nodes
			// sit verticalSpacing below or above it.
			iterator = this.leftNodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				node.setLocalCenterX(this.centerNode.getLocalLeft() - this.horizontalSpacing - node.getLocalWidth() / 2);
			}
			iterator = this.rightNodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				node.setLocalCenterX(this.centerNode.getLocalRight() + this.horizontalSpacing + node.getLocalWidth() / 2);
			}
			iterator = this.bottomNodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				node.setLocalCenterY(this.centerNode.getLocalBottom() - this.verticalSpacing - node.getLocalHeight() / 2);
			}
			iterator = this.topNodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) iterator.next();
				node.setLocalCenterY(this.centerNode.getLocalTop() + this.verticalSpacing + node.getLocalHeight() / 2);
			}
			// Graph bounds are refreshed only after all nodes have moved.
			this.GetGraph().updateBounds();
		}
	}
}
