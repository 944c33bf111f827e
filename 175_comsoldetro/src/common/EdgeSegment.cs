/*
 * Turns one straight piece of a routed edge path into a ranged object for one sweep direction. Its
 * span runs along the piece and its extent is the piece's cross coordinate, read on y for
 * directions 1 and 3 and on x otherwise. The span is widened by the spacing at each end where the
 * neighbouring piece bends toward the sweep's forward side. A state records how both neighbours
 * bend, and EdgeSpacingLayout uses it to pick pieces it may straighten.
 */
namespace com.soldetro.common {
	using com.soldetro.drawing;
	using com.soldetro.graph;

	internal class EdgeSegment : RangedObject {
	
		internal const   int StateClear = 0;
		internal const   int StateOverlap = 1;
		internal const   int StateMixed = 2;
		
		private TSPEdge pathEdge;

		private int state;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal  EdgeSegment(TSPEdge edge, int direction, double spacing) {
			this.state = 2;
			pathEdge = edge;
			bool vertical = direction == 1 || direction == 3;
			double start = (double)edge.getSourceX();
			double end = (double)edge.getTargetX();
			double position = (double)edge.getSourceY();
			if (!vertical) {
				start = (double)edge.getSourceY();
				end = (double)edge.getTargetY();
				position = (double)edge.getSourceX();
			}
			TSDEdge owner = (TSDEdge)((PrinoVanObject)pathEdge).getOwner();
			double before = position;
			double after = position;
			TSPEdge neighbor;
			// The owner edge's first piece has no previous neighbour and its last none after it,
			// so before or after then stays at position.
			if (pathEdge != owner.getSourceEdge()) {
				neighbor = (TSPEdge)pathEdge.getSourceNode().inEdge();
				if (vertical) {
					before = (double)neighbor.getSourceY();
				} else {
					before = (double)neighbor.getSourceX();
				}
			}
			if (pathEdge != owner.getTargetEdge()) {
				neighbor = (TSPEdge)pathEdge.getTargetNode().outEdge();
				if (vertical) {
					after = (double)neighbor.getTargetY();
				} else {
					after = (double)neighbor.getTargetX();
				}
			}
			// Reversing the span also swaps the neighbour coordinates, so before always belongs to
			// the lower end.
			if (start > end) {
				double swap = start;
				start = end;
				end = swap;
				swap = before;
				before = after;
				after = swap;
			}
			// Directions 0 and 1 widen an end whose neighbour lies above the position, 2 and 3 one
			// whose neighbour lies below. Example: direction 0, position 10, before 15, after 5,
			// spacing 2 turns span [0,8] into [-2,8].
			bool forward = direction == 0 || direction == 1;
			if (forward) {
				if (before > position) {
					start = start - spacing;
				}
				if (after > position) {
					end = end + spacing;
				}
			} else {
				if (before < position) {
					start = start - spacing;
				}
				if (after < position) {
					end = end + spacing;
				}
			}
			this.SetStart(start);
			this.SetEnd(end);
			this.SetExtent(position);
			this.state = 2;
			// A neighbour level with the piece keeps state 2, and bends to opposite sides give 1.
			// Both bends below in directions 0 and 1, or both above in 2 and 3, give 0; the other
			// same-side cases keep 2.
			if (before != position && after != position) {
				if (before < position && after < position) {
					if (forward) {
						this.state = 0;
					}
				} else if (before > position && after > position) {
					if (!forward) {
						this.state = 0;
					}
				} else {
					this.state = 1;
				}
			}
		}

		internal virtual    TSPEdge GetPathEdge() {
			return pathEdge;
		}

		public virtual   int GetState() {
			return this.state;
		}

		internal override    PrinoVanObject GetGraphObject() {
			return pathEdge;
		}
	}
}
