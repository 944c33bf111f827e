/*
 * Keeps four per-side sweep states for a cell and answers queries over the port lists on each side
 * and on the sides beside it. Sides are indexed 0 to 3: (side + 1) % 4 and (side + 3) % 4 give the
 * two adjacent sides, and (side + 2) % 4 gives the opposite one. Each SweepState holds a head and
 * tail port, a nearest port and a distance. Lists are walked from head through Previous or from
 * tail through Next. The left and right neighbour queries look past a port into its
 * SecondaryNetwork when that port has no boundary.
 */
namespace com.soldetro.common
{
	public sealed class QuadEdge : global::java.lang.Object
	{
		/// <summary>
		/// Walks from the head through Previous and returns the first port whose Sequence exceeds
		/// sequence, or null when none does; a port with an equal Sequence is skipped.
		/// </summary>
		public Port SeekForward(int side, int sequence)
		{
			Port result = this.Sides[side].head;
			for (;;)
			{
				if (result == null || result.Sequence > sequence)
				{
					break;
				}
				result = result.Previous;
			}
			return result;
		}

		/// <summary>
		/// Walks from the tail through Next and returns the first port whose BaseLevel is below
		/// level, or null.
		/// </summary>
		public Port SeekBackward(int side, int level)
		{
			Port result = this.Sides[side].tail;
			for (;;)
			{
				if (result == null || result.BaseLevel < level)
				{
					break;
				}
				result = result.Next;
			}
			return result;
		}

		public Port SeekBackwardRotated(int side, int level)
		{
			// Searches the opposite side with the level negated; for side 3 that is side 1 with
			// -level.
			Port result = this.SeekBackward((side + 2) % 4, -level);
			return result;
		}

		public Port SeekForwardRotated(int side, int sequence)
		{
			Port result = this.SeekForward((side + 2) % 4, -sequence);
			return result;
		}

		public Port GetPrimaryEdge(int side)
		{
			// Falls back to nearest only when the side has no head port.
			Port edge = this.Sides[side].nearest;
			if (this.Sides[side].head != null)
			{
				edge = this.Sides[side].head;
			}
			return edge;
		}

		public Port GetRotatedPrevEdge(int side)
		{
			return this.Sides[(side + 3) % 4].nearest;
		}

		public Port GetRotatedNextEdge(int side)
		{
			return this.Sides[(side + 1) % 4].nearest;
		}

		public Port GetFirstEdge(int side)
		{
			return this.Sides[side].head;
		}

		public Port GetLeftNeighborEdge(int side, bool forward)
		{
			SweepState state = this.Sides[(side + 3) % 4];
			Port port;
			// Forward takes the head of the left side and backward its tail; GetRightNeighborEdge
			// uses the reverse pair.
			if (forward)
			{
				port = state.head;
			}
			else
			{
				port = state.tail;
			}
			Port edge = state.nearest;
			// A port that leads into another network without a boundary defers to that network's
			// nearest on the same rotated side.
			if (port != null && port.SecondaryNetwork != null && !port.HasBoundary())
			{
				edge = port.SecondaryNetwork.Sides[(side + 3) % 4].nearest;
			}
			return edge;
		}

		public Port GetRightNeighborEdge(int side, bool forward)
		{
			SweepState state = this.Sides[(side + 1) % 4];
			Port port;
			if (forward)
			{
				port = state.tail;
			}
			else
			{
				port = state.head;
			}
			Port edge = state.nearest;
			if (port != null && port.SecondaryNetwork != null && !port.HasBoundary())
			{
				edge = port.SecondaryNetwork.Sides[(side + 1) % 4].nearest;
			}
			return edge;
		}

		public double GetNegatedWeightPrev(int side)
		{
			return -this.Sides[(side + 3) % 4].distance;
		}

		public double GetWeightNext(int side)
		{
			return this.Sides[(side + 1) % 4].distance;
		}

		public QuadEdge()
		{
			this.Offsets = new double[2];
			this.Sides = new SweepState[4];
			for (int i = 0; i < 4; i++)
			{
				this.Sides[i] = new SweepState();
			}
			this.Offsets[0] = 0.0;
			this.Offsets[1] = 0.0;
			// Leaves every nearest null, while Offsets starts as two zeros.
			this.ClearEdges();
		}

		public void ClearOffsets()
		{
			// After this call Offsets is null until it is reassigned.
			this.Offsets = null;
		}

		public void SetVertexEdge(PlanarSubdivision subdivision, int side)
		{
			this.Sides[side].nearest = subdivision.halfEdgeHeads[side];
		}

		public void CopyEdgesFrom(QuadEdge other)
		{
			for (int i = 0; i < 4; i++)
			{
				this.Sides[i].nearest = other.Sides[i].nearest;
			}
		}

		public void MergeSidesFrom(QuadEdge other)
		{
			for (int i = 0; i < 4; i++)
			{
				this.Sides[i].MergeFrom(other.Sides[i]);
			}
		}

		public void AssignSidesFrom(QuadEdge other)
		{
			for (int i = 0; i < 4; i++)
			{
				this.Sides[i].CopyFrom(other.Sides[i]);
			}
		}

		public void ResetAllSides()
		{
			for (int i = 0; i < 4; i++)
			{
				this.Sides[i].Advance();
			}
		}

		public Port CreateEdgeAt(int side)
		{
			// The new port becomes both head and tail, so the side's list is reset to this one
			// port.
			Port port = new Port(side);
			port.Twin = null;
			port.PrimaryNetwork = this;
			port.Previous = null;
			port.Next = null;
			this.Sides[side].tail = port;
			this.Sides[side].head = port;
			return port;
		}

		public void ClearEdges()
		{
			int i = 0;
			while (i < 4)
			{
				this.Sides[i].nearest = null;
				i++;
			}
		}

		public double GetNegatedPrevLength(int side)
		{
			return -this.Sides[(side + 3) % 4].NearestDistance();
		}

		public double GetNextLength(int side)
		{
			return this.Sides[(side + 1) % 4].NearestDistance();
		}

		public double GetLeftNeighborLength(int side, bool forward)
		{
			SweepState state = this.Sides[(side + 3) % 4];
			Port port;
			if (forward)
			{
				port = state.head;
			}
			else
			{
				port = state.tail;
			}
			double length = (double)state.NearestDistance();
			if (port != null && port.SecondaryNetwork != null && !port.HasBoundary())
			{
				length = (double)port.SecondaryNetwork.Sides[(side + 3) % 4].NearestDistance();
			}
			return length;
		}

		public double GetRightNeighborLength(int side, bool forward)
		{
			SweepState state = this.Sides[(side + 1) % 4];
			Port port;
			if (forward)
			{
				port = state.tail;
			}
			else
			{
				port = state.head;
			}
			double length = (double)state.NearestDistance();
			if (port != null && port.SecondaryNetwork != null && !port.HasBoundary())
			{
				length = (double)port.SecondaryNetwork.Sides[(side + 1) % 4].NearestDistance();
			}
			return length;
		}

		public void RebuildSides()
		{
			// Boundary ports overwrite nearest as the walk goes on, so the last one reached from
			// the head wins. Every other port must have a SecondaryNetwork, whose same-side state
			// is merged in.
			this.ClearEdges();
			for (int i = 0; i < 4; i++)
			{
				Port port = this.Sides[i].head;
				while (port != null)
				{
					if (port.HasBoundary())
					{
						this.Sides[i].nearest = port;
					}
					else
					{
						this.Sides[i].MergeFrom(port.SecondaryNetwork.Sides[i]);
					}
					port = port.Previous;
				}
			}
		}

		public SweepState[] Sides;

		public PlanarSubdivision Vertex;

		public double Length;

		public QuadEdge Next;

		public int Index;

		public QuadEdge Previous;

		public double[] Offsets;
	}
}
