/*
 * Runs a greedy improvement pass over a planar subdivision. Every non-boundary port of every cell
 * is queued once, with a port and its twin counting as one edge. Ports are then taken
 * widest-first, and ImproveEdge decides whether to restructure around each one. When it does,
 * SwapEdge splits faces and FlipEdge merges the two cells beside a port. Each first pulls the
 * affected sides out of the queue and afterwards queues the sides of the resulting cells, so the
 * queue follows the changed network. Candidates and CandidateSet are updated together on every add
 * and remove, and Optimize returns the summed gain.
 */
using com.soldetro.util;
using java.util;


namespace com.soldetro.common
{
    public sealed class EdgeOptimizer : java.lang.Object
    {
        /// <summary>
        /// Subdivision being optimized; set by Optimize and used by SwapEdge and FlipEdge to split
        /// and merge cells.
        /// </summary>
        internal PlanarSubdivision Network;
        /// <summary>
        /// Number of ports taken from the queue and handed to ImproveEdge during Optimize.
        /// </summary>
        internal long ProcessedCount;
        internal long InsertCount;
        /// <summary>
        /// Net count of structural changes: each SwapEdge adds one and each FlipEdge subtracts one,
        /// while InsertCount counts both.
        /// </summary>
        internal long BalanceCount;
        /// <summary>
        /// Queue size right after the first pass over all cells, before any port is processed.
        /// </summary>
        internal long InitialCount;
        /// <summary>
        /// Ordered queue of pending ports; its first element is the widest port according to
        /// CandidateComparer.
        /// </summary>
        internal TSTreeSet Candidates;
        /// <summary>
        /// Membership index mirroring Candidates, used for the contains tests on a port and its
        /// twin.
        /// </summary>
        internal java.util.Set CandidateSet;

        public EdgeOptimizer()
        {
            this.Network = (PlanarSubdivision)null;
            this.ProcessedCount = 0L;
            this.InsertCount = 0L;
            this.BalanceCount = 0L;
            this.InitialCount = 0L;
            this.Candidates = new TSTreeSet((Comparator)new CandidateComparer(this));
            this.CandidateSet = (java.util.Set)new NodeSet();
        }

        /// <summary>
        /// Queues every cell's ports, then keeps taking the widest pending port and letting
        /// ImproveEdge act on it until the queue is empty. Ports re-queued by swaps and flips are
        /// handled in the same loop, so it ends only once processing stops adding work. Returns the
        /// sum of all gains.
        /// </summary>
        public double Optimize(PlanarSubdivision subdivision)
        {
            TSServiceInterruptHelper.isInterrupted();
            this.Network = subdivision;
            double totalGain = 0.0f;
            // Cells form a singly linked list starting at cellHead.
            QuadEdge cell = this.Network.cellHead;
            while (cell != null)
            {
                this.EnqueueCellEdges(cell);
                cell = cell.Next;
            }
            this.InitialCount = (long)this.Candidates.size();
            Port port = this.DequeueCandidate();
            while (port != null)
            {
                totalGain = (double)totalGain + (double)this.ImproveEdge(port);
                port = this.DequeueCandidate();
                ++this.ProcessedCount;
            }
            return totalGain;
        }

        /// <summary>
        /// Removes the first port of the ordered queue from both collections and returns it, or
        /// returns null when the queue is empty, which ends the Optimize loop.
        /// </summary>
        internal Port DequeueCandidate()
        {
            TSServiceInterruptHelper.isInterrupted();
            Port port = (Port)null;
            if (!this.Candidates.isEmpty())
            {
                port = (Port)(object)this.Candidates.first();
                this.Candidates.remove((object)port);
                this.CandidateSet.remove((object)port);
            }
            return port;
        }

        /// <summary>
        /// Queues the chain of ports on one side, walking from head through Previous until null.
        /// </summary>
        internal void EnqueueCellSides(SweepState state)
        {
            Port port = state.head;
            while (port != null)
            {
                this.EnqueueEdge(port);
                port = port.Previous;
            }
        }

        /// <summary>
        /// Boundary ports are never queued, and a port is skipped when it or its twin is already
        /// pending, so each edge appears in the queue at most once.
        /// </summary>
        internal void EnqueueEdge(Port port)
        {
            if (port.HasBoundary() || this.CandidateSet.contains((object)port) || this.CandidateSet.contains((object)port.Twin))
                return;
            this.Candidates.add(port);
            this.CandidateSet.add(port);
        }

        /// <summary>
        /// Sides are indexed 0 to 3, the same range that the (orientation + k) % 4 lookups in
        /// SwapEdge and FlipEdge use.
        /// </summary>
        internal void EnqueueCellEdges(QuadEdge cell)
        {
            int side = 0;
            while (side < 4)
            {
                this.EnqueueCellSides(cell.Sides[side]);
                ++side;
            }
        }

        internal void RemoveCellSides(SweepState state)
        {
            Port port = state.head;
            while (port != null)
            {
                this.RemoveEdge(port);
                port = port.Previous;
            }
        }

        /// <summary>
        /// Drops an edge from the queue whether it was queued under this port or under its twin;
        /// null ports, boundary ports and edges not queued are ignored.
        /// </summary>
        internal void RemoveEdge(Port port)
        {
            if (port == null || port.HasBoundary())
                return;
            if (this.CandidateSet.contains((object)port))
            {
                this.Candidates.remove((object)port);
                this.CandidateSet.remove((object)port);
            }
            else
            {
                if (!this.CandidateSet.contains((object)port.Twin))
                    return;
                this.Candidates.remove((object)port.Twin);
                this.CandidateSet.remove((object)port.Twin);
            }
        }

        /// <summary>
        /// Each break flag is 0 when the neighbouring port on that side continues in the same
        /// orientation, and 1 otherwise, including when there is no neighbour. Each continuing
        /// neighbour adds the primary-cell length on the port's side, or the secondary-cell length
        /// on the twin's side, to cost. The change is made only when cost is below the port's
        /// width, and the difference is returned as gain. Example: Width 10, only Next continuing,
        /// primaryLength 4 gives cost 4 and gain 6, one SwapEdge on port.Next, then FlipEdge.
        /// </summary>
        internal double ImproveEdge(Port port)
        {
            TSServiceInterruptHelper.isInterrupted();
            int nextBreak = port.Next != null && port.Next.orientation == port.orientation ? 0 : 1;
            int twinPreviousBreak = port.Twin.Previous == null || port.Twin.Previous.orientation != port.Twin.orientation ? 1 : 0;
            int previousBreak = port.Previous == null || port.Previous.orientation != port.orientation ? 1 : 0;
            int twinNextBreak = port.Twin.Next == null || port.Twin.Next.orientation != port.Twin.orientation ? 1 : 0;
            // Both lengths are measured in the direction after the port's orientation, as weight
            // to the next minus negated weight to the previous, on the cell on each side of the
            // port.
            double secondaryLength = (double)(port.SecondaryNetwork.GetWeightNext(LayoutMath.NextDirection(port.orientation)) - port.SecondaryNetwork.GetNegatedWeightPrev(LayoutMath.NextDirection(port.orientation)));
            double primaryLength = (double)(port.PrimaryNetwork.GetWeightNext(LayoutMath.NextDirection(port.orientation)) - port.PrimaryNetwork.GetNegatedWeightPrev(LayoutMath.NextDirection(port.orientation)));
            double cost = 0.0f;
            if (nextBreak == 0)
                cost += primaryLength;
            if (previousBreak == 0)
                cost += primaryLength;
            if (twinPreviousBreak == 0)
                cost += secondaryLength;
            if (twinNextBreak == 0)
                cost += secondaryLength;
            double gain = 0.0f;
            // When cost equals or exceeds Width nothing changes and 0 is returned.
            if (cost < (double)port.Width())
            {
                gain = (double)port.Width() - cost;
                // Each continuing neighbour is split off by SwapEdge before FlipEdge merges the
                // two cells next to port.
                if (nextBreak == 0)
                    this.SwapEdge(port.Next);
                if (twinPreviousBreak == 0)
                    this.SwapEdge(port.Twin);
                if (previousBreak == 0)
                    this.SwapEdge(port);
                if (twinNextBreak == 0)
                    this.SwapEdge(port.Twin.Next);
                this.FlipEdge(port);
            }
            return gain;
        }

        /// <summary>
        /// Splits the face at port. The side of the primary cell opposite the port, (orientation +
        /// 2) % 4 (for example side 3 for orientation 1), is dequeued first. After the split, that
        /// side is re-queued for both the original cell and the new cell reached through the split
        /// port's SecondaryNetwork, and the split port itself is queued too.
        /// </summary>
        internal void SwapEdge(Port port)
        {
            QuadEdge cell = port.PrimaryNetwork;
            this.RemoveCellSides(cell.Sides[(port.orientation + 2) % 4]);
            Port split = this.Network.SplitFace(port, false);
            QuadEdge other = split.SecondaryNetwork;
            this.EnqueueCellSides(cell.Sides[(port.orientation + 2) % 4]);
            this.EnqueueCellSides(other.Sides[(port.orientation + 2) % 4]);
            this.EnqueueEdge(split);
            ++this.InsertCount;
            ++this.BalanceCount;
        }

        /// <summary>
        /// Merges the cells on both sides of port. The port itself, plus the end ports of the sides
        /// (orientation + 1) % 4 and (orientation + 3) % 4 on both cells (sides 1 and 3 for
        /// orientation 0), leave the queue before CellFromEdge runs. Afterwards the merged cell's
        /// two matching sides are queued again.
        /// </summary>
        internal void FlipEdge(Port port)
        {
            int orientation = port.orientation;
            this.RemoveEdge(port.PrimaryNetwork.Sides[(orientation + 1) % 4].head);
            this.RemoveEdge(port.PrimaryNetwork.Sides[(orientation + 3) % 4].tail);
            this.RemoveEdge(port.SecondaryNetwork.Sides[(orientation + 1) % 4].tail);
            this.RemoveEdge(port.SecondaryNetwork.Sides[(orientation + 3) % 4].head);
            this.RemoveEdge(port);
            QuadEdge merged = this.Network.CellFromEdge(port);
            this.EnqueueCellSides(merged.Sides[(orientation + 1) % 4]);
            this.EnqueueCellSides(merged.Sides[(orientation + 3) % 4]);
            ++this.InsertCount;
            --this.BalanceCount;
        }

        /// <summary>
        /// Dequeues all four sides of a cell, the inverse of EnqueueCellEdges.
        /// </summary>
        internal void RemoveCellEdges(QuadEdge cell)
        {
            int index = 0;
            while (index < 4)
            {
                this.RemoveCellSides(cell.Sides[index]);
                ++index;
            }
        }

        /// <summary>
        /// Ranks wider ports first, then higher Weight, then higher Sequence, then higher
        /// BaseLevel; the same object compares equal outright. Example: equal widths with Weight 5
        /// against 3 gives 3 - 5 = -2, so the weight-5 port comes first.
        /// </summary>
        internal sealed class CandidateComparer : java.lang.Object, Comparator
        {
            internal EdgeOptimizer owner;

            internal CandidateComparer(EdgeOptimizer optimizer)
            {
                this.owner = optimizer;
            }

            public int compare(object a, object b)
            {
                Port first = (Port)a;
                Port second = (Port)b;
                if (first == second)
                    return 0;
                if (first.Width() < second.Width())
                    return 1;
                if (first.Width() > second.Width())
                    return -1;
                int result = second.Weight - first.Weight;
                if (result == 0)
                {
                    result = second.Sequence - first.Sequence;
                    if (result == 0)
                        result = second.BaseLevel - first.BaseLevel;
                }
                return result;
            }

            /// <summary>
            /// Comparator equality falls back to default object equality.
            /// </summary>
            bool java.util.Comparator.equals(object obj)
            {
                return java.lang.Object.instancehelper_equals((object)this, obj);
            }
        }
    }
}
