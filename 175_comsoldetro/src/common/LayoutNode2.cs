/*
 * Layout node holding a SpacedRange payload and its horizontal extent minX to maxX, with originX
 * starting at minX. SetPayload fills that extent from the range's low and high values, and
 * LoadCoordinates from its computed start and end. CreatePorts then builds three NodePorts, for
 * the low end, middle and high end, and two NodeSpans whose ranks come from the limit orders of
 * neighbouring nodes. Each NodeSpan computes its ranks once in its constructor, so CreatePorts has
 * to run after the edges, their ownerNode fields and any extraEdges from AddEdge are in place.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.common {

	[Serializable]
	public sealed class LayoutNode2 : com.soldetro.graph.TSNode {
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeTypeInfo() {
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacedRange GetPayload() {
			return (SpacedRange)
			getUserObject();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadCoordinates() {
			// Unlike SetPayload, this leaves side and mark untouched and only recomputes the
			// extent from the current payload.
			minX = (double)
				(
					GetPayload()
					.ComputeStart()
				)
			;
			maxX = (double)
				(
					GetPayload()
					.ComputeEnd()
				)
			;
			originX = (double)minX;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CreatePorts() {
			lowPort = new NodePort(this, -1);
			midPort = new NodePort(this, 0);
			highPort = new NodePort(this, 1);
			forwardSpan = new NodeSpan(this, true);
			backwardSpan = new NodeSpan(this, false);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LayoutNode2() {
			// Edges added here count toward NodeSpan ranks alongside in- and out-edges.
			extraEdges = (java.util.List) 
				(new com.soldetro.util.TSArrayList(1));
		}


		protected LayoutNode2(SerializationInfo info, StreamingContext context) : base(info, context) {
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPayload(SpacedRange range) {
			// The low value is read through a cast to LimitRange, so a payload that is not a
			// LimitRange throws here; side and mark are reset each time a payload is set.
			minX = (double)
				(
					((LimitRange)range)
					.GetLowValue()
				)
			;
			maxX = (double)
				(
					range.GetHighValue()
				)
			;
			originX = (double)minX;
			setUserObject(
				range
			);
			side = -1;
			mark = 0;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override object clone() {
			LayoutNode2 copy = (LayoutNode2)
				base.clone();
			copy.originX = (double)originX;
			copy.minX = (double)minX;
			copy.maxX = (double)
				maxX
					;
			return copy;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddEdge(LayoutEdge edge) {
			extraEdges.add(
				edge
			);
		}


		private const long SerialVersionUid = 1L;

		internal double originX;

		internal double minX;

		internal double maxX;

		internal int mark;

		internal int side;

		internal NodePort lowPort;

		internal NodePort highPort;

		internal NodeSpan forwardSpan;

		internal NodeSpan backwardSpan;

		internal java.util.List extraEdges;

		internal NodePort midPort;


		public sealed class NodePort : java.lang.Object {
			[MethodImpl(MethodImplOptions.NoInlining)]
			public int GetSlot() {
				// Packs limit order and port kind into one sortable slot, e.g. low order 4 and
				// high order 6 give 13 for the low port, 14 for the middle and 18 for the high
				// port.
				if (side == -1) {
					return owner.GetPayload().GetLowLimit().GetOrder() * 3 + 1;
				}

				if (side == 1) {
					return owner.GetPayload().GetHighLimit().GetOrder() * 3;
				}

				return owner.GetPayload().GetLowLimit().GetOrder() * 3 + 2;
			}


			public double GetCoordinate() {
				if (side == -1) {
					return owner.minX;
				}

				if (side == 1) {
					return owner.maxX;
				}

				// Any side other than -1 or 1 gives the midpoint, e.g. minX 2 and maxX 8 give 5.
				return (owner.minX + owner.maxX) / 2.0;
			}


			public LayoutNode2 owner;

			public int side;

			internal LayoutNode2 node;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public NodePort(LayoutNode2 parent, int portSide) {
				this.node = parent;
				side = portSide;
				owner = parent;
			}
		}


		public sealed class NodeSpan : java.lang.Object {
			private int minRank;

			private int maxRank;

			public int GetRank() {
				// Forward spans get odd ranks from the smallest neighbour order, backward spans
				// even ranks from the largest, e.g. minRank 3 gives 7 and maxRank 5 gives 10.
				if (isForward) {
					return (minRank) * 2 + 1;
				}

				return (maxRank) * 2;
			}


			public bool isForward;

			public LayoutNode2 owner;

			internal LayoutNode2 node;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public NodeSpan(LayoutNode2 parent, bool forward) {
				this.node = parent;
				isForward = (byte) (forward ? 1 : 0) != 0;
				owner = parent;
				this.ComputeRanks();
			}


			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ComputeRanks() {
				// With no edges at all the bounds stay at int.MaxValue and int.MinValue, which
				// under default unchecked arithmetic make GetRank return -1 forward and 0
				// backward.
				int low = 2147483647;
				int high = -2147483648;
				java.util.Iterator iterator = owner.inEdges().iterator();
				while (iterator.hasNext()) {
					object obj = iterator.next();
					LayoutEdge edge = (LayoutEdge)obj;
					LayoutNode2 other = edge.ownerNode;
					low = java.lang.Math.min(
						low,
						other.GetPayload().GetLowLimit().GetOrder()
					);
					high = java.lang.Math.max(
						high,
						other.GetPayload().GetHighLimit().GetOrder()
					);
				}

				// This loop walks the outEdges and widens the bounds by the nodes owning them.
				iterator = owner.outEdges().iterator();
				while (iterator.hasNext()) {
					LayoutEdge edge2 = (LayoutEdge)iterator.next();
					LayoutNode2 other2 = edge2.ownerNode;
					low = java.lang.Math.min(
						low,
						other2.GetPayload().GetLowLimit().GetOrder()
					);
					high = java.lang.Math.max(
						high,
						other2.GetPayload().GetHighLimit().GetOrder()
					);
				}

				// Extra edges widen the bounds by both their source and target nodes rather than
				// by ownerNode.
				iterator = owner.extraEdges.iterator();
				while (iterator.hasNext()) {
					LayoutEdge edge3 = (LayoutEdge)iterator.next();
					LayoutNode2 other3 = edge3.GetSourceLayoutNode();
					low = java.lang.Math.min(
						low,
						other3.GetPayload().GetLowLimit().GetOrder()
					);
					high = java.lang.Math.max(
						high,
						other3.GetPayload().GetHighLimit().GetOrder()
					);
					other3 = edge3.GetTargetLayoutNode();
					low = java.lang.Math.min(
						low,
						other3.GetPayload().GetLowLimit().GetOrder()
					);
					high = java.lang.Math.max(
						high,
						other3.GetPayload().GetHighLimit().GetOrder()
					);
				}

				minRank = low;
				maxRank = high;
			}
		}

	}
}
