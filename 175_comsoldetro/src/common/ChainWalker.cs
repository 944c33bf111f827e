/*
 * Gives indexed access to the child segments of an orthogonal edge router, walking them forward
 * or, after Reverse, from the far end. Segment, endpoint, port and direction lookups all honour
 * the reversed flag. The offsets and label-list arrays do not: they are indexed by walking
 * position and sized once, from the child count at construction. GetLeft, GetRight, GetTop and
 * GetBottom take one path edge's extent. When that path edge touches the edge's source or target,
 * they clip the extent at the connector, or else the node, at that end. GetDirectionBalance sums
 * the turns between consecutive segments.
 */
using System;

namespace com.soldetro.common
{
	internal class ChainWalker : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSDEdge GetEdge() {
			return router.GetEdge();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.OrientedSegment GetEndpoint(int i) {
			// Without reversal, index i maps straight to the router's child i. After Reverse it
			// counts from the other end: with 4 children, index 0 gives child 3 and index 3 gives
			// child 0. The cast requires the router to also be a PathShape, or it throws
			// InvalidCastException.
			if (!reversed) return ((global::com.soldetro.common.PathShape) router).GetChild(i);
			return ((global::com.soldetro.common.PathShape) router).GetChild(GetLength() - i - 1);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int GetLength() {
			// Reads the router's current child count on every call, while offsets and labelLists
			// keep the count from construction.
			return router.GetChildCount();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ChainWalker(global::com.soldetro.common.OrthogonalEdgeRouter2 router) : base() {
			this.router = router;
			reversed = false;
			// Both arrays are sized from GetLength, so router must be assigned first. Each label
			// slot gets its own empty NodeList, so GetLabelsAt never returns null for a valid
			// index.
			offsets = new double[GetLength()];
			labelLists = new global::java.util.List[GetLength()];
			int i = 0;
			while (i < GetLength()) {
				labelLists[i] = new global::com.soldetro.common.NodeList();
				i++;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.OrientedSegment GetStartEndpoint() {
			// Start and end ports swap when reversed, matching the reversed segment order in
			// GetEndpoint.
			if (!reversed) return router.GetStartPort();
			return router.GetEndPort();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.OrientedSegment GetEndEndpoint() {
			if (!reversed) return router.GetEndPort();
			return router.GetStartPort();
		}
		
		public virtual void Reverse() {
			// Reversal is one-way: calling it again leaves the walker reversed. Offsets and label
			// lists are not remapped, so values stored before this call then belong to the segment
			// at the opposite end.
			reversed = true;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int GetDirectionBalance() {
			int i = 0;
			global::java.util.Iterator iterator = router.GetChildren().iterator();
			// Takes the first segment without checking, so the router needs at least one child or
			// the iterator throws. The count uses the stored child order and ignores the reversed
			// flag.
			global::com.soldetro.common.Direction previous = ((global::com.soldetro.common.OrientedSegment) iterator.next()).GetOrientation();
			while (iterator.hasNext()) {
				global::com.soldetro.common.Direction current = ((global::com.soldetro.common.OrientedSegment) iterator.next()).GetOrientation();
				// Each consecutive pair must be a quarter turn. If previous equals
				// current.CounterClockwise() the balance drops by one, and if it equals
				// current.Clockwise() it rises by one. Any other pair, such as two parallel
				// segments, throws TSServiceException. Three segments with two turns of the first
				// kind give -2; one turn of each kind gives 0.
				if (previous == current.CounterClockwise()) i--; else if (previous == current.Clockwise()) i++; else
				{
					string s = "Unexpected combination of directions";
					throw new global::com.soldetro.service.TSServiceException(s);
				}
				previous = current;
			}
			return i;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List GetLabels() {
			// Returns the edge's own label list, not the per-position lists filled by AddLabel.
			return GetEdge().labels();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool IsEndpointMarked(int i) {
			// Reads the flipped state of the reversal-aware segment at walking position i.
			return GetEndpoint(i).IsFlipped();
		}
		
		public virtual double GetOffset(int i) {
			// Indexes the array built in the constructor. i must lie between 0 and the
			// construction-time child count minus one, or IndexOutOfRangeException is thrown.
			return offsets[i];
		}
		
		public virtual void SetOffset(int i, double d) {
			offsets[i] = d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddLabel(int i, global::com.soldetro.drawing.TSEdgeLabel tsedgelabel) {
			// Appends to the list for walking position i with no duplicate check.
			labelLists[i].add(tsedgelabel);
		}
		
		public virtual global::java.util.List GetLabelsAt(int i) {
			return labelLists[i];
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSEdgeLabel GetFirstLabel() {
			global::com.soldetro.drawing.TSEdgeLabel tsedgelabel = (global::com.soldetro.drawing.TSEdgeLabel) null;
			// Returns null when the edge has no labels.
			if (GetEdge().numberOfLabels() > 0) tsedgelabel = (global::com.soldetro.drawing.TSEdgeLabel) GetEdge().labels().get(0);
			return tsedgelabel;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetLeft(global::com.soldetro.drawing.TSPEdge tspedge) {
			// Starts from the path edge's own left. If this is the edge's first path edge and it
			// runs toward larger x, its left end is at the source, so the right side of the source
			// connector is used instead, or the source node's right side if there is no connector.
			// The edge's last path edge running toward smaller x takes the right side of the
			// target in the same way. Example: a first path edge from x 40 to 100, leaving a node
			// whose right is 50, gives 50.
			double d = (double) tspedge.getLeft();
			if ((double) tspedge.getSourceX() < (double) tspedge.getTargetX() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getSourceConnector().getRight(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getSourceNode()).getRight();
			} else if ((double) tspedge.getSourceX() > (double) tspedge.getTargetX() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getTargetConnector().getRight(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getTargetNode()).getRight();
			}
			return d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetRight(global::com.soldetro.drawing.TSPEdge tspedge) {
			// Mirror of GetLeft. The first path edge running toward smaller x, or the last one
			// running toward larger x, takes the left side of the connector or node at that end as
			// its right bound.
			double d = (double) tspedge.getRight();
			if ((double) tspedge.getSourceX() > (double) tspedge.getTargetX() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getSourceConnector().getLeft(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getSourceNode()).getLeft();
			} else if ((double) tspedge.getSourceX() < (double) tspedge.getTargetX() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getTargetConnector().getLeft(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getTargetNode()).getLeft();
			}
			return d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetTop(global::com.soldetro.drawing.TSPEdge tspedge) {
			// Starts from the path edge's bottom, not its top. The first path edge running toward
			// larger y, or the last one running toward smaller y, instead takes the top of the
			// connector or node at its smaller-y end.
			double d = (double) tspedge.getBottom();
			if ((double) tspedge.getSourceY() < (double) tspedge.getTargetY() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getSourceConnector().getTop(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getSourceNode()).getTop();
			} else if ((double) tspedge.getSourceY() > (double) tspedge.getTargetY() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getTargetConnector().getTop(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getTargetNode()).getTop();
			}
			return d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetBottom(global::com.soldetro.drawing.TSPEdge tspedge) {
			// Counterpart of GetTop: starts from the path edge's top. At the larger-y end it takes
			// the bottom of the connector or node there, when this is the edge's first or last
			// path edge.
			double d = (double) tspedge.getTop();
			if ((double) tspedge.getSourceY() > (double) tspedge.getTargetY() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getSourceConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getSourceConnector().getBottom(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getSourceNode()).getBottom();
			} else if ((double) tspedge.getSourceY() < (double) tspedge.getTargetY() && (global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetEdge() == (global::com.soldetro.graph.PrinoVanObject) tspedge) {
				if ((global::com.soldetro.graph.PrinoVanObject) GetEdge().getTargetConnector() != (global::com.soldetro.graph.PrinoVanObject) null) d = (double) GetEdge().getTargetConnector().getBottom(); else d = (double) ((global::com.soldetro.drawing.TSDNode) GetEdge().getTargetNode()).getBottom();
			}
			return d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.Direction GetDirection(int i) {
			// Reversal flips both the segment chosen and its direction, so a reversed walker
			// reports each segment as traversed backwards.
			global::com.soldetro.common.Direction direction = GetEndpoint(i).GetOrientation();
			if (reversed) direction = direction.Opposite();
			return direction;
		}
		
		private global::com.soldetro.common.OrthogonalEdgeRouter2 router;
		
		/// <summary>
		/// Set only by Reverse and never cleared.
		/// </summary>
		private bool reversed;
		
		/// <summary>
		/// One slot per child at construction, indexed by walking position; each starts at 0.0
		/// until SetOffset.
		/// </summary>
		private double[] offsets;
		
		private global::java.util.List[] labelLists;
	}
}
