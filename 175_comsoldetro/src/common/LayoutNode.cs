/*
 * Layout-graph node that carries a rank, a weight, status flags and an optional drawing node, and
 * caches its neighbours grouped by how their rank compares with its own. UpdateNeighborLists and
 * UpdateNeighborEdgeLists rebuild those caches from the current in- and out-edges, while
 * GetNeighbors, CountNeighbors and GetNeighborEdges only read them, so the update methods must run
 * again after edges or ranks change. All of these methods share the same direction codes: 3 means
 * all, -2 lower, -1 lower or equal, 0 same rank, 1 higher or equal and 2 higher.
 */
using System;
using System.Runtime;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;

using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.drawing;

namespace com.soldetro.common
{
    [Serializable]
    [SourceFile(null)]
    public class LayoutNode : TSNode
    {
        /// <summary>
        /// Each neighbour's rank is compared with this one to sort it into the direction lists;
        /// changing it leaves the cached lists stale until they are rebuilt.
        /// </summary>
        private int rank;
        /// <summary>
        /// Null until SetDrawingNode is called, and cleared again by resetNullifableMembers.
        /// </summary>
        private TSDNode drawingNode;
        private bool placed;
        /// <summary>
        /// The constructor sets this flag to true; every other flag starts false.
        /// </summary>
        private bool active;
        private bool marked;
        private bool isFixed;
        private bool locked;
        private bool hidden;
        /// <summary>
        /// GetNeighborEdges and GetEndpointEdge read this on the neighbour that owns each anchor
        /// and add it to that anchor's own x offset.
        /// </summary>
        private double weight;
        private const long SerialVersion = 1L;
        /// <summary>
        /// The six neighbour caches, one per direction code, are filled by UpdateNeighborLists and
        /// are null before its first call.
        /// </summary>
        private TSArrayList allNeighbors;
        private TSArrayList lowerNeighbors;
        private TSArrayList lowerOrEqualNeighbors;
        private TSArrayList sameRankNeighbors;
        private TSArrayList higherOrEqualNeighbors;
        private TSArrayList higherNeighbors;
        /// <summary>
        /// The six anchor caches are filled by UpdateNeighborEdgeLists. Each holds the port at the
        /// neighbour's end of an edge, in the same order as the matching neighbour list when both
        /// are built from the same edges and ranks.
        /// </summary>
        private TSArrayList allAnchors;
        private TSArrayList lowerAnchors;
        private TSArrayList lowerOrEqualAnchors;
        private TSArrayList sameRankAnchors;
        private TSArrayList higherOrEqualAnchors;
        private TSArrayList higherAnchors;

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public static void InitializeClass()
        {
        }

        /// <summary>
        /// Returns the cached list itself, so a caller that adds or removes items changes the
        /// cache. It returns null before UpdateNeighborLists has run, or for any code outside -2 to
        /// 3.
        /// </summary>
        public virtual TSArrayList GetNeighbors(int i)
        {
            TSArrayList result;
            switch (i)
            {
                case 3:
                    result = this.allNeighbors;
                    break;
                case -2:
                    result = this.lowerNeighbors;
                    break;
                case -1:
                    result = this.lowerOrEqualNeighbors;
                    break;
                case 0:
                    result = this.sameRankNeighbors;
                    break;
                case 1:
                    result = this.higherOrEqualNeighbors;
                    break;
                case 2:
                    result = this.higherNeighbors;
                    break;
                default:
                    return null;
            }
            return result;
        }

        /// <summary>
        /// Walks the in-edges, taking each source, and then the out-edges, taking each target, and
        /// keeps each neighbour whose rank passes the direction test. Self-loops are skipped, and a
        /// node linked by several edges is added once per edge. Example: this node has rank 2, an
        /// in-edge from A (rank 1) and out-edges to B (rank 2) and C (rank 3). Then -1 gives [A,
        /// B], 0 gives [B], 2 gives [C] and 3 gives [A, B, C]. An unknown code lets no neighbour
        /// through and yields an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSArrayList CollectNeighbors(int direction)
        {
            int num = this.GetRank();
            TSArrayList tsarrayList = new TSArrayList(5);
            java.util.Iterator iterator = this.inEdges().iterator();
            while (iterator.hasNext())
            {
                // Every edge must be a PortedEdge and every endpoint a LayoutNode, or these casts
                // throw.
                PortedEdge edge = (PortedEdge)iterator.next();
                LayoutNode neighbor = (LayoutNode)edge.getSourceNode();
                if (neighbor != this && (direction == 3 || (direction == -2 && neighbor.GetRank() < num) || (direction == -1 && neighbor.GetRank() <= num) || (direction == 0 && num == neighbor.GetRank()) || (direction == 1 && num <= neighbor.GetRank()) || (direction == 2 && num < neighbor.GetRank())))
                {
                    ((java.util.ArrayList)tsarrayList).add(neighbor);
                }
            }
            iterator = this.outEdges().iterator();
            while (iterator.hasNext())
            {
                PortedEdge edge = (PortedEdge)iterator.next();
                LayoutNode neighbor = (LayoutNode)edge.getTargetNode();
                if (neighbor != this && (direction == 3 || (direction == -2 && neighbor.GetRank() < num) || (direction == -1 && neighbor.GetRank() <= num) || (direction == 0 && num == neighbor.GetRank()) || (direction == 1 && num <= neighbor.GetRank()) || (direction == 2 && num < neighbor.GetRank())))
                {
                    ((java.util.ArrayList)tsarrayList).add(neighbor);
                }
            }
            ((java.util.ArrayList)tsarrayList).trimToSize();
            return tsarrayList;
        }

        /// <summary>
        /// Uses the same walk and rank test as CollectNeighbors, but stores the edge's port at the
        /// neighbour's end: SourcePort for in-edges and TargetPort for out-edges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TSArrayList CollectNeighborAnchors(int direction)
        {
            int num = this.GetRank();
            TSArrayList tsarrayList = new TSArrayList(5);
            java.util.Iterator iterator = this.inEdges().iterator();
            while (iterator.hasNext())
            {
                PortedEdge edge = (PortedEdge)iterator.next();
                LayoutNode neighbor = (LayoutNode)edge.getSourceNode();
                if (neighbor != this && (direction == 3 || (direction == -2 && neighbor.GetRank() < num) || (direction == -1 && neighbor.GetRank() <= num) || (direction == 0 && num == neighbor.GetRank()) || (direction == 1 && num <= neighbor.GetRank()) || (direction == 2 && num < neighbor.GetRank())))
                {
                    ((java.util.ArrayList)tsarrayList).add(edge.SourcePort());
                }
            }
            iterator = this.outEdges().iterator();
            while (iterator.hasNext())
            {
                PortedEdge edge = (PortedEdge)iterator.next();
                LayoutNode neighbor = (LayoutNode)edge.getTargetNode();
                if (neighbor != this && (direction == 3 || (direction == -2 && neighbor.GetRank() < num) || (direction == -1 && neighbor.GetRank() <= num) || (direction == 0 && num == neighbor.GetRank()) || (direction == 1 && num <= neighbor.GetRank()) || (direction == 2 && num < neighbor.GetRank())))
                {
                    ((java.util.ArrayList)tsarrayList).add(edge.TargetPort());
                }
            }
            ((java.util.ArrayList)tsarrayList).trimToSize();
            return tsarrayList;
        }

        public virtual int GetRank()
        {
            return this.rank;
        }

        public virtual double GetWeight()
        {
            return this.weight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutNode()
        {
            // Rank and weight keep their zero defaults, and the neighbour and anchor caches stay
            // null.
            this.active = true;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Only the drawing node is cleared here; the cached neighbour and anchor lists are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void resetNullifableMembers()
        {
            base.resetNullifableMembers();
            this.drawingNode = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void resetMembersToDefault()
        {
            base.resetMembersToDefault();
        }

        public virtual bool IsPlaced()
        {
            return this.placed;
        }

        public virtual bool IsActive()
        {
            return this.active;
        }

        public virtual bool IsMarked()
        {
            return this.marked;
        }

        public virtual void SetMarked(bool value)
        {
            // The value is turned into 0 or 1 and back again, so the stored flag equals the
            // argument; the other setters below work the same way.
            int num = value ? 1 : 0;
            this.marked = (num != 0);
        }

        public virtual bool IsFixed()
        {
            return this.isFixed;
        }

        public virtual bool IsLocked()
        {
            return this.locked;
        }

        public virtual bool IsHidden()
        {
            return this.hidden;
        }

        public virtual TSDNode GetDrawingNode()
        {
            return this.drawingNode;
        }

        public virtual void SetWeight(double d)
        {
            this.weight = d;
        }

        /// <summary>
        /// Throws NullReferenceException whenever GetNeighbors returns null, that is, before
        /// UpdateNeighborLists has run or for a code outside -2 to 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int CountNeighbors(int i)
        {
            return ((java.util.ArrayList)this.GetNeighbors(i)).size();
        }

        /// <summary>
        /// Looks only at the first in-edge for -2 and the first out-edge for 2, without checking
        /// rank, so with several edges the result depends on edge order. Any other code, or an
        /// empty edge list, gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LayoutNode GetEndpointNode(int i)
        {
            if (i == -2 && !this.inEdges().isEmpty())
            {
                return (LayoutNode)((PortedEdge)this.inEdges().get(0)).getSourceNode();
            }
            if (i == 2 && !this.outEdges().isEmpty())
            {
                return (LayoutNode)((PortedEdge)this.outEdges().get(0)).getTargetNode();
            }
            return null;
        }

        /// <summary>
        /// Rebuilds all six neighbour lists from scratch; call this after edges or ranks change and
        /// before GetNeighbors or CountNeighbors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateNeighborLists()
        {
            this.allNeighbors = this.CollectNeighbors(3);
            this.lowerNeighbors = this.CollectNeighbors(-2);
            this.lowerOrEqualNeighbors = this.CollectNeighbors(-1);
            this.sameRankNeighbors = this.CollectNeighbors(0);
            this.higherOrEqualNeighbors = this.CollectNeighbors(1);
            this.higherNeighbors = this.CollectNeighbors(2);
        }

        /// <summary>
        /// For a code outside -2 to 3 this returns null without touching any anchor. If
        /// UpdateNeighborEdgeLists has never run, the list is null and size() throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSArrayList GetNeighborEdges(int i)
        {
            TSArrayList tsarrayList;
            switch (i)
            {
                case 3:
                    tsarrayList = this.allAnchors;
                    break;
                case -2:
                    tsarrayList = this.lowerAnchors;
                    break;
                case -1:
                    tsarrayList = this.lowerOrEqualAnchors;
                    break;
                case 0:
                    tsarrayList = this.sameRankAnchors;
                    break;
                case 1:
                    tsarrayList = this.higherOrEqualAnchors;
                    break;
                case 2:
                    tsarrayList = this.higherAnchors;
                    break;
                default:
                    return null;
            }
            // Each call sets the anchors' point x to the owner's weight plus the anchor's own
            // offset (GetX), so repeated calls give the same x.
            for (int j = 0; j < ((java.util.ArrayList)tsarrayList).size(); j++)
            {
                AnchorPoint anchor = (AnchorPoint)((java.util.ArrayList)tsarrayList).get(j);
                // Anchors are shared with the edges, so the x is seen wherever that port is used.
                anchor.setX(anchor.GetOwner().GetWeight() + anchor.GetX());
            }
            return tsarrayList;
        }

        /// <summary>
        /// Uses the same first-edge rule as GetEndpointNode and returns that edge's port at the
        /// neighbour's end, or null for other codes or when there is no edge.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AnchorPoint GetEndpointEdge(int i)
        {
            AnchorPoint anchor;
            if (i == -2 && !this.inEdges().isEmpty())
            {
                PortedEdge edge = (PortedEdge)this.inEdges().get(0);
                LayoutNode neighbor = (LayoutNode)edge.getSourceNode();
                anchor = edge.SourcePort();
                // Like GetNeighborEdges, this sets the port's x to the neighbour's weight plus the
                // port's own offset.
                anchor.setX(neighbor.GetWeight() + anchor.GetX());
            }
            else if (i == 2 && !this.outEdges().isEmpty())
            {
                PortedEdge edge = (PortedEdge)this.outEdges().get(0);
                LayoutNode neighbor = (LayoutNode)edge.getTargetNode();
                anchor = edge.TargetPort();
                anchor.setX(neighbor.GetWeight() + anchor.GetX());
            }
            else
            {
                anchor = null;
            }
            return anchor;
        }

        /// <summary>
        /// Rebuilds all six anchor lists from the current edges and ranks; GetNeighborEdges only
        /// reads these lists, so this must run first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateNeighborEdgeLists()
        {
            this.allAnchors = this.CollectNeighborAnchors(3);
            this.lowerAnchors = this.CollectNeighborAnchors(-2);
            this.lowerOrEqualAnchors = this.CollectNeighborAnchors(-1);
            this.sameRankAnchors = this.CollectNeighborAnchors(0);
            this.higherOrEqualAnchors = this.CollectNeighborAnchors(1);
            this.higherAnchors = this.CollectNeighborAnchors(2);
        }

        /// <summary>
        /// Internal, unlike SetActive and SetMarked, so rank and most flags can be set only from
        /// within this assembly.
        /// </summary>
        internal virtual void SetRank(int value)
        {
            this.rank = value;
        }

        internal virtual void SetDrawingNode(TSDNode value)
        {
            this.drawingNode = value;
        }

        internal virtual void SetPlaced(bool value)
        {
            int num = value ? 1 : 0;
            this.placed = (num != 0);
        }

        public virtual void SetActive(bool value)
        {
            int num = value ? 1 : 0;
            this.active = (num != 0);
        }

        internal virtual void SetFixed(bool value)
        {
            int num = value ? 1 : 0;
            this.isFixed = (num != 0);
        }

        internal virtual void SetLocked(bool value)
        {
            int num = value ? 1 : 0;
            this.locked = (num != 0);
        }

        internal virtual void SetHidden(bool value)
        {
            int num = value ? 1 : 0;
            this.hidden = (num != 0);
        }

        [HideFromJava]
        static LayoutNode()
        {
            TSNode.__n3f1040d18b54b1c2cd1e4b5e();
        }

        [HideFromJava]
        protected LayoutNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
