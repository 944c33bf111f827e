/*
 * Wraps one EditableSegment as a LinkedEdge whose weight, group, id and base segment all come from
 * that segment. Left and right neighbours are set from outside, and Reset turns them into the
 * source and target ends, each tagged with a side of -1, 0 or 1 taken from the segment's start or
 * end neighbour.
 */
namespace com.soldetro.common {
	public sealed class BinaryNode : LinkedEdge {
		private EditableSegment segment;
		private BinaryNode left;
		private BinaryNode right;
		internal static EdgeOrderComparer orderComparer;

		public static void ClassInit() {
		}

		protected internal sealed override double GetWeight() {
			return this.segment.GetCrossCoord();
		}

		public BinaryNode GetLeft() {
			return this.left;
		}

		public BinaryNode GetRight() {
			return this.right;
		}

		/// <summary>
		/// Yields 0 when there is no segment or when the start neighbour has a different endpoint
		/// pair, compared by reference. Otherwise a forward neighbour gives -1 and a backward one
		/// gives 1, and the sign flips when the segment is reversed, so a forward neighbour on a
		/// reversed segment gives 1.
		/// </summary>
		private int GetStartSide() {
			int side = 0;
			if (this.segment != null) {
				OrientedSegment neighbor = this.segment.GetStartNeighbor();
				if ((object)neighbor.GetEndpointPair() != (object)this.segment.GetEndpointPair()) {
					side = 0;
				} else {
					if (neighbor.IsForward()) {
						side = -1;
					} else {
						side = 1;
					}

					if (this.segment.IsReversedDirection()) {
						side = -side;
					}
				}
			}

			return side;
		}

		/// <summary>
		/// Mirrors GetStartSide with the signs swapped: a forward end neighbour gives 1 and a
		/// backward one gives -1, before the same reversal flip.
		/// </summary>
		private int GetEndSide() {
			int side = 0;
			if (this.segment != null) {
				OrientedSegment neighbor = this.segment.GetEndNeighbor();
				int differentPair = !((object)neighbor.GetEndpointPair() == (object)this.segment.GetEndpointPair()) ? 1 : 0;
				if (differentPair != 0) {
					side = 0;
				} else {
					if (neighbor.IsForward()) {
						side = 1;
					} else {
						side = -1;
					}

					if (this.segment.IsReversedDirection()) {
						side = -side;
					}
				}
			}

			return side;
		}

		public BinaryNode(EditableSegment segment) {
			this.segment = segment;
		}

		protected internal sealed override Orientation GetGroup() {
			return this.segment.GetOrientationNode();
		}

		public EditableSegment GetSource() {
			return this.segment;
		}

		public void SetLeft(BinaryNode node) {
			this.left = node;
		}

		public void SetRight(BinaryNode node) {
			this.right = node;
		}

		/// <summary>
		/// Left and right are read as they are now, so neighbours set later take effect only after
		/// another Reset.
		/// </summary>
		public sealed override void Reset() {
			this.sourceEnd = new LinkedEdge.EdgeEnd(this.GetLeft(), this.GetStartSide());
			base.targetEnd = new LinkedEdge.EdgeEnd(this.GetRight(), this.GetEndSide());
		}

		public override int GetDegree() {
			return this.segment.GetId();
		}

		internal sealed override OrientedSegment GetNodeBase() {
			return this.segment;
		}

		public sealed override global::java.util.List GetSegments() {
			return CollectionUtil.CreateSingletonList((object)this);
		}

		static BinaryNode() {
			LinkedEdge.ResetStatics();
			orderComparer = new EdgeOrderComparer();
		}
	}
}
