/*
 * TSPNode is a node with zero width and height whose only stored geometry is a local center.
 * Public coordinate queries and setters go through getTransformGraph: when that graph needs its
 * expanded transform, inputs are inverse-transformed into local space and results are
 * forward-transformed, and otherwise local values are used as they are. Moving the center goes
 * through setLocalCenter, which records the old bounds, writes the center, recomputes incident
 * clipping points, may update the owning edge and fires a drawing change event when the center
 * moved. Incident edges are found from the first in or out edge, or else from the disconnected
 * edges.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using com.soldetro.graph;
using com.soldetro.drawing.events;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using com.soldetro.util.events;

namespace com.soldetro.drawing
{
    /// <summary>
    /// Size setters do nothing and both dimensions report 0, so a node's geometry is fully
    /// described by CenterX and CenterY.
    /// </summary>
    [Serializable]
    public class TSPNode : TSGNode
    {
        /// <summary>
        /// CenterX and CenterY are local coordinates; assignCenter, copy and resetMembersToDefault
        /// write them.
        /// </summary>
        internal double CenterX;
        internal double CenterY;
        public const double WIDTH = (double)0.0f;
        public const double HEIGHT = (double)0.0f;
        public const double CENTER_X = (double)0.0f;
        public const double CENTER_Y = (double)0.0f;

        /// <summary>
        /// Returns the first outgoing edge, or a disconnected edge whose source is this node; when
        /// neither exists it throws NoSuchElementException, and hasOutEdge is the check that does
        /// not throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSPEdge getOutEdge()
        {
            TSPEdge tSPEdge = FindOutEdge();
            if (tSPEdge != null)
            {
                return tSPEdge;
            }
            if (TSSystem.isDebugLevelOn(3))
            {
                FindInEdge();
            }
            throw new java.util.NoSuchElementException();
        }

        /// <summary>
        /// Without a transform graph, or when it needs no expanded transform, this returns CenterX
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double getCenterX()
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                return (double)tSDGraph.expandedTransformX(getLocalCenterX());
            }
            return (double)getLocalCenterX();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double getCenterY()
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                return (double)tSDGraph.expandedTransformY(getLocalCenterY());
            }
            return (double)getLocalCenterY();
        }

        public override double getLocalCenterX()
        {
            return (double)CenterX;
        }

        public override double getLocalCenterY()
        {
            return (double)CenterY;
        }

        /// <summary>
        /// Captures the old bounds before assignCenter, because both the edge update and the change
        /// test compare against where the node was before the move.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setLocalCenter(double d1, double d2)
        {
            TSConstRect tSConstRect = getLocalBounds();
            assignCenter((double)d1, (double)d2);
            PrinoVanObject prinoVanObject = getOwner();
            // The isOwned check comes first, so the owner is dereferenced only when one exists,
            // and edge bounds are updated only if the owner's owner graph notifies geometry
            // changes.
            if (isOwned() && prinoVanObject.isOwned() && ((TSDGraph)prinoVanObject.getOwner()).isGeometryChangeNotified())
            {
                UpdateIncidentEdgeBounds(tSConstRect);
            }
            // The event with flag 16384 fires only when the new center differs from the old
            // bounds' center, so setting the same center fires nothing.
            if (prinoVanObject != null && prinoVanObject.getOwnerGraph() != null && !getLocalCenter().equals((object)tSConstRect.getCenter()))
            {
                PrinoVan ownerGraph = prinoVanObject.getOwnerGraph();
                ulong eventFlags = (ulong)16384;
                ownerGraph.fireEvent((TSEvent)new TSDrawingChangeEvent((long)eventFlags, new TSDrawingChangeEventData(this, (object)tSConstRect, getLocalBounds())));
            }
        }

        /// <summary>
        /// Converts the given point into local space whenever a transform graph exists, then
        /// applies it through setLocalCenter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setCenter(double d1, double d2)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null)
            {
                TSPoint tSPoint = new TSPoint((double)d1, (double)d2);
                tSDGraph.inverseExpandedTransformPoint(tSPoint);
                setLocalCenter(tSPoint.getX(), tSPoint.getY());
            }
            else
            {
              setLocalCenter((double)d1, (double)d2);
            }
        }

        /// <summary>
        /// Sets the owner at construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSPNode(PrinoVanObject tsgo)
        {
            setOwner(tsgo);
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Mirrors getOutEdge for incoming edges: it returns the first in edge or a disconnected
        /// edge whose target is this node, and otherwise throws NoSuchElementException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSPEdge getInEdge()
        {
            TSPEdge tSPEdge = FindInEdge();
            if (tSPEdge != null)
            {
                return tSPEdge;
            }
            if (TSSystem.isDebugLevelOn(3))
            {
                FindInEdge();
            }
            throw new java.util.NoSuchElementException();
        }

        /// <summary>
        /// Builds a new rectangle in left, bottom, right, top order on each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstRect getLocalBounds()
        {
            return new TSConstRect(getLocalLeft(), getLocalBottom(), getLocalRight(), getLocalTop());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstPoint getLocalCenter()
        {
            return new TSConstPoint(CenterX, CenterY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isVisible()
        {
            return getOwner().isVisible();
        }

        /// <summary>
        /// Returns false for a null rectangle; otherwise the whole local bounds must lie within it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool locallyInside(TSConstRect tscr)
        {
            return ((object)tscr == null || !tscr.contains(getLocalBounds())) ? false : true;
        }

        /// <summary>
        /// Fires a drawing change event with flag 256 that carries the owner being left, before the
        /// base class processes the discard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onDiscard(PrinoVanObject tsgo)
        {
            if (getOwnerGraph() != null)
            {
                PrinoVan ownerGraph = getOwnerGraph();
                ownerGraph.fireEvent((TSEvent)new TSDrawingChangeEvent(256L, new TSDrawingChangeEventData(this, (object)tsgo, (object)null)));
            }
            base.onDiscard(tsgo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onInsert(PrinoVanObject tsgo)
        {
            base.onInsert(tsgo);
        }

        /// <summary>
        /// Fires a flag-32 drawing change event through the given object's owner graph, then defers
        /// to the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onRemove(PrinoVanObject tsgo)
        {
            PrinoVan ownerGraph = tsgo.getOwnerGraph();
            ownerGraph.fireEvent((TSEvent)new TSDrawingChangeEvent(32L, new TSDrawingChangeEventData(this, (object)tsgo, (object)null)));
            base.onRemove(tsgo);
        }

        /// <summary>
        /// Writes the center fields and recomputes clipping points without firing any event, unlike
        /// setLocalCenter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void assignCenter(double d1, double d2)
        {
            CenterX = d1;
            CenterY = d2;
            recomputeIncidentClippingPoints();
        }

        /// <summary>
        /// The first element of inEdges takes priority; disconnected edges are scanned only when
        /// that list is empty, and null means no incoming edge was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual TSPEdge FindInEdge()
        {
            if (!inEdges().isEmpty())
            {
                return (TSPEdge)inEdges().get(0);
            }
            java.util.Iterator iterator = disconnectedEdges().iterator();
            while (iterator.hasNext())
            {
                TSPEdge tSPEdge = (TSPEdge)iterator.next();
                if (tSPEdge.getTargetNode() == this)
                {
                    return tSPEdge;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing for an unowned node; otherwise the owner is cast to TSDEdge, moved from the
        /// old to the new bounds, and the clipping points are recomputed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void UpdateIncidentEdgeBounds(TSConstRect oldBounds)
        {
            if (isOwned())
            {
                TSDEdge tSDEdge = (TSDEdge)getOwner();
                tSDEdge.MoveBoundsAndRefreshLabels(oldBounds, getLocalBounds());
                recomputeIncidentClippingPoints();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual TSPEdge FindOutEdge()
        {
            if (!outEdges().isEmpty())
            {
                return (TSPEdge)outEdges().get(0);
            }
            java.util.Iterator iterator = disconnectedEdges().iterator();
            while (iterator.hasNext())
            {
                TSPEdge tSPEdge = (TSPEdge)iterator.next();
                if (tSPEdge.getSourceNode() == this)
                {
                    return tSPEdge;
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns a new TSRect, transformed into expanded space when the graph requires it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TSConstRect getBounds()
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSRect tSRect = new TSRect(getLocalBounds());
                tSDGraph.expandedTransformRect(tSRect);
                return tSRect;
            }
            return new TSRect(getLocalBounds());
        }

        /// <summary>
        /// Height and width are fixed at 0, and the matching setters below ignore their input.
        /// </summary>
        public override double getLocalHeight()
        {
            return (double)0f;
        }

        public override double getLocalWidth()
        {
            return (double)0f;
        }

        /// <summary>
        /// For an owner that is an intergraph edge, coordinates are interpreted in the common owner
        /// graph found by the graph manager; otherwise the base rule applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PrinoVan getTransformGraph()
        {
            TSEdge tSEdge = (TSEdge)getOwner();
            if (tSEdge != null && tSEdge.isIntergraphEdge())
            {
                return this.getOwnerGraphManager().getCommonOwnerGraph(tSEdge);
            }
            return base.getTransformGraph();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double localDistanceTo(double d1, double d2, double d3, double d4)
        {
            // Measures against local bounds from getLocalBounds, since the caller distanceTo
            // already inverse-transforms its input.
            return getLocalBounds().distanceToRect((double)d1, (double)d2, (double)d3, (double)d4);
        }

        /// <summary>
        /// The test is inclusive, so a point on any edge of the local bounds counts as contained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool locallyContains(double d1, double d2)
        {
            return (getLocalLeft() <= (double)d1 && (double)d1 <= getLocalRight() && getLocalBottom() <= (double)d2 && (double)d2 <= getLocalTop()) ? true : false;
        }

        /// <summary>
        /// Arguments are left, bottom, right, top; true only when that rectangle lies entirely
        /// within the local bounds, edges included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool locallyContains(double d1, double d2, double d3, double d4)
        {
            return ((double)d1 >= getLocalLeft() && (double)d2 >= getLocalBottom() && (double)d3 <= getLocalRight() && (double)d4 <= getLocalTop()) ? true : false;
        }

        /// <summary>
        /// Rectangles that only touch along an edge still count as intersecting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool locallyIntersects(double d1, double d2, double d3, double d4)
        {
            return ((double)d3 >= getLocalLeft() && getLocalRight() >= (double)d1 && (double)d4 >= getLocalBottom() && getLocalTop() >= (double)d2) ? true : false;
        }

        /// <summary>
        /// Only the midpoint of the given rectangle is kept; (0, 0, 10, 4) moves the center to (5,
        /// 2), and the size is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setLocalBounds(double d1, double d2, double d3, double d4)
        {
            setLocalCenter(((double)d1 + (double)d3) / (double)2.0f, ((double)d2 + (double)d4) / (double)2.0f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSPNode()
        {
            GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Resets the center to the origin after the base class resets its own members.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void resetMembersToDefault()
        {
            base.resetMembersToDefault();
            CenterX = 0.0;
            CenterY = 0.0;
        }

        /// <summary>
        /// An unowned node is never viewable; otherwise the owner's answer is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isViewable()
        {
            return (isOwned() && getOwner().isViewable()) ? true : false;
        }

        /// <summary>
        /// Uses the same rule as isViewable: false when unowned, otherwise the owner's answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isUnderAnchorGraph()
        {
            return (isOwned() && getOwner().isUnderAnchorGraph()) ? true : false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasInEdge()
        {
            return (FindInEdge() == null) ? false : true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasOutEdge()
        {
            return (FindOutEdge() == null) ? false : true;
        }

        /// <summary>
        /// Transforms the query rectangle into local space rather than transforming the node's
        /// bounds outward.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool inside(TSConstRect tscr)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSRect tSRect = new TSRect(tscr);
                tSDGraph.inverseExpandedTransformRect(tSRect);
                return locallyInside(tSRect);
            }
            return locallyInside(tscr);
        }

        /// <summary>
        /// The point is inverse-transformed into local space before the inclusive local test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool contains(double d1, double d2)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSPoint tSPoint = new TSPoint((double)d1, (double)d2);
                tSDGraph.inverseExpandedTransformPoint(tSPoint);
                return locallyContains(tSPoint.getX(), tSPoint.getY());
            }
            return locallyContains((double)d1, (double)d2);
        }

        /// <summary>
        /// The rectangle is inverse-transformed and then passed on as left, bottom, right, top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool contains(double d1, double d2, double d3, double d4)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSRect tSRect = new TSRect((double)d1, (double)d2, (double)d3, (double)d4);
                tSDGraph.inverseExpandedTransformRect(tSRect);
                return locallyContains(tSRect.getLeft(), tSRect.getBottom(), tSRect.getRight(), tSRect.getTop());
            }
            return locallyContains((double)d1, (double)d2, (double)d3, (double)d4);
        }

        /// <summary>
        /// The transformed branch passes the TSRect itself to a locallyIntersects overload, while
        /// the other branch passes four coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool intersects(double d1, double d2, double d3, double d4)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSRect tSRect = new TSRect((double)d1, (double)d2, (double)d3, (double)d4);
                tSDGraph.inverseExpandedTransformRect(tSRect);
                return locallyIntersects(tSRect);
            }
            return locallyIntersects((double)d1, (double)d2, (double)d3, (double)d4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double distanceTo(double d1, double d2, double d3, double d4)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            // Like the other transformed queries, this one compares the transform graph with
            // null first.
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSRect tSRect = new TSRect((double)d1, (double)d2, (double)d3, (double)d4);
                tSDGraph.inverseExpandedTransformRect(tSRect);
                return localDistanceTo(tSRect.getLeft(), tSRect.getBottom(), tSRect.getRight(), tSRect.getTop());
            }
            return localDistanceTo((double)d1, (double)d2, (double)d3, (double)d4);
        }

        /// <summary>
        /// Returns the local height without any transform, which is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double getHeight()
        {
            return getLocalHeight();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double getWidth()
        {
            return getLocalWidth();
        }

        /// <summary>
        /// The bounds are converted into local space and reduced to their center by setLocalBounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setBounds(double d1, double d2, double d3, double d4)
        {
            TSDGraph tSDGraph = (TSDGraph)getTransformGraph();
            if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
            {
                TSRect tSRect = new TSRect((double)d1, (double)d2, (double)d3, (double)d4);
                tSDGraph.inverseExpandedTransformRect(tSRect);
                setLocalBounds(tSRect.getLeft(), tSRect.getBottom(), tSRect.getRight(), tSRect.getTop());
            }
            else
            {
              setLocalBounds((double)d1, (double)d2, (double)d3, (double)d4);
            }
        }

        /// <summary>
        /// These size setters are empty, so resizing calls leave the node unchanged.
        /// </summary>
        public override void setSize(TSConstSize tscs)
        {
        }

        public override void setLocalSize(TSConstSize tscs)
        {
        }

        public override void setSize(double d1, double d2)
        {
        }

        public override void setLocalSize(double d1, double d2)
        {
        }

        public override void setWidth(double d)
        {
        }

        public override void setLocalWidth(double d)
        {
        }

        public override void setHeight(double d)
        {
        }

        public override void setLocalHeight(double d)
        {
        }

        /// <summary>
        /// Marks every node of this type as a path node.
        /// </summary>
        public override bool isPathNode()
        {
            return true;
        }

        /// <summary>
        /// The base class copies first, then the center is taken from obj, which must be a TSPNode
        /// for the cast to succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void copy(object obj, bool b)
        {
            base.copy(obj, b);
            TSPNode tSPNode = (TSPNode)obj;
            CenterX = tSPNode.getLocalCenterX();
            CenterY = tSPNode.getLocalCenterY();
        }

        /// <summary>
        /// An owned node is discarded through its owning edge; an unowned node that is not yet
        /// discarded runs onDiscard directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void dispose()
        {
            if (isOwned())
            {
                ((TSDEdge)getOwner()).discard(this);
            }
            else if (!isDiscarded())
            {
                onDiscard(getOwner());
            }
        }

        /// <summary>
        /// Deserialization hands the stored data to the base class.
        /// </summary>
        protected TSPNode(SerializationInfo c, StreamingContext d) : base(c, d)
        {
        }
    }
}
