/*
 * Keeps the plane divided into rectangular cells (QuadEdge), stored in a doubly linked list headed
 * by cellHead, with cellCount tracking its size. Each cell has four Sides indexed 0 to 3: side+2
 * is the opposite side, and side+1 and side+3 are its neighbours. Sides 2 and 3 store coordinates
 * and orders negated, so every side's value acts as an upper bound. SplitCell and SplitFace cut a
 * cell in two and join the halves with a twin pair of ports from LinkEdge. MergeCells reverses
 * that, and ProcessSweep orders cells along one direction to pass side data from cell to cell.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class PlanarSubdivision : java.lang.Object
	{
		/// <summary>
		/// Register increments this counter; starting at -1 makes the first id it returns 0.
		/// </summary>
		public int idCounter;

		public NodeQueue edgeIndex;

		public ObjectPool faceRegistry;

		public Port[] halfEdgeHeads;

		/// <summary>
		/// Head of the cell list. AddCell inserts at the front and RemoveCell unlinks, so the
		/// newest cell comes first.
		/// </summary>
		public QuadEdge cellHead;

		public int cellCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			// RemoveCell moves cellHead forward on each pass, so the loop ends once the list is
			// empty.
			while (true)
			{
				if (this.cellHead != null)
				{
					this.RemoveCell(this.cellHead);
					continue;
				}
				break;
			}
			this.faceRegistry.ReleaseAll();
			this.edgeIndex.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Register(FlowRouter router)
		{
			// Each call resets the index and attaches only the given router.
			this.idCounter++;
			this.edgeIndex.Reset();
			this.edgeIndex.Attach(router);
			return this.idCounter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PlanarSubdivision()
		{
			this.cellHead = null;
			this.idCounter = -1;
			this.edgeIndex = new NodeQueue();
			this.faceRegistry = new ObjectPool();
			this.halfEdgeHeads = new Port[4];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge CreateFromBounds(TBox bounds)
		{
			QuadEdge cell = this.AddCell();
			// Sides 0 and 1 take the second and third box sides as given. Sides 2 and 3 take the
			// fourth and first negated, which keeps the upper-bound convention.
			cell.Sides[0].Set(bounds.GetSecondSideValue(), bounds.GetSecondSide().GetId(), (OrientedSegment)bounds.GetSecondSide());
			cell.Sides[1].Set(bounds.GetThirdSideValue(), bounds.GetThirdSide().GetId(), (OrientedSegment)bounds.GetThirdSide());
			cell.Sides[2].Set(-bounds.GetFourthSideValue(), -bounds.GetFourthSide().GetId(), (OrientedSegment)bounds.GetFourthSide());
			cell.Sides[3].Set(-bounds.GetFirstSideValue(), -bounds.GetFirstSide().GetId(), (OrientedSegment)bounds.GetFirstSide());
			cell.Length = bounds.Environment;
			return cell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge FindCellAcross(QuadEdge cell, EditableSegment segment, bool boundary)
		{
			// GetRightEdge splits on side 1, and LinkEdge sets the new port's SecondaryNetwork to
			// the newly created cell. This therefore returns that cell, or null when the segment
			// falls outside the cell.
			Port edge = this.GetRightEdge(cell, segment, boundary);
			QuadEdge result;
			if (edge == null)
			{
				result = null;
			}
			else
			{
				result = edge.SecondaryNetwork;
			}

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge FindAdjacentCell(QuadEdge cell, QuadEdge other)
		{
			// Merges other into cell across side 1. A null result means the two cells do not fit
			// together and nothing was changed.
			return this.MergeCells(cell, other, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ProcessAllSweeps()
		{
			int i;
			// Runs one topological sweep per side, in order 0 to 3.
			for (i = 0; i < 4; i++)
			{
				this.ProcessSweep(i);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Port GetLeftEdge(QuadEdge cell, EditableSegment segment, bool boundary)
		{
			return this.SplitCell(cell, segment, 0, boundary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Port GetRightEdge(QuadEdge cell, EditableSegment segment, bool boundary)
		{
			return this.SplitCell(cell, segment, 1, boundary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge CellFromEdge(Port edge)
		{
			// Merges the two cells on either side of the port, across the port's own orientation.
			return this.MergeCells(edge.PrimaryNetwork, edge.SecondaryNetwork, edge.orientation);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Port SplitFace(Port edge, bool boundary)
		{
			Port result;
			// Splits only when the port belongs to a cell and follows a port of the same
			// orientation. The cut runs along side+1 at the port's endX and Sequence.
			if (edge != null && edge.PrimaryNetwork != null && edge.Previous != null && edge.Previous.orientation == edge.orientation)
			{
				OrientedSegment segment = edge.GetRightAttribute();
				QuadEdge cell = edge.PrimaryNetwork;
				QuadEdge newCell = this.AddCell();
				int side = edge.orientation;
				newCell.AssignSidesFrom(cell);
				newCell.Length = cell.Length;
				newCell.CopyEdgesFrom(cell);
				// cell keeps side+1 at the port's values, and the copy gets the opposite side with
				// those values negated, following the upper-bound convention.
				cell.Sides[(side + 1) % 4].Set(edge.endX, edge.Sequence, segment);
				newCell.Sides[(side + 3) % 4].Set(-edge.endX, -edge.Sequence, segment);
				// The first pass walks the ports after edge and moves those at relative
				// orientation 0 or 1 into newCell. When the orientation changes to anything other
				// than side+1, it moves that last port and stops.
				Port current = edge.FindFirstOccupiedBucket();
				while (current != edge)
				{
					if ((current.orientation - side + 4) % 4 >= 2)
					{
						break;
					}

					Port moved = current;
					current = current.FindFirstOccupiedBucket();
					if (moved.Previous == null || current.orientation != moved.orientation)
					{
						if ((current.orientation + 4 - side) % 4 != 1)
						{
							moved.AttachTo(newCell);
							break;
						}
					}

					moved.AttachTo(newCell);
				}

				// The second pass covers ports on the opposite side (relative 2). Ports ending at
				// or below -edge.Sequence move whole; ports straddling it are split by
				// SpliceOpposite first, then moved.
				while (current != edge)
				{
					if ((current.orientation - side + 4) % 4 != 2)
					{
						break;
					}

					Port moved = current;
					current = current.FindFirstOccupiedBucket();
					if (moved.Sequence <= -edge.Sequence)
					{
						moved.AttachTo(newCell);
					}
					else if (moved.BaseLevel < -edge.Sequence && moved.Sequence > -edge.Sequence)
					{
						moved.SpliceOpposite(segment);
						moved.AttachTo(newCell);
					}
				}

				Port link = this.LinkEdge(cell, newCell, segment, (side + 1) % 4);
				if (boundary)
				{
					link.SetBoundary(true);
				}
				result = link;
			}
			else
			{
				result = null;
			}

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ProcessSweep(int side)
		{
			// Topological ordering: each cell's Index counts the ports on its side list, and cells
			// with no such ports start the queue.
			NodeList queue = new NodeList();
			QuadEdge cell = this.cellHead;
			while (true)
			{
				if (cell == null)
				{
					break;
				}

				cell.Index = 0;
				Port edge = cell.Sides[side].head;
				while (true)
				{
					if (edge == null)
					{
						break;
					}

					cell.Index++;
					edge = edge.Previous;
				}

				if (cell.Index == 0)
				{
					((EdgeList)queue).addLast(cell);
				}

				cell = cell.Next;
			}

			this.ProcessQueue((EdgeList)queue, side, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ProcessQueue(EdgeList queue, int side, bool flag)
		{
			while (true)
			{
				if (((java.util.List)queue).isEmpty())
				{
					break;
				}

				QuadEdge cell = (QuadEdge)queue.getFirst();
				queue.removeFirst();
				Port edge = cell.Sides[side].head;
				// Each port on a cell's opposite side lowers the count of the cell it leads to, so
				// a cell leaves the queue only after all cells pointing at it are done. Cells
				// caught in a cycle never reach zero and are never processed.
				cell.SetVertexEdge(this, side);
				while (true)
				{
					if (edge == null)
					{
						break;
					}

					bool merged = false;
					// A boundary port stops propagation: the side records that port as nearest
					// instead of merging the neighbour's side data.
					if (edge.HasBoundary())
					{
						cell.Sides[side].nearest = edge;
						cell.Sides[side].isMerged = merged;
					}
					else
					{
						cell.Sides[side].MergeFrom(edge.SecondaryNetwork.Sides[side]);
					}

					edge = edge.Previous;
				}

				edge = cell.Sides[(side + 2) % 4].head;
				while (true)
				{
					if (edge == null)
					{
						break;
					}

					edge.SecondaryNetwork.Index--;
					if (edge.SecondaryNetwork.Index == 0)
					{
						queue.addLast(edge.SecondaryNetwork);
					}

					edge = edge.Previous;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveCell(QuadEdge cell)
		{
			if (cell.Next != null)
			{
				cell.Next.Previous = cell.Previous;
			}

			if (cell.Previous != null)
			{
				cell.Previous.Next = cell.Next;
			}
			else
			{
				this.cellHead = cell.Next;
			}

			// cellCount stays accurate only when cells are added through AddCell and removed
			// through here.
			this.cellCount--;
			cell.ClearOffsets();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Port SplitCell(QuadEdge cell, OrientedSegment segment, int side, bool boundary)
		{
			// For sides 2 and 3, the segment's coordinate and order are negated to match the
			// stored convention.
			double coord = segment.GetCrossCoord();
			int order = segment.GetOrder();
			if (side > 1)
			{
				coord = -coord;
				order = -order;
			}

			int near = side;
			int far = (side + 2) % 4;
			int previousSide = (side + 3) % 4;
			int nextSide = (side + 1) % 4;
			Port result;
			// The cut must fall inside the cell: coord between -far.distance and near.distance,
			// and order between -far.index and near.index. Example for side 0: bounds 2 and 10
			// with coord 5 leave cell spanning 2..5 and give newCell 5..10.
			if (cell == null || -cell.Sides[far].distance > coord || cell.Sides[near].distance < coord || -cell.Sides[far].index > order || cell.Sides[near].index < order)
			{
				result = null;
			}
			else
			{
				QuadEdge newCell = this.AddCell();
				newCell.AssignSidesFrom(cell);
				cell.Sides[near].Set(coord, order, segment);
				newCell.Sides[far].Set(-coord, -order, segment);
				newCell.Length = cell.Length;
				newCell.CopyEdgesFrom(cell);
				// The head is re-read on each pass, so the loop ends only once AttachTo has moved
				// the whole near side into newCell.
				Port edge = cell.Sides[near].head;
				while (true)
				{
					if (edge == null)
					{
						break;
					}

					edge.AttachTo(newCell);
					edge = cell.Sides[near].head;
				}

				// Neighbouring sides are split by order. Ports wholly past the cut move to
				// newCell; ports straddling it are spliced against the segment first.
				edge = cell.Sides[nextSide].head;
				while (true)
				{
					if (edge == null)
					{
						break;
					}

					Port following = edge.Previous;
					if (-edge.Sequence >= order)
					{
						edge.AttachTo(newCell);
					}
					else if (-edge.BaseLevel > order)
					{
						edge.SpliceOpposite(segment);
						edge.AttachTo(newCell);
					}

					edge = following;
				}

				edge = cell.Sides[previousSide].head;
				while (true)
				{
					if (edge == null)
					{
						break;
					}

					Port following = edge.Previous;
					if (edge.BaseLevel >= order)
					{
						edge.AttachTo(newCell);
					}
					else if (edge.Sequence > order)
					{
						// Here the piece returned by SpliceOpposite moves, whereas on nextSide the
						// original port moves after splicing.
						Port split = edge.SpliceOpposite(segment);
						split.AttachTo(newCell);
					}

					edge = following;
				}

				Port link = this.LinkEdge(cell, newCell, segment, side);
				if (boundary)
				{
					link.SetBoundary(true);
				}

				result = link;
			}

			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge MergeCells(QuadEdge cell, QuadEdge other, int side)
		{
			int near = side;
			int far = (side + 2) % 4;
			int previousSide = (side + 3) % 4;
			int nextSide = (side + 1) % 4;
			// Cells merge only if other sits directly across side with matching extents and orders
			// on all three shared sides. Otherwise null is returned before anything changes.
			if (cell.Sides[near].distance != -other.Sides[far].distance
				|| cell.Sides[nextSide].distance != other.Sides[nextSide].distance
				|| cell.Sides[previousSide].distance != other.Sides[previousSide].distance)
			{
				return null;
			}

			if (cell.Sides[near].index != -other.Sides[far].index
				|| cell.Sides[nextSide].index != other.Sides[nextSide].index
				|| cell.Sides[previousSide].index != other.Sides[previousSide].index)
			{
				return null;
			}

			// Every port on the shared boundary must link the two cells to each other.
			Port edge = other.Sides[far].head;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				if (edge.SecondaryNetwork != cell)
				{
					return null;
				}

				edge = edge.Previous;
			}

			edge = cell.Sides[near].head;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				if (edge.SecondaryNetwork != other)
				{
					return null;
				}

				edge = edge.Previous;
			}

			// The shared boundary ports are dissolved: partners are unpaired and both twin halves
			// reset, and the loop runs until other's far side list is empty.
			edge = other.Sides[far].head;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				Port twin = edge.Twin;
				if (edge.Partner != null)
				{
					edge.UnpairPartner();
				}

				if (twin.Partner != null)
				{
					twin.UnpairPartner();
				}

				edge.Reset();
				twin.Reset();
				edge = other.Sides[far].head;
			}

			// cell takes over other's outer side, then all of other's remaining ports move to cell
			// before other is unlinked.
			cell.Sides[side].CopyFrom(other.Sides[side]);
			edge = other.Sides[near].head;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				edge.AttachTo(cell);
				edge = other.Sides[near].head;
			}

			edge = other.Sides[previousSide].head;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				edge.AttachTo(cell);
				edge = other.Sides[previousSide].head;
			}

			edge = other.Sides[nextSide].tail;
			while (true)
			{
				if (edge == null)
				{
					break;
				}

				edge.AttachTo(cell);
				edge = other.Sides[nextSide].tail;
			}

			cell.ResetAllSides();
			cell.MergeSidesFrom(other);
			this.RemoveCell(other);
			return cell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Port LinkEdge(QuadEdge cell, QuadEdge other, OrientedSegment segment, int side)
		{
			// The twin gets the left and right attributes swapped because the other cell sees the
			// shared segment from the opposite side. Direction 1 and 2 mark the two halves.
			int far = (side + 2) % 4;
			int previousSide = (side + 3) % 4;
			int nextSide = (side + 1) % 4;
			OrientedSegment leftSegment = cell.Sides[previousSide].edge;
			OrientedSegment rightSegment = cell.Sides[nextSide].edge;
			Port edge = cell.CreateEdgeAt(side);
			edge.AssignAttribute(segment);
			edge.AssignLeftAttribute(leftSegment);
			edge.AssignRightAttribute(rightSegment);
			edge.SecondaryNetwork = other;
			edge.Partner = null;
			edge.Direction = 1;
			Port twin = other.CreateEdgeAt(far);
			twin.AssignAttribute(segment);
			twin.AssignLeftAttribute(rightSegment);
			twin.AssignRightAttribute(leftSegment);
			twin.SecondaryNetwork = cell;
			twin.Partner = null;
			twin.Direction = 2;
			edge.Twin = twin;
			twin.Twin = edge;
			return edge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge AddCell()
		{
			this.cellCount++;
			QuadEdge cell = new QuadEdge();
			cell.Next = this.cellHead;
			cell.Previous = null;
			// Vertex refers back to the subdivision that owns the cell.
			cell.Vertex = this;
			if (this.cellHead != null)
			{
				this.cellHead.Previous = cell;
			}

			this.cellHead = cell;
			return cell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuadEdge FindCellBelow(QuadEdge cell, QuadEdge other)
		{
			// Merges across side 0.
			return this.MergeCells(cell, other, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Port FindEdgeBetween(QuadEdge cell, QuadEdge other, OrientedSegment segment)
		{
			// Links on side 1, always creating a new twin pair rather than searching for one.
			return this.LinkEdge(cell, other, segment, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Port FindEdgeWith(QuadEdge cell, QuadEdge other, EditableSegment segment)
		{
			// Links on side 0, always creating a new twin pair.
			return this.LinkEdge(cell, other, segment, 0);
		}
	}
}
