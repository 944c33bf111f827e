/*
 * Straightens jogs in orthogonal edge routes, one sweep direction at a time. Each direction
 * gathers node sides and the path pieces lying across the sweep, orders them by extent and builds
 * an overlap graph with EdgeIntersectionSweep. Each eligible jog is then moved in line with its
 * neighbours unless an overlapping earlier object would come closer than the summed spacing. Path
 * nodes left redundant are discarded only after the whole direction is done. ExecuteLayout makes
 * the layout graph the anchor for directions 0, 2, 1 and 3 in turn and restores the previous
 * anchor afterwards.
 */
namespace com.soldetro.common {

	using System;
	using com.soldetro.drawing;
	using com.soldetro.drawing.geometry;
	using com.soldetro.graph;
	using com.soldetro.service.layout;
	using com.soldetro.util;
	using java.util;

	public class EdgeSpacingLayout : EdgeSpacingBase {
	
		private GraphValueSettings graphSettings;

		private java.util.List nodesToDiscard;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   void ProcessDirection(int direction) {
			java.util.List objects = this.CollectObjects(direction);
			this.SortObjects(objects, direction);
			CollectionGraph overlapGraph = this.BuildOverlapGraph(objects);
			// Discards are queued for this direction only and applied after the loop. This keeps
			// the inEdge and outEdge neighbours that later segments read in place during the pass.
			this.nodesToDiscard.clear();
			java.util.Iterator objectIterator = objects.iterator();
			while (objectIterator.hasNext()) {
				RangedObject item = (RangedObject)objectIterator.next();
				if (item is EdgeSegment) {
					EdgeSegment segment = (EdgeSegment)item;
					// Only segments in state 0 or 1 whose path edge belongs to this layout's graph
					// are tried.
					if (segment.GetState() != 2 && (object)segment.GetPathEdge().getTransformGraph() == (object)this.GetGraph()) {
						this.TryStraightenSegment(segment, overlapGraph, direction);
					}
				}
			}
			objectIterator = this.nodesToDiscard.iterator();
			while (objectIterator.hasNext()) {
				TSPNode pathNode = (TSPNode)objectIterator.next();
				TSDEdge edge = (TSDEdge)((PrinoVanObject)pathNode).getOwner();
				edge.discard(pathNode);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   void TryStraightenSegment(EdgeSegment segment, CollectionGraph overlapGraph, int direction) {
			bool vertical = direction == 1 || direction == 3;
			bool forward = direction == 0 || direction == 1;
			// State 0 or 1 means neither neighbour was level with the piece. A first or last piece
			// keeps before or after at position, so both neighbours exist here.
			TSPEdge previousEdge = (TSPEdge)segment.GetPathEdge().getSourceNode().inEdge();
			TSPEdge nextEdge = (TSPEdge)segment.GetPathEdge().getTargetNode().outEdge();
			double previousCoord = (double)previousEdge.getSourceX();
			double nextCoord = (double)nextEdge.getTargetX();
			if (vertical) {
				previousCoord = (double)previousEdge.getSourceY();
				nextCoord = (double)nextEdge.getTargetY();
			}
			// The target is the larger neighbour coordinate, or the smaller when exactly one of
			// "state is 0" and "forward" holds. Example: forward with neighbours at 4 and 9 gives
			// 9 for state 0 and 4 for state 1.
			double targetCoord = java.lang.Math.max(previousCoord, nextCoord);
			if ((segment.GetState() == 0) ^ forward) {
				targetCoord = java.lang.Math.min(previousCoord, nextCoord);
			}
			TSDEdge ownerEdge = (TSDEdge)((PrinoVanObject)segment.GetPathEdge()).getOwner();
			TSPEdge beforePrevious = null;
			TSPEdge afterNext = null;
			// The pieces beyond the two neighbours never block the move; each stays null when its
			// neighbour is the owner's first or last piece.
			if (previousEdge != ownerEdge.getSourceEdge()) {
				beforePrevious = (TSPEdge)previousEdge.getSourceNode().inEdge();
			}
			if (nextEdge != ownerEdge.getTargetEdge()) {
				afterNext = (TSPEdge)nextEdge.getTargetNode().outEdge();
			}
			bool blocked = false;
			// Only objects with an edge into this segment's node can block. These are objects
			// before it in sweep order whose spans overlapped its span.
			java.util.Iterator edgeIterator = overlapGraph.GetNodeFor(segment).inEdges().iterator();
			while (edgeIterator.hasNext() && !blocked) {
				TSEdge overlapEdge = (TSEdge)edgeIterator.next();
				DataNode dataNode = (DataNode)overlapEdge.getSourceNode();
				RangedObject other = (RangedObject)dataNode.GetValue();
				if ((object)other.GetGraphObject() != (object)beforePrevious && (object)other.GetGraphObject() != (object)afterNext) {
					// The gap is measured in the sweep direction from the other object's extent to
					// the target. Example: forward, target 20, other at 14, required 8 gives gap
					// 6, which blocks.
					double gap = targetCoord - other.GetExtent();
					if (!forward) {
						gap = other.GetExtent() - targetCoord;
					}
					if (gap < this.GetRequiredSpacing(other, segment, vertical)) {
						blocked = true;
					}
				}
			}
			TSPNode sourceNode = (TSPNode)segment.GetPathEdge().getSourceNode();
			TSPNode targetNode = (TSPNode)segment.GetPathEdge().getTargetNode();
			if (!blocked) {
				// The move is skipped when a neighbour already at the target is the owner's first
				// piece, or its last piece on the other side.
				if (previousCoord != targetCoord || (object)sourceNode.inEdge() != (object)ownerEdge.getSourceEdge()) {
					if (nextCoord != targetCoord || (object)targetNode.outEdge() != (object)ownerEdge.getTargetEdge()) {
						if (vertical) {
							sourceNode.setCenterY(targetCoord);
							targetNode.setCenterY(targetCoord);
						} else {
							sourceNode.setCenterX(targetCoord);
							targetNode.setCenterX(targetCoord);
						}
						segment.SetExtent(targetCoord);
						// A neighbour ending at the target then has both ends at that coordinate,
						// so both bend nodes on its side are queued for discard.
						if (previousCoord == targetCoord) {
							this.nodesToDiscard.add(sourceNode);
							this.nodesToDiscard.add(sourceNode.inEdge().getSourceNode());
						}
						if (nextCoord == targetCoord) {
							this.nodesToDiscard.add(targetNode);
							this.nodesToDiscard.add(targetNode.outEdge().getTargetNode());
						}
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   double GetRequiredSpacing(RangedObject item, EdgeSegment segment, bool useMargin) {
			// Adds the other object's spacing to this segment's edge spacing. With useMargin,
			// graph spacing and edge margin are used; otherwise graph padding and edge scale are.
			// A node side adds its spacing only when its side is 1, and adds 0 otherwise.
			double itemSpacing = 0f;
			if (item is NodeSideSpan) {
				NodeSideSpan span = (NodeSideSpan)item;
				if (span.GetSide() == 1) {
					if (useMargin) {
						itemSpacing = (double)this.graphSettings.GetGraphSpacing((TSDGraph)span.GetNode().getOwnerGraph());
					} else {
						itemSpacing = (double)this.graphSettings.GetGraphPadding((TSDGraph)span.GetNode().getOwnerGraph());
					}
				}
			} else {
				itemSpacing = (double)this.GetEdgeSpacing((TSDEdge)item.GetGraphObject().getOwner(), useMargin);
			}
			double segmentSpacing = (double)this.GetEdgeSpacing((TSDEdge)((PrinoVanObject)segment.GetPathEdge()).getOwner(), useMargin);
			return itemSpacing + segmentSpacing;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   CollectionGraph BuildOverlapGraph(java.util.List items) {
			EdgeIntersectionSweep sweep;
			ItemGroup group;
			GraphHolder holder;
			sweep = new EdgeIntersectionSweep();
			group = new ItemGroup();
			group.SetItems((java.util.Collection)items);
			// The disabled group makes the sweep skip intervals that pass IsInsideRange.
			// DistanceSelector supplies each object's start and end as its span.
			group.SetEnabled(false);
			group.SetTarget((IWeightProvider)new DistanceSelector(this));
			sweep.Initialize((GraphObjectBase)group);
			sweep.RunStep();
			holder = (GraphHolder)sweep.GetOutput();
			return holder.GetGraph();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   void SortObjects(java.util.List items, int direction) {
			TSSort.sort(items, (java.util.Comparator)new OffsetComparer(this));
			// Sorting is by ascending extent, and reversing for directions 2 and 3 makes the
			// sweep, and so every overlap edge, run from high extent to low.
			if (direction == 2 || direction == 3) {
				java.util.Collections.reverse(items);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private   java.util.List CollectObjects(int direction) {
			NodeList objects = new NodeList();
			// Directions 0 and 2 read padding and scale; 1 and 3 keep spacing and margin.
			bool horizontal = direction == 0 || direction == 2;
			java.util.Iterator graphIterator = this.graphSettings.GetItems().iterator();
			while (graphIterator.hasNext()) {
				TSDGraph graph = (TSDGraph)graphIterator.next();
				double nodeSpacing = (double)this.graphSettings.GetGraphSpacing(graph);
				double edgeSpacing = (double)this.graphSettings.GetGraphMargin(graph);
				if (horizontal) {
					nodeSpacing = (double)this.graphSettings.GetGraphPadding(graph);
					edgeSpacing = (double)this.graphSettings.GetGraphScale(graph);
				}
				// Both values shrink by one percent, for example 20 to 19.8.
				nodeSpacing = (double)(nodeSpacing - nodeSpacing * 0.01);
				edgeSpacing = (double)(edgeSpacing - edgeSpacing * 0.01);
				java.util.Iterator elementIterator = graph.nodes().iterator();
				while (elementIterator.hasNext()) {
					TSDNode node = (TSDNode)elementIterator.next();
					((java.util.List)objects).add(new NodeSideSpan(node, 0, direction, nodeSpacing));
					((java.util.List)objects).add(new NodeSideSpan(node, 1, direction, nodeSpacing));
				}
				elementIterator = graph.edges().iterator();
				while (elementIterator.hasNext()) {
					TSDEdge edge = (TSDEdge)elementIterator.next();
					java.util.Iterator pathEdgeIterator = edge.pathEdges().iterator();
					while (pathEdgeIterator.hasNext()) {
						TSPEdge pathEdge = (TSPEdge)pathEdgeIterator.next();
						// A horizontal sweep keeps pieces that are not horizontal, and other
						// sweeps keep horizontal ones; every node adds its side 0 and side 1 spans
						// above.
						if (horizontal ^ this.IsHorizontal(pathEdge)) {
							((java.util.List)objects).add(new EdgeSegment(pathEdge, direction, edgeSpacing));
						}
					}
				}
			}
			// Intergraph edges of the settings' graphs are added as well. Their spacing is the
			// largest margin (directions 1 and 3) or scale (0 and 2) over their traversed graphs,
			// also shrunk by one percent.
			java.util.List intergraphEdges = TSCommonGraphLayoutHelper.getIntergraphEdgeList(new NodeSet((java.util.Collection)this.graphSettings.GetItems()));
			java.util.Iterator intergraphIterator = intergraphEdges.iterator();
			while (intergraphIterator.hasNext()) {
				TSDEdge edge = (TSDEdge)intergraphIterator.next();
				double spacing = (double)this.GetEdgeSpacing(edge, !horizontal);
				spacing = (double)(spacing - spacing * 0.01);
				java.util.Iterator pathEdgeIterator = edge.pathEdges().iterator();
				while (pathEdgeIterator.hasNext()) {
					TSPEdge pathEdge = (TSPEdge)pathEdgeIterator.next();
					if (horizontal ^ this.IsHorizontal(pathEdge)) {
						((java.util.List)objects).add(new EdgeSegment(pathEdge, direction, spacing));
					}
				}
			}
			return objects;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  EdgeSpacingLayout() {
			this.nodesToDiscard = new NodeList();
			GC.KeepAlive(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override   void ExecuteLayout() {
			// ResetCaches must come first, since it loads the settings that GetEdgeSpacing reads.
			this.ResetCaches();
			this.graphSettings = (GraphValueSettings)((AlgorithmBase)this).GetInput();
			TSDGraph    graph = this.GetGraph();
			TSDGraphManager manager = (TSDGraphManager)graph.getOwnerGraphManager();
			TSDGraph     previousAnchor = manager.getAnchorGraph();
			manager.setAnchorGraph(graph);
			// The horizontal-axis sweeps 0 and 2 run before 1 and 3, and each sweep works on the
			// coordinates left by the sweeps before it.
			this.ProcessDirection(0);
			this.ProcessDirection(2);
			this.ProcessDirection(1);
			this.ProcessDirection(3);
			// Labels and graph bounds are refreshed once, after all four directions have moved
			// nodes.
			TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph);
			graph.updateBounds();
			manager.setAnchorGraph(previousAnchor);
		}
	}
}
