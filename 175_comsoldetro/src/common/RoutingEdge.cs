/*
 * Routed edge built from an ordered list of SortKey segments, one per box on the path, where the
 * first segment's Secondary and the last segment's Primary hold the cost vectors of the two ends.
 * Setup builds those keys from a node list and decides whether the list reads backwards by
 * comparing keys from both ends inward. It then sums distances between consecutive boxes into
 * Weight and reverses the list when it is inverted. Accessors such as GetStartNode, GetStartPort2
 * and AttachStart branch on the inverted flag to map logical start and end onto the stored first
 * and last segment. Edges order by Weight, then segment count, then segment keys, then edge ID.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.drawing;
using com.soldetro.util;

namespace com.soldetro.common {

	public sealed class RoutingEdge : LayoutElement, java.lang.Comparable {
		public sealed override RouteProfile GetOwner() => routingParams;


		/// <summary>
		/// Set by DetermineInversion and left true after Setup reverses the list; every logical
		/// start and end accessor branches on it.
		/// </summary>
		public bool inverted;

		public EdgeList segments;

		private EdgeRoutingParams routingParams;

		private TBox sourceNode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareSegments(RoutingEdge other) {
			// Ties on Weight fall to segment count, then to the first unequal pair of keys
			// compared position by position, e.g. equal weights with 3 and 4 segments give -1
			// without comparing keys.
			int result = 0;
			if (Weight < other.Weight) {
				result = -1;
			} else if (Weight > other.Weight) {
				result = 1;
			} else if (GetSegmentCount() < other.GetSegmentCount()) {
				result = -1;
			} else if (GetSegmentCount() > other.GetSegmentCount()) {
				result = 1;
			} else {
				for (int i = 0; i < GetSegmentCount() && result == 0; i++) {
					SortKey mine = GetSegment(i);
					SortKey theirs = other.GetSegment(i);
					result = mine.compareTo(
						theirs
					);
				}
			}


			return result;
		}


		public TSDEdge GetEdge() {
			TSDEdge result = null;
			// Null when no routing parameters are attached.
			if (routingParams is {}) {
				result = routingParams.edge;
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override RoutedPath CreateState() {
			return new OrthogonalEdgeRouter2(
				GetEdge(),
				GetSourceNode(),
				GetInteriorNodes()
			);
		}


		public EdgeList GetSegments() => segments;


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AttachStart(DistanceVector costs) {
			// Logical start is the last segment's Primary when inverted and the first segment's
			// Secondary otherwise.
			if (inverted) {
				((SortKey)
					segments.getLast()
				).Primary.CopyFrom(costs);
			} else {
				((SortKey)
					segments.getFirst()
				).Secondary.CopyFrom(costs);
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AttachEnd(DistanceVector costs) {
			// Mirror of AttachStart: the logical end is the first segment's Secondary when
			// inverted.
			if (inverted) {
				((SortKey)
					segments.getFirst()
				).Secondary.CopyFrom(costs);
			} else {
				((SortKey)
					segments.getLast()
				).Primary.CopyFrom(costs);
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistanceVector GetStartPort2() {
			DistanceVector result;
			if (inverted) {
				result = ((SortKey)
					segments.getLast()
				).Primary;
			} else {
				result = ((SortKey)
					segments.getFirst()
				).Secondary;
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public DistanceVector GetEndPort2() {
			DistanceVector result;
			if (inverted) {
				result = ((SortKey)
					segments.getFirst()
				).Secondary;
			} else {
				result = ((SortKey)
					segments.getLast()
				).Primary;
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoutingEdge(EdgeRoutingParams parameters, TBox source, java.util.List nodes) {
			// BuildSegments inside Setup replaces this list again.
			segments = (EdgeList) 
				(new NodeList());
			Setup(source, nodes, parameters);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExtendBy(double margin) {
			// When the first box needs a detour, a new key for its Owner2 box is placed second in
			// the list, with cost 0 only on the side opposite the detour side and infinity on the
			// other three; the last box gets the mirrored treatment, with the new key second to
			// last.
			int side = FindDetourSide(GetFirstNode(), (
				GetSegment(0)
			).Secondary, margin);

			SortKey key;
			DistanceVector costs;
			if (side >= 0) {
				key = (SortKey) segments.removeFirst();
				costs = new DistanceVector(4);
				costs.FillAll(
					double.PositiveInfinity
				);
				costs.SetAt(
					LayoutMath.OppositeDirection(side),
					(double) 0f
				);
				segments.addFirst(
					new SortKey(key.Layout.Owner2, costs, (DistanceVector) null)
				);
				segments.addFirst(key);
			}

			side = FindDetourSide(
				GetLastNode(),
				(
					GetSegment(segments.size() - 1)
				).Primary,
				margin
			);
			if (side >= 0) {
				key = (SortKey) segments.removeLast();
				costs = new DistanceVector(4);
				costs.FillAll(
					double.PositiveInfinity
				);
				costs.SetAt(
					LayoutMath.OppositeDirection(side),
					(double) 0f
				);
				segments.addLast(
					new SortKey(key.Layout.Owner2, (DistanceVector) null, costs)
				);
				segments.addLast(key);
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetSegmentCount() => segments.size();


		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortKey GetSegment(int i) {
			return (SortKey)
			((java.util.List)segments).get(i);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize(TBox first, TBox last, TBox source, java.util.List interior, EdgeRoutingParams parameters) {
			// The list runs first box, interior boxes if any, then last box, so a null interior
			// yields a two-segment edge.
			java.util.List list = new NodeList();
			((EdgeList)list).add(first);
			if (interior is {}) {
				((java.util.List)list).addAll(
					interior
				);
			}

			((EdgeList)list).add(last);
			Setup(source, (java.util.List) list, parameters);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private int FindDetourSide(TBox node, DistanceVector costs, double margin) {
			// Each branch pairs one value of the only finite cost side (1, 3, 2 or 0) with a test
			// of the box's side ids against its owner's and a distance test against half the
			// connector width or height plus margin; any other case, an inactive box, or Owner2
			// equal to GetOwner() gives -1.
			int result = -1;
			if (node.IsActive()) {
				int side = costs.IndexOfOnlyFinite();
				ConnectorBounds2 bounds = (ConnectorBounds2) node;
				TBox owner = bounds.Owner2;
				if (bounds.Owner2 != bounds.GetOwner()) {
					if (bounds.GetSecondSideId() < owner.GetSecondSideId() &&
						bounds.GetFourthSideId() > owner.GetFourthSideId() &&
						bounds.GetThirdSideId() < owner.GetFirstSideId() &&
						bounds.GetThirdSideValue() > owner.GetFirstSideValue() - bounds.GetConnector().getWidth() / 2.0 - margin &&
						side == 1) {
						result = side;
					} else if (bounds.GetSecondSideId() < owner.GetSecondSideId() &&
						bounds.GetFourthSideId() > owner.GetFourthSideId() &&
						bounds.GetFirstSideId() > owner.GetThirdSideId() &&
						bounds.GetFirstSideValue() < owner.GetThirdSideValue() + bounds.GetConnector().getWidth() / 2.0 + margin &&
						side == 3) {
						result = side;
					} else if (bounds.GetThirdSideId() < owner.GetThirdSideId() &&
						bounds.GetFirstSideId() > owner.GetFirstSideId() &&
						bounds.GetFourthSideId() >= owner.GetSecondSideId() &&
						bounds.GetFourthSideValue() <= owner.GetSecondSideValue() + bounds.GetConnector().getHeight() / 2.0 + margin &&
						side == 2) {
						result = side;
					} else if (bounds.GetThirdSideId() < owner.GetThirdSideId() &&
						bounds.GetFirstSideId() > owner.GetFirstSideId() &&
						bounds.GetSecondSideId() <= owner.GetFourthSideId() &&
						bounds.GetSecondSideValue() >= owner.GetFourthSideValue() - bounds.GetConnector().getHeight() / 2.0 - margin &&
						side == 0) {
						result = side;
					}
				}
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Setup(TBox source, java.util.List nodes, EdgeRoutingParams parameters) {
			// Order matters: routingParams must be set before BuildSegments reads its limits, keys
			// must exist before DetermineInversion, and reversal comes last, after Weight is
			// summed; e.g. boxes A, B, C give Weight = d(A,B) + d(B,C).
			sourceNode = source;
			routingParams = parameters;
			base.Spacing = 0.0f;
			base.Size = new Vector2D();
			BuildSegments(nodes);
			DetermineInversion();
			Weight = 0.0f;
			for (int i = 0; i < GetSegmentCount() - 1; i++) {
				Weight =
						Weight + GetOrderedNode(i).GetDistance(
							GetOrderedNode(i + 1)
						)
							
					;
			}

			if (inverted) {
				ReverseSegments();
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildSegments(java.util.List nodes) {
			segments = (EdgeList) 
				(new NodeList());
			int index = 0;
			java.util.Iterator iterator = nodes.iterator();
			while (iterator.hasNext()) {
				object obj = iterator.next();
				SortKey key = new SortKey((TBox)obj, (DistanceVector) null, (DistanceVector) null);
				// The first key's Secondary gets the horizontal limits and the last key's Primary
				// the vertical limits; a single-node list takes only the first branch.
				if (index == 0) {
					key.Secondary.AddVector(
						routingParams.GetHorizontalLimits()
					);
				} else if (index == nodes.size() - 1) {
					key.Primary.AddVector(
						routingParams.GetVerticalLimits()
					);
				}

				segments.addLast(key);
				index++;
			}
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox GetNodeAt(int i) {
			return (GetSegment(i)).Layout;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox GetOrderedNode(int i) {
			if (inverted) {
				// Maps a logical index onto storage, e.g. with 5 segments and inverted set, index
				// 0 reads position 4.
				i = GetSegmentCount() - 1 - i;
			}

			return GetNodeAt(i);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox GetFirstNode() {
			return ((SortKey)
				segments.getFirst()
			).Layout;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox GetLastNode() {
			return ((SortKey)
				segments.getLast()
			).Layout;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeList GetInteriorNodes() {
			NodeList nodes = new NodeList();
			java.util.Iterator iter = segments.iterator();
			// Skips the first key, collects the rest, then drops the last box, leaving only the
			// interior boxes.
			iter.next();
			while (iter.hasNext()) {
				TBox node = 
					(
						(SortKey) iter.next()
					).Layout
				;
				((EdgeList)nodes).addLast(node);
			}

			((EdgeList)nodes).removeLast();
			return nodes;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetId() {
			return GetEdge()
					.getID();
		}


		public TBox GetSourceNode() => sourceNode;


		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReverseSegments() {
			EdgeList list = segments;
			segments = (EdgeList) 
				(new NodeList());
			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext()) {
				object obj = iterator.next();
				SortKey key = (SortKey)obj;
				// Each key has its slots swapped as it is prepended, so the new list is reversed
				// with Primary and Secondary exchanged, and the old list is emptied.
				key.SwapSlots();
				segments.addFirst(key);
			}

			((java.util.List)list).clear();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool DetermineInversion() {
			java.util.List list = new NodeList();
			((java.util.List)list).addAll(segments);
			inverted = false;
			// Compares keys pairwise from both ends moving inward, and the first unequal pair
			// decides: a first key greater than its partner sets inverted, a smaller one keeps it
			// false, and all-equal pairs leave it false.
			while (((EdgeList)list).size() > 1) {
				SortKey first = 
					(
						(SortKey) ((EdgeList)list).removeFirst()
					)
				;
				SortKey last = 
					(
						(SortKey) ((EdgeList)list).removeLast()
					)
				;
				int order = first.compareTo(last);
				if (order > 0) {
					inverted = true;
					return inverted;
				}

				if (order < 0) {
					return inverted;
				}
			}

			return inverted;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoutingEdge(TSDEdge tsde, TBox first, TBox last, TBox source, java.util.List interior) {
			segments = (EdgeList) 
				(new NodeList());
			Initialize(first, last, source, interior, new EdgeRoutingParams());
			// Initialize creates fresh EdgeRoutingParams, and the drawing edge is attached only
			// after Setup has run.
			routingParams.edge = 
				tsde;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox GetStartNode() {
			TBox result;
			if (inverted) {
				result = GetLastNode();
			} else {
				result = GetFirstNode();
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox GetEndNode() {
			TBox result;
			if (inverted) {
				result = GetFirstNode();
			} else {
				result = GetLastNode();
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compareTo(object obj) {
			// Null sorts before this and the same instance compares equal; after that
			// CompareSegments decides and edge IDs break remaining ties.
			if (obj is null) {
				return 1;
			}

			RoutingEdge other = (RoutingEdge) obj;
			if (other == this) {
				return 0;
			}

			int order = CompareSegments(other);
			int result;
			if (order != 0) {
				result = order;
			} else if (GetId() > other.GetId()) {
				result = 1;
			} else if (GetId() < other.GetId()) {
				result = -1;
			} else {
				result = 0;
			}

			return result;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public double ComputeInverseLength(LayoutSlot slot) {
			// Walks the chain of linked slots, adding each box's larger side difference and the
			// distance between consecutive boxes, floors the total at Weight and returns its
			// reciprocal, e.g. two boxes of size 4 spaced 2 apart with Weight at most 10 give 10
			// and 0.1; a zero total returns 1.
			TBox box = (TBox) slot.Node;
			double length = 0.0f;
			LayoutSlot next = slot.LinkedSlot;
			length += java.lang.Math.max(
				box.GetThirdSideValue() - box.GetFirstSideValue(),
				box.GetSecondSideValue() - box.GetFourthSideValue()
			);
			while (next is {}) {
				TBox previous = box;
				box = (TBox) next.Node;
				length += previous.GetDistance(
					box
				);
				length += java.lang.Math.max(
					box.GetThirdSideValue() - box.GetFirstSideValue(),
					box.GetSecondSideValue() - box.GetFourthSideValue()
				);
				next = next.LinkedSlot;
			}

			length = java.lang.Math.max(
				length,
				Weight
			);
			double result;
			if (length == 0.0f) {
				result = 1.0f;
			} else {
				result = 1.0f / length;
			}

			return result;
		}


		public sealed override void Accept(FlowRouter router) {
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TBox GetStartPort() {
			// Unlike GetStartNode, these ignore inverted and return the stored first and last
			// boxes.
			return ((SortKey)
				segments.getFirst()
			).Layout;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TBox GetEndPort() {
			return ((SortKey)
				segments.getLast()
			).Layout;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Release() {
			((java.util.List)segments).clear();
			segments = (EdgeList) null;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DumpDebug(int indent) {
			// Prints the inverted flag, base.Spacing and the horizontal and vertical limit vectors
			// at the given indent.
			TSSystem.println(
				(object) "TSRoutingEdge",
				indent
			);
			TSSystem.print(
				"Inveted=",
				indent
			);
			TSSystem.println(
				inverted,
				indent
			);
			TSSystem.print(
				"Weight=",
				indent
			);
			TSSystem.println(
				base.Spacing,
				indent
			);
			TSSystem.print(
				"SourceSides:",
				indent
			);
			TSSystem.print(
				(object) routingParams.GetHorizontalLimits(),
				indent
			);
			TSSystem.print(
				" TargetSides:",
				indent
			);
			TSSystem.println(
				(object) routingParams.GetVerticalLimits(),
				indent
			);
		}


		[HideFromJava]
		int System.IComparable.CompareTo(object other) {
			return compareTo(other);
		}

	}
}
