/*
 * Straightens the jog at the end of edges attached to four node groups: it moves each group node
 * in line with its edge's second bend and drops the two bends in between. ApplyLayout builds
 * obstacle rectangles for nodes outside the groups, then runs ProcessSide once per group for sides
 * 0 to 3. Each pass rebuilds edge and candidate rectangles in CollectRects, prunes, resizes,
 * links, sorts and filters the candidates, then edits the surviving edges. The fields are working
 * state that each pass overwrites, except nodeRects and rectNodeMap, which are built once per
 * ApplyLayout call.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service.layout;
namespace com.soldetro.common
{
	public class EdgeBoundaryLayout : EdgeSpacingBase
	{
		/// <summary>
		/// Input cast in ApplyLayout; supplies the four node groups, the graphs to scan and every
		/// spacing and margin value.
		/// </summary>
		private GraphValueSettings settings;

		private java.util.List nodeRects;

		private java.util.List edgeRects;

		private java.util.List firstSegmentRects;

		/// <summary>
		/// Holds both directions, node to first-segment rectangle and rectangle to node, so its
		/// keys mix nodes and rectangles.
		/// </summary>
		private java.util.Map firstSegmentMap;

		private EdgeList boundaries;

		/// <summary>
		/// Also two-way: group node to candidate boundary and boundary back to node.
		/// </summary>
		private java.util.Map boundaryMap;

		/// <summary>
		/// Group node to the rectangle of its edge's third segment; RectPairPruner lets a boundary
		/// pair with this one obstacle without being dropped.
		/// </summary>
		private java.util.Map sideMap;

		private java.util.Map rectNodeMap;

		/// <summary>
		/// Boundary to the rectangles the linker paired it with; rebuilt on every LinkBoundaries
		/// call.
		/// </summary>
		private java.util.Map groupMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeBoundaryLayout()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SortBoundaries(int side)
		{
			com.soldetro.util.TSSort.sort(boundaries, new RectSideComparer(this, side));
			// Sides 1 and 3 take the comparer's order reversed; RemoveBlockedBoundaries keeps
			// earlier boundaries when two conflict, so this order decides which one survives.
			if (side == 1 || side == 3)
			{
				java.util.Collections.reverse(boundaries);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddRectToGroup(TSConstRect rect, TSConstRect other)
		{
			java.util.List group = (java.util.List)this.groupMap.get(rect);
			// Groups are created on first use, so a boundary never paired has no entry and reads
			// as null.
			if (group == null)
			{
				group = new NodeList();
				this.groupMap.put(rect, group);
			}
			group.add(other);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProcessSide(java.util.List nodes, int side)
		{
			// Sides 0 and 1 work on horizontal segments, sides 2 and 3 on vertical ones.
			bool horizontal = side == 0 || side == 1;
			CollectRects(nodes, horizontal);
			// The steps are order-dependent: LinkBoundaries must fill groupMap and SortBoundaries
			// must order the list before RemoveBlockedBoundaries reads both.
			PruneBoundaries();
			AdjustBoundarySize(!horizontal);
			LinkBoundaries();
			SortBoundaries(side);
			RemoveBlockedBoundaries();
			java.util.Iterator boundaryIt = boundaries.iterator();
			{
				while (boundaryIt.hasNext())
				{
					TSConstRect boundary = (TSConstRect)boundaryIt.next();
					TSDNode node = (TSDNode)boundaryMap.get(boundary);
					TSDEdge edge;
					// Takes an incoming edge first, then an outgoing one, else the first
					// disconnected edge; this may not be the edge that produced the boundary.
					if (node.inDegree() > 0)
					{
						edge = (TSDEdge)node.inEdge();
					}
					else if (node.outDegree() > 0)
					{
						edge = (TSDEdge)node.outEdge();
					}
					else
					{
						edge = (TSDEdge)node.disconnectedEdges().get(0);
					}
					util.TSArrayList pathNodes = new util.TSArrayList(edge.pathNodes());
					// Reversed when the node is the target, so index 0 is always the bend next to
					// the node.
					if (edge.getTargetNode() == node)
					{
						java.util.Collections.reverse(pathNodes);
					}
					TSPNode firstBend = (TSPNode)pathNodes.get(0);
					TSPNode secondBend = (TSPNode)pathNodes.get(1);
					// Only one coordinate moves, which puts the node in line with the second bend
					// and makes the two bends redundant.
					if (horizontal)
					{
						node.setLocalCenterY(secondBend.getLocalCenterY());
					}
					else
					{
						node.setLocalCenterX(secondBend.getLocalCenterX());
					}
					edge.discard(firstBend);
					edge.discard(secondBend);
					// Drops the cached clipping at the node's own end, since the node has moved.
					if (edge.getSourceNode() == node)
					{
						edge.discardCalculatedSourceClipping();
					}
					else
					{
						edge.discardCalculatedTargetClipping();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectRects(java.util.List nodes, bool horizontal)
		{
			edgeRects = new util.TSArrayList();
			firstSegmentRects = new util.TSArrayList();
			firstSegmentMap = new util.TSHashMap();
			boundaries = new NodeList();
			boundaryMap = new util.TSHashMap();
			sideMap = new util.TSHashMap();
			util.TSDList edges = new util.TSDList();
			// Scans edges of every graph in the input plus edges running between those graphs.
			java.util.Iterator graphIt = settings.GetItems().iterator();
			while (graphIt.hasNext())
			{
				edges.addAll(((TSDGraph)graphIt.next()).edges());
			}
			edges.addAll(TSCommonGraphLayoutHelper.getIntergraphEdgeList(new NodeSet(settings.GetItems())));
			NodeSet nodeSet = new NodeSet(nodes);
			java.util.Iterator edgeIt = ((java.util.List)edges).iterator();
			while (edgeIt.hasNext())
			{
				TSDEdge edge = (TSDEdge)edgeIt.next();
				double xSpacing = GetEdgeSpacing(edge, true);
				double ySpacing = GetEdgeSpacing(edge, false);
				// Spacing is cut by 1% so touching rectangles do not count as overlapping; a
				// spacing of 10 becomes 9.9.
				xSpacing = xSpacing - xSpacing * 0.01d;
				ySpacing = ySpacing - ySpacing * 0.01d;
				// Only edges with at least three segments and an end in the current group give a
				// candidate; all others become plain obstacles.
				if (edge.numberOfPathEdges() >= 3 && (nodeSet.contains(edge.getSourceNode()) || nodeSet.contains(edge.getTargetNode())))
				{
					util.TSArrayList segments = new util.TSArrayList(edge.pathEdges());
					TSDNode node = (TSDNode)edge.getSourceNode();
					// When both ends are in the group, the target end wins and the segments are
					// walked from it.
					if (nodeSet.contains(edge.getTargetNode()))
					{
						java.util.Collections.reverse(segments);
						node = (TSDNode)edge.getTargetNode();
					}
					TSPEdge firstSegment = (TSPEdge)segments.get(0);
					TSPEdge thirdSegment = (TSPEdge)segments.get(2);
					java.util.Iterator segmentIt = segments.iterator();
					while (segmentIt.hasNext())
					{
						TSPEdge segment = (TSPEdge)segmentIt.next();
						// Equivalent to IsHorizontal(segment) == horizontal: only segments running
						// along the pass's axis become rectangles.
						if (IsHorizontal(segment) != !horizontal)
						{
							TSRect segmentRect = new TSRect(segment.getLeft() - xSpacing, segment.getBottom() - ySpacing, segment.getRight() + xSpacing, segment.getTop() + ySpacing);
							if (segment == firstSegment)
							{
								firstSegmentRects.add(segmentRect);
								firstSegmentMap.put(node, segmentRect);
								firstSegmentMap.put(segmentRect, node);
							}
							else
							{
								edgeRects.add(segmentRect);
								if (segment == thirdSegment)
								{
									// Third-segment rectangles are recorded per node for the
									// pruner's exemption.
									sideMap.put(node, segmentRect);
								}
							}
						}
					}
					TSRect boundary;
					if (horizontal)
					{
						// Horizontal pass: the x range comes from the first segment and the y
						// range from the third, so the box spans the area the node would sweep
						// through when moved.
						boundary = new TSRect(firstSegment.getLeft() - xSpacing, thirdSegment.getBottom() - ySpacing, firstSegment.getRight() + xSpacing, thirdSegment.getTop() + ySpacing);
					}
					else
					{
						boundary = new TSRect(thirdSegment.getLeft() - xSpacing, firstSegment.getBottom() - ySpacing, thirdSegment.getRight() + xSpacing, firstSegment.getTop() + ySpacing);
					}
					boundaries.add(boundary);
					boundaryMap.put(node, boundary);
					boundaryMap.put(boundary, node);
				}
				else
				{
					// Every segment along the axis becomes an obstacle.
					java.util.Iterator pathEdgeIt = edge.pathEdges().iterator();
					while (pathEdgeIt.hasNext())
					{
						TSPEdge segment = (TSPEdge)pathEdgeIt.next();
						if (IsHorizontal(segment) != !horizontal)
						{
							edgeRects.add(new TSConstRect(segment.getLeft() - xSpacing, segment.getBottom() - ySpacing, segment.getRight() + xSpacing, segment.getTop() + ySpacing));
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AdjustBoundarySize(bool width)
		{
			// Width uses BottomMargin against GetGraphMargin, height uses TopMargin against
			// GetGraphScale.
			double size = settings.BottomMargin();
			double limit = settings.GetGraphMargin(GetGraph());
			if (!width)
			{
				size = settings.TopMargin();
				limit = settings.GetGraphScale(GetGraph());
			}
			// Resizes only when size exceeds twice the limit; with size 30 and limit 10 it becomes
			// 29.7 and is set on every boundary and first-segment rectangle.
			if (size > limit * 2.0d)
			{
				size = size - size * 0.01d;
				util.TSArrayList rects = new util.TSArrayList(boundaries);
				rects.addAll(firstSegmentRects);
				java.util.Iterator rectIt = rects.iterator();
				while (rectIt.hasNext())
				{
					TSRect rect = (TSRect)rectIt.next();
					if (width)
					{
						rect.setWidth(size);
					}
					else
					{
						rect.setHeight(size);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectNodeObstacles()
		{
			// Nodes in any of the four groups are excluded, since these are the nodes that may
			// move.
			NodeSet sideNodes = new NodeSet(settings.NodeGroupA());
			sideNodes.addAll(settings.NodeGroupB());
			sideNodes.addAll(settings.NodeGroupC());
			sideNodes.addAll(settings.NodeGroupD());
			nodeRects = new NodeList();
			java.util.Iterator graphIt = settings.GetItems().iterator();
			while (graphIt.hasNext())
			{
				TSDGraph graph = (TSDGraph)graphIt.next();
				double xMargin = settings.GetGraphSpacing(graph);
				double yMargin = settings.GetGraphPadding(graph);
				// Same 1% reduction as edge spacing in CollectRects.
				xMargin = xMargin - xMargin * 0.01d;
				yMargin = yMargin - yMargin * 0.01d;
				java.util.Iterator nodeIt = graph.nodes().iterator();
				while (nodeIt.hasNext())
				{
					TSDNode node = (TSDNode)nodeIt.next();
					if (!sideNodes.contains(node))
					{
						TSConstRect rect = new TSConstRect(node.getLeft() - xMargin, node.getBottom() - yMargin, node.getRight() + xMargin, node.getTop() + yMargin);
						nodeRects.add(rect);
						rectNodeMap.put(rect, node);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PruneBoundaries()
		{
			// Starts with every boundary kept; the pruner removes boundaries from this set, and
			// retainAll then applies the result to the list.
			NodeSet kept = new NodeSet(boundaries);
			RectPairPruner pruner = new RectPairPruner(this, kept);
			util.TSArrayList obstacles = new util.TSArrayList(edgeRects);
			obstacles.addAll(nodeRects);
			pruner.SweepPair(boundaries, obstacles);
			boundaries.retainAll(kept);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LinkBoundaries()
		{
			groupMap = new util.TSHashMap();
			NodeSet boundarySet = new NodeSet(boundaries);
			RectPairLinker linker = new RectPairLinker(this, boundarySet);
			// First-segment rectangles join the sweep so a boundary can be grouped with another
			// node's first segment.
			util.TSArrayList rects = new util.TSArrayList(boundaries);
			rects.addAll(firstSegmentRects);
			linker.SweepList(rects);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveBlockedBoundaries()
		{
			// Seeded with first-segment rectangles of nodes whose boundary was already pruned,
			// since those segments stay where they are.
			NodeSet taken = new NodeSet();
			NodeSet current = new NodeSet(boundaries);
			java.util.Iterator rectIt = firstSegmentRects.iterator();
			TSConstRect rect;
			TSDNode node;
			while (rectIt.hasNext())
			{
				rect = (TSConstRect)rectIt.next();
				node = (TSDNode)firstSegmentMap.get(rect);
				if (!current.contains(boundaryMap.get(node)))
				{
					taken.add(rect);
				}
			}
			// Greedy pass in sorted order: a boundary survives only if nothing in its group is
			// already taken; survivors mark themselves taken, and a dropped one marks its node's
			// first segment instead.
			rectIt = boundaries.iterator();
			while (rectIt.hasNext())
			{
				rect = (TSConstRect)rectIt.next();
				node = (TSDNode)boundaryMap.get(rect);
				java.util.List group = (java.util.List)groupMap.get(rect);
				bool blocked = false;
				if (group != null)
				{
					java.util.Iterator groupIt = group.iterator();
					while (groupIt.hasNext() && !blocked)
					{
						TSConstRect other = (TSConstRect)groupIt.next();
						if (taken.contains(other))
						{
							blocked = true;
						}
					}
				}
				if (blocked)
				{
					rectIt.remove();
					taken.add(firstSegmentMap.get(node));
				}
				else
				{
					taken.add(rect);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			ResetCaches();
			settings = (GraphValueSettings)GetInput();
			rectNodeMap = new util.TSHashMap();
			TSDGraph graph = GetGraph();
			TSDGraphManager manager = (TSDGraphManager)graph.getOwnerGraphManager();
			TSDGraph previousAnchor = manager.getAnchorGraph();
			// The graph is made the anchor for the duration of the passes and the previous anchor
			// restored afterwards.
			manager.setAnchorGraph(graph);
			CollectNodeObstacles();
			// Groups A to D map to sides 0 to 3.
			ProcessSide(settings.NodeGroupA(), 0);
			ProcessSide(settings.NodeGroupB(), 1);
			ProcessSide(settings.NodeGroupC(), 2);
			ProcessSide(settings.NodeGroupD(), 3);
			manager.setAnchorGraph(previousAnchor);
		}

		/// <summary>
		/// Accessors for the nested sweep classes.
		/// </summary>
		internal static java.util.Map GetNodeBoundaryMap(EdgeBoundaryLayout layout)
		{
			return layout.boundaryMap;
		}

		internal static java.util.Map GetSideMap(EdgeBoundaryLayout layout)
		{
			return layout.sideMap;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddRectToGroupOf(EdgeBoundaryLayout layout, TSConstRect rect, TSConstRect other)
		{
			layout.AddRectToGroup(rect, other);
		}

		internal class RectPairLinker : IntervalSweepBase
		{
			internal EdgeBoundaryLayout owner;

			private java.util.Set boundarySet;

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal RectPairLinker(EdgeBoundaryLayout layout, java.util.Set boundaries)
			{
				owner = layout;
				boundarySet = boundaries;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void ProcessPair(TSConstRect first, TSConstRect second)
			{
				if (boundarySet.contains(first))
				{
					EdgeBoundaryLayout.AddRectToGroupOf(owner, first, second);
				}
				if (boundarySet.contains(second))
				{
					EdgeBoundaryLayout.AddRectToGroupOf(owner, second, first);
				}
			}
		}

		internal class RectPairPruner : TwoSetSweepBase
		{
			internal EdgeBoundaryLayout owner;

			private java.util.Set candidates;

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal RectPairPruner(EdgeBoundaryLayout layout, java.util.Set kept)
			{
				owner = layout;
				candidates = kept;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void ProcessPair(TSConstRect boundary, TSConstRect obstacle)
			{
				TSDNode node = (TSDNode)EdgeBoundaryLayout.GetNodeBoundaryMap(owner).get(boundary);
				// Any obstacle other than the node's own third segment drops the boundary.
				if (EdgeBoundaryLayout.GetSideMap(owner).get(node) != obstacle)
				{
					candidates.remove(boundary);
				}
			}
		}
	}
}
