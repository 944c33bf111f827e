/*
 * Edge segment owned by a TSDEdge, reporting itself as a path edge. When it is the owner's source
 * or target edge, that end point comes from the owner; otherwise it is the centre of the segment's
 * end node. Bounds, length, distance and intersection tests all treat the segment as the straight
 * line between those two local points. The non-local queries first map the query rectangle back
 * through the transform graph's inverse expanded transform when that graph requires it, and then
 * run the local test. connect and disconnect notify each distinct end node once, and dispose
 * passes an owned segment to the owner's RemovePathEdge.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.drawing;


namespace com.soldetro.drawing
{
    [Serializable]
    [SourceFile(null)]
    public class TSPEdge : TSGEdge
    {
        private const long SerialVersion = 1L;
        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public static void InitializeClass()
        {
        }

        /// <summary>
        /// Takes the owner's transform graph when the owner is a PrinoVanMember, and falls back to
        /// the base rule otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PrinoVan getTransformGraph()
        {
            if (base.getOwner() is PrinoVanMember)
            {
                return ((PrinoVanMember)base.getOwner()).getTransformGraph();
            }
            return base.getTransformGraph();
        }

        /// <summary>
        /// Square root of lengthSquared; for example, local points (0,0) and (3,4) give sqrt(25) =
        /// 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double length()
        {
            return java.lang.Math.sqrt(this.lengthSquared());
        }

        /// <summary>
        /// Casts the owner to TSDEdge, so a segment must have one. If this is the owner's source
        /// edge it uses the owner's source point; otherwise it uses the local centre of this
        /// segment's source node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstPoint getLocalSourcePoint()
        {
            TSDEdge tsdedge = (TSDEdge)base.getOwner();
            if (this == tsdedge.getSourceEdge())
            {
                return tsdedge.getLocalSourcePoint();
            }
            return ((TSGNode)getSourceNode()).getLocalCenter();
        }

        /// <summary>
        /// Mirrors getLocalSourcePoint: it uses the owner's target point when this is the owner's
        /// target edge, and otherwise the target node's local centre.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstPoint getLocalTargetPoint()
        {
            TSDEdge tsdedge = (TSDEdge)base.getOwner();
            if (this == tsdedge.getTargetEdge())
            {
                return tsdedge.getLocalTargetPoint();
            }
            return ((TSGNode)getTargetNode()).getLocalCenter();
        }

        /// <summary>
        /// Returns a new TSRect on each call; when the transform graph needs an expanded transform,
        /// the local bounds are expanded into graph coordinates before being returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstRect getBounds()
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
            {
                TSRect.Initialize();
                TSRect tsgeneralrect = new TSRect(getLocalBounds());
                tsdgraph.expandedTransformRect(tsgeneralrect);
                return tsgeneralrect;
            }
            TSRect.Initialize();
            return new TSRect(this.getLocalBounds());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSPEdge()
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Does nothing if already connected. A self-loop notifies its single node once rather than
        /// twice, and the connected flag is set only after the notifications.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void connect()
        {
            if (this.isConnected())
            {
                return;
            }
            if (this.getSourceNode() != null)
            {
                this.getSourceNode().onEdgeBecomesConnected(this);
            }
            if (this.getTargetNode() != null && this.getSourceNode() != this.getTargetNode())
            {
                this.getTargetNode().onEdgeBecomesConnected(this);
            }
            this.setConnected(true);
        }

        /// <summary>
        /// Mirrors connect: it is skipped when not connected, sends one notification per distinct
        /// end node, and then clears the flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void disconnect()
        {
            if (!this.isConnected())
            {
                return;
            }
            if (this.getSourceNode() != null)
            {
                this.getSourceNode().onEdgeBecomesDisconnected(this);
            }
            if (this.getTargetNode() != null && this.getSourceNode() != this.getTargetNode())
            {
                this.getTargetNode().onEdgeBecomesDisconnected(this);
            }
            this.setConnected(false);
        }

        /// <summary>
        /// The rectangle spanned by the two local end points, taken as opposite corners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstRect getLocalBounds()
        {
            TSConstRect.RunStaticInit();
            return new TSConstRect(this.getLocalSourcePoint(), this.getLocalTargetPoint());
        }

        /// <summary>
        /// Takes its visibility from the owner, so the segment is shown or hidden along with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isVisible()
        {
            return base.getOwner().isVisible();
        }

        /// <summary>
        /// Distance from the rectangle given as d1 to d4 to the straight segment between the local
        /// end points; distanceTo passes left, bottom, right, top in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double localDistanceTo(double d1, double d2, double d3, double d4)
        {
            TSConstPoint tsgeneralpoint = this.getLocalSourcePoint();
            TSConstPoint tsgeneralpoint2 = this.getLocalTargetPoint();
            return TSConstRect.distanceToSegment(d1, d2, d3, d4, tsgeneralpoint.getX(), tsgeneralpoint.getY(), tsgeneralpoint2.getX(), tsgeneralpoint2.getY());
        }

        /// <summary>
        /// True only when the rectangle contains the segment's whole local bounding box, not merely
        /// part of the line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool locallyInside(TSConstRect tscr)
        {
            return tscr.contains(this.getLocalBounds());
        }

        /// <summary>
        /// Tests the rectangle against the straight segment itself, not its bounding box, so a
        /// diagonal segment can miss a rectangle that overlaps its bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool locallyIntersects(double d1, double d2, double d3, double d4)
        {
            TSConstPoint tsgeneralpoint = this.getLocalSourcePoint();
            TSConstPoint tsgeneralpoint2 = this.getLocalTargetPoint();
            return TSConstRect.intersectsLine(d1, d2, d3, d4, tsgeneralpoint.getX(), tsgeneralpoint.getY(), tsgeneralpoint2.getX(), tsgeneralpoint2.getY());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool locallyIntersects(TSConstRect tscr)
        {
            TSConstPoint tsgeneralpoint = this.getLocalSourcePoint();
            TSConstPoint tsgeneralpoint2 = this.getLocalTargetPoint();
            return tscr.intersectsLine(tsgeneralpoint.getX(), tsgeneralpoint.getY(), tsgeneralpoint2.getX(), tsgeneralpoint2.getY());
        }

        /// <summary>
        /// Squared distance between the local end points; length takes its square root.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double lengthSquared()
        {
            return TSConstPoint.distanceSquared(this.getLocalSourcePoint(), this.getLocalTargetPoint());
        }

        /// <summary>
        /// Instead of transforming the segment outward, a new TSRect built from tscr is mapped back
        /// with the inverse expanded transform and tested in local coordinates, so tscr itself is
        /// not handed to the transform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool intersects(TSConstRect tscr)
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
            {
                TSRect tsgeneralrect = new TSRect(tscr);
                tsdgraph.inverseExpandedTransformRect(tsgeneralrect);
                return this.locallyIntersects(tsgeneralrect);
            }
            return this.locallyIntersects(tscr);
        }

        /// <summary>
        /// Same approach as the rectangle overload, but it builds the TSRect from the four
        /// coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool intersects(double d1, double d2, double d3, double d4)
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
            {
                TSRect tsgeneralrect = new TSRect(d1, d2, d3, d4);
                tsdgraph.inverseExpandedTransformRect(tsgeneralrect);
                return this.locallyIntersects(tsgeneralrect);
            }
            return this.locallyIntersects(d1, d2, d3, d4);
        }

        /// <summary>
        /// Maps the rectangle back the same way as intersects, then requires full containment
        /// through locallyInside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool inside(TSConstRect tscr)
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
            {
                TSRect tsgeneralrect = new TSRect(tscr);
                tsdgraph.inverseExpandedTransformRect(tsgeneralrect);
                return this.locallyInside(tsgeneralrect);
            }
            return this.locallyInside(tscr);
        }

        /// <summary>
        /// After the inverse mapping, the rectangle's left, bottom, right and top are passed on to
        /// localDistanceTo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double distanceTo(double d1, double d2, double d3, double d4)
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
            {
                TSRect tsgeneralrect = new TSRect(d1, d2, d3, d4);
                tsdgraph.inverseExpandedTransformRect(tsgeneralrect);
                return this.localDistanceTo(tsgeneralrect.getLeft(), tsgeneralrect.getBottom(), tsgeneralrect.getRight(), tsgeneralrect.getTop());
            }
            return this.localDistanceTo(d1, d2, d3, d4);
        }

        /// <summary>
        /// Attachable only when both end nodes and this segment are owned and this segment's owner
        /// is tsgo. In addition, each end must be either a path node owned by tsgo or the matching
        /// end node of tsgo itself, and tsgo is cast to TSDEdge for that second check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool isAttachableTo(PrinoVanObject tsgo)
        {
            TSGNode source = (TSGNode)this.getSourceNode();
            TSGNode target = (TSGNode)this.getTargetNode();
            if (source == null || !source.isOwned())
            {
                return false;
            }
            if (target == null || !target.isOwned())
            {
                return false;
            }
            if (!this.isOwned() || this.getOwner() != tsgo)
            {
                return false;
            }
            if (source.isPathNode())
            {
                if (source.getOwner() != tsgo)
                {
                    return false;
                }
            }
            else if (source != ((TSDEdge)tsgo).getSourceNode())
            {
                return false;
            }
            if (target.isPathNode())
            {
                if (target.getOwner() != tsgo)
                {
                    return false;
                }
            }
            else if (target != ((TSDEdge)tsgo).getTargetNode())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Always true for this class, so code that branches on isPathEdge treats every TSPEdge as
        /// a segment of a path.
        /// </summary>
        public override bool isPathEdge()
        {
            return true;
        }

        /// <summary>
        /// An owned segment is removed only through the owner's RemovePathEdge. An unowned one that
        /// is not yet discarded has onDiscard called with its owner instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void dispose()
        {
            if (this.isOwned())
            {
                TSDEdge tsdedge = (TSDEdge)base.getOwner();
                tsdedge.RemovePathEdge(this);
                return;
            }
            if (!this.isDiscarded())
            {
                this.onDiscard(base.getOwner());
            }
        }

        /// <summary>
        /// Empty override, so changing the end nodes of a segment fires no end-node event.
        /// </summary>
        public override void fireEndNodeChangedEvent(object oldValue, object newValue)
        {
        }

        [HideFromJava]
        static TSPEdge()
        {
            TSGEdge.Reserved();
        }

        /// <summary>
        /// The serialization constructor passes everything to the base and restores nothing of its
        /// own, since this class adds no instance fields.
        /// </summary>
        [HideFromJava]
        protected TSPEdge(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
