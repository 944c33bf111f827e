/*
 * Places a label along an edge's path and keeps its center, owner-edge bounds and change events in
 * step. Position is held as a fraction of the path length from the source plus an offset from the
 * attachment point found there. Setters capture the old bounds, store the raw values, and
 * recompute the center through ltShiftBounds. They then tell the owning edge about the bounds
 * change, but only when the edge's graph has geometry notification on. Last, they fire a moved or
 * resized event to the owner graph. assignCenter runs the other way, projecting a requested center
 * onto the path to derive distance and offset, while attribute changes fire events carrying old
 * and new name/value pairs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.soldetro.drawing.events;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.util;

namespace com.soldetro.drawing
{
	/// <summary>
	/// Edge-attached label whose center always equals the local attachment point plus
	/// LocalOffsetX/LocalOffsetY once ltShiftBounds has run.
	/// </summary>
	[Serializable]
	public class TSEdgeLabel : com.soldetro.drawing.TSLabel
	{
		/// <summary>
		/// Horizontal offset of the label center from its attachment point on the edge path, in
		/// local coordinates.
		/// </summary>
		internal double LocalOffsetX;
		internal double LocalOffsetY;
		/// <summary>
		/// Fraction of the whole edge path length, measured from the source end, where the label
		/// attaches; setDistanceFromSource accepts only 0 to 1 inclusive.
		/// </summary>
		internal double DistanceFromSource;
		
		private const long serialVersionUID = 1L;
		
		/// <summary>
		/// Event type codes passed to TSDrawingChangeEvent by fireLabelMovedEvent,
		/// fireLabelResizedEvent and the attribute methods respectively.
		/// </summary>
		private const long EdgeLabelMovedEventType = 8192L;
		private const long EdgeLabelResizedEventType = 131072L;
		private const long AttributeChangedEventType = 33554432L;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}
		
		public virtual double getDistanceFromSource()
		{
			return DistanceFromSource;
		}
		
		public virtual double getLocalOffsetX()
		{
			return LocalOffsetX;
		}
		
		public virtual double getLocalOffsetY()
		{
			return LocalOffsetY;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDistanceFromSource(double distanceFromSource)
		{
			// Values outside 0 to 1 are rejected, with the value's text as the exception message.
			if (distanceFromSource < 0.0 || distanceFromSource > 1.0)
			{
				string message = java.lang.Double.toString(distanceFromSource);
				throw new java.lang.IllegalArgumentException(message);
			}
			// An unchanged value returns early, so no recomputation, edge notification or event
			// happens.
			if (distanceFromSource != this.DistanceFromSource)
			{
				// Old bounds must be taken before SetDistanceRaw moves the center, because both
				// the edge update and the event compare old against new.
				TSConstRect localBounds = getLocalBounds();
				SetDistanceRaw(distanceFromSource);
				com.soldetro.graph.PrinoVanObject owner = getOwner();
				// The edge is updated only when the label's edge belongs to a graph with geometry
				// notification on; the event call runs regardless and filters itself.
				if (isOwned() && owner.isOwned() && ((TSDGraph)owner.getOwner()).isGeometryChangeNotified())
					NotifyEdgeBoundsMoved(localBounds);
				fireLabelMovedEvent(localBounds);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOffset(double localOffsetX, double localOffsetY)
		{
			// Unlike setDistanceFromSource there is no equality shortcut; fireLabelMovedEvent
			// still suppresses the event when the center did not actually move.
			TSConstRect localBounds = getLocalBounds();
			SetLocalOffsetRaw(localOffsetX, localOffsetY);
			com.soldetro.graph.PrinoVanObject owner = getOwner();
			if (isOwned() && owner.isOwned() && ((TSDGraph)owner.getOwner()).isGeometryChangeNotified())
				NotifyEdgeBoundsMoved(localBounds);
			fireLabelMovedEvent(localBounds);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PrinoVan getTransformGraph()
		{
			return getOwner().getTransformGraph();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ltShiftBounds()
		{
			// Sets the center directly with no notification or event; for attachment (10,20) and
			// offset (5,-3) the center becomes (15,17).
			TSConstPoint _tscp_localAttachmentPoint = getLocalAttachmentPoint();
			center.setLocation(_tscp_localAttachmentPoint.getX() + getLocalOffsetX(), _tscp_localAttachmentPoint.getY() + getLocalOffsetY());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getOffsetX()
		{
			// Returns the local offset unchanged; no graph transform is applied, unlike
			// getAttachmentPoint.
			return getLocalOffsetX();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getOffsetY()
		{
			return getLocalOffsetY();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSEdgeLabel(com.soldetro.graph.PrinoVanObject owner)
		{
			setOwner(owner);
			System.GC.KeepAlive(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool UpdateCenterFromAttachment()
		{
			// Re-derives the center after the edge geometry changed; an exact double comparison
			// decides whether anything moved.
			TSConstPoint _tscp_localAttachmentPoint = getLocalAttachmentPoint();
			double localAttachmentCenterX = _tscp_localAttachmentPoint.getX();
			double localAttachmentCenterY = _tscp_localAttachmentPoint.getY();
			localAttachmentCenterX += getLocalOffsetX();
			localAttachmentCenterY += getLocalOffsetY();
			if (getLocalCenterX() == localAttachmentCenterX && getLocalCenterY() == localAttachmentCenterY)
				return false;
			TSConstRect localBounds = getLocalBounds();
			// Calls the base assignCenter on purpose: this class's override would re-derive
			// distance and offset from the center instead of keeping them.
			base.assignCenter(localAttachmentCenterX, localAttachmentCenterY);
			// Here the edge is notified without checking isGeometryChangeNotified, unlike the
			// public setters.
			NotifyEdgeBoundsMoved(localBounds);
			fireLabelMovedEvent(localBounds);
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copy(object obj, bool deep)
		{
			base.copy(obj, deep);
			// Throws if obj is not a TSEdgeLabel; the center is not recomputed from the copied
			// fields here.
			TSEdgeLabel _tsel = (TSEdgeLabel) obj;
			LocalOffsetX = _tsel.LocalOffsetX;
			LocalOffsetY = _tsel.LocalOffsetY;
			DistanceFromSource = _tsel.DistanceFromSource;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetDistanceRaw(double distanceFromSource)
		{
			// Raw setter with no range check, edge update or event; callers handle those.
			this.DistanceFromSource = distanceFromSource;
			ltShiftBounds();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetLocalOffsetRaw(double localOffsetX, double localOffsetY)
		{
			this.LocalOffsetX = localOffsetX;
			this.LocalOffsetY = localOffsetY;
			ltShiftBounds();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyEdgeBoundsMoved(TSConstRect oldBounds)
		{
			if (isOwned())
			{
				// The owner is assumed to be a TSDEdge, which receives old and current bounds to
				// adjust its own.
				com.soldetro.drawing.TSDEdge ownerEdge = (com.soldetro.drawing.TSDEdge) getOwner();
				ownerEdge.UpdateBoundsOnMove(oldBounds, getLocalBounds());
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void assignCenter(double x, double y)
		{
			// Inverse of getLocalAttachmentPoint: finds where the requested center lies along the
			// path and keeps the label exactly at (x,y).
			TSDEdge ownerEdge = (TSDEdge) getOwner();
			if (ownerEdge != null)
			{
				TSConstPoint newCenter = new TSConstPoint(x, y);
				double distanceFromSourceEdge = 0.0;
				double minDistance = double.PositiveInfinity;
				TSPoint projection = new TSPoint();
				double distanceUpToProjection = 0.0;
				TSPathEdgeIterator edgeIterator = new TSPathEdgeIterator(ownerEdge);
				while (edgeIterator.hasNext())
				{
					TSPEdge edge = (TSPEdge) edgeIterator.next();
					// The returned distance along this segment is added to the length of all
					// earlier segments to give a path-wide distance.
					double currentProjectionDistance = edge.getLocalProjectionPoint(newCenter, projection);
					double projectionToCenterX = newCenter.getX() - projection.getX();
					double projectionToCenterY = newCenter.getY() - projection.getY();
					double currentProjectionSquareDistanceFromCenter = projectionToCenterX * projectionToCenterX + projectionToCenterY * projectionToCenterY;
					// Strict comparison keeps the earliest segment on ties; squared distances are
					// enough for ranking, so no square root is taken.
					if (currentProjectionSquareDistanceFromCenter < minDistance)
					{
						distanceFromSourceEdge = distanceUpToProjection + currentProjectionDistance;
						minDistance = currentProjectionSquareDistanceFromCenter;
					}
					distanceUpToProjection += edge.length();
				}
				// A zero-length path would divide by zero, so the label attaches at the source.
				if (distanceUpToProjection == 0.0)
					DistanceFromSource = 0.0;
				else
				{
					// Example: segments of length 30 and 70 with the nearest projection 20 along
					// the second give (30+20)/100 = 0.5.
					DistanceFromSource = System.Math.Min(1.0, distanceFromSourceEdge / distanceUpToProjection);
				}
				TSConstPoint _tscp_localAttachmentPoint = getLocalAttachmentPoint();
				// With the new attachment point, the offset is chosen so that attachment plus
				// offset equals (x,y) again.
				SetLocalOffsetRaw(x - _tscp_localAttachmentPoint.getX(), y - _tscp_localAttachmentPoint.getY());
			}
			base.assignCenter(x, y);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyEdgeBoundsResized(TSConstRect oldBounds)
		{
			if (isOwned())
			{
				com.soldetro.drawing.TSDEdge ownerEdge = (com.soldetro.drawing.TSDEdge) getOwner();
				ownerEdge.UpdateBoundsOnResize(oldBounds, getLocalBounds());
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void fireLabelMovedEvent(TSConstRect oldBounds)
		{
			// Fires only when an owner graph exists, it is firing events, and the center really
			// differs from the old bounds' center.
			com.soldetro.graph.PrinoVan owner = getOwner() == null ? null : getOwner().getOwnerGraph();
			if ((object) owner != null && owner.isFiringEvents() && !getLocalCenter().equals(oldBounds.getCenter()))
			{
				com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
				com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
				owner.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(EdgeLabelMovedEventType, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, oldBounds, getLocalBounds())));
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void fireLabelResizedEvent(TSConstRect oldBounds)
		{
			com.soldetro.graph.PrinoVan owner = getOwner() == null ? null : getOwner().getOwnerGraph();
			// Same gating as the move event, but keyed on a size change instead of a center
			// change.
			if ((object) owner != null && owner.isFiringEvents() && !getLocalSize().equals(oldBounds.getSize()))
			{
				com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
				com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
				owner.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(EdgeLabelResizedEventType, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, oldBounds, getLocalBounds())));
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstPoint getAttachmentPoint()
		{
			TSPoint.RunStaticInit();
			// Copies the local point; it is transformed only when both the label and its edge are
			// owned, otherwise local coordinates are returned.
			TSPoint attachmentPoint = new TSPoint(getLocalAttachmentPoint());
			if (isOwned() && getOwner().isOwned())
			{
				((TSDGraph) getTransformGraph()).expandedTransformPoint(attachmentPoint);
			}
			return attachmentPoint;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstPoint getLocalAttachmentPoint()
		{
			com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) getOwner();
			TSConstPoint localPointOnEdgePath;
			// Exact 0 and 1 map straight to the edge's source and target points, skipping the
			// walk.
			if (getDistanceFromSource() == 0.0)
			{
				localPointOnEdgePath = edge.getLocalSourcePoint();
			}
			else if (getDistanceFromSource() == 1.0)
			{
				localPointOnEdgePath = edge.getLocalTargetPoint();
			}
			else
			{
				// Example: path length 100 at 0.65 gives 65; with segments 30, 40, 30 the walk
				// leaves 35 on the second segment, ratio 35/40 = 0.875.
				double distanceFromSourceEdge = edge.length() * getDistanceFromSource();
				TSPEdge currentSourceEdge = edge.getSourceEdge();
				double sourceEdgeLength = currentSourceEdge.length();
				// Walks segment by segment through each target node's out edge, stopping once a
				// segment covers the remaining distance or at the target edge.
				for (; currentSourceEdge != edge.getTargetEdge() && !(sourceEdgeLength >= distanceFromSourceEdge); )
				{
					distanceFromSourceEdge -= sourceEdgeLength;
					currentSourceEdge = ((TSPNode) currentSourceEdge.getTargetNode()).getOutEdge();
					sourceEdgeLength = currentSourceEdge.length();
				}
				double distanceFromSourceRatio = 0.0;
				// A zero-length segment would divide by zero, so its start point is used.
				if (sourceEdgeLength > 0.0)
				{
					distanceFromSourceRatio = distanceFromSourceEdge / sourceEdgeLength;
				}
				localPointOnEdgePath = currentSourceEdge.getLocalPointOnEdge(distanceFromSourceRatio);
			}
			return localPointOnEdgePath;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstSize getLocalOffset()
		{
			// Width carries the X offset and height the Y offset; setLocalOffset(TSConstSize)
			// reads them back the same way.
			return new TSConstSize(LocalOffsetX, LocalOffsetY);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOffset(TSConstSize localOffset)
		{
			setLocalOffset((double) localOffset.getWidth(), (double) localOffset.getHeight());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOffsetX(double offsetX)
		{
			// Keeps the current Y offset and goes through the full setter, so notification and
			// events still apply.
			setLocalOffset(offsetX, getLocalOffsetY());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOffsetY(double offsetY)
		{
			setLocalOffset(getLocalOffsetX(), offsetY);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSEdgeLabel()
		{
			System.GC.KeepAlive(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void resetMembersToDefault()
		{
			// Resets position to the source end with no offset, then centers the bounds on the
			// origin.
			base.resetMembersToDefault();
			DistanceFromSource = 0.0;
			LocalOffsetX = LocalOffsetY = 0.0;
			double halfWidth = getLocalDefaultWidth() / 2;
			double halfHeight = getLocalDefaultHeight() / 2;
			// Example: a default size of 40 by 20 gives a rectangle from -20 to 20 horizontally
			// and -10 to 10 vertically.
			assignBounds(- halfWidth, - halfHeight, halfWidth, halfHeight);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalSize(double width, double height)
		{
			TSConstRect localBounds = getLocalBounds();
			assignSize(width, height);
			com.soldetro.graph.PrinoVanObject owner = getOwner();
			if (isOwned() && owner.isOwned() && ((TSDGraph)owner.getOwner()).isGeometryChangeNotified())
				NotifyEdgeBoundsResized(localBounds);
			fireLabelResizedEvent(localBounds);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalCenter(double x, double y)
		{
			TSConstRect localBounds = getLocalBounds();
			// Uses this class's assignCenter, so distance and offset are re-derived before
			// notification.
			assignCenter(x, y);
			if (isOwned() && getOwner().isOwned() && ((TSDGraph)getOwner().getOwner()).isGeometryChangeNotified())
				NotifyEdgeBoundsMoved(localBounds);
			fireLabelMovedEvent(localBounds);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOffset(TSConstSize offset)
		{
			// Delegates to the local setter; the non-local offset methods apply no transform.
			setLocalOffset(offset);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOffset(double offsetX, double offsetY)
		{
			setLocalOffset(offsetX, offsetY);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOffsetX(double offsetX)
		{
			setLocalOffsetX(offsetX);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOffsetY(double offsetY)
		{
			setLocalOffsetY(offsetY);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getAttachmentX()
		{
			return getAttachmentPoint().getX();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalAttachmentX()
		{
			return getLocalAttachmentPoint().getX();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getAttachmentY()
		{
			return getAttachmentPoint().getY();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalAttachmentY()
		{
			return getLocalAttachmentPoint().getY();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstPoint getDrawableAttachmentPoint()
		{
			TSDEdge edge = (TSDEdge) getOwner();
			TSDNode sourceNode = (TSDNode) edge.getSourceNode();
			TSDNode targetNode = (TSDNode) edge.getTargetNode();
			TSConstPoint _tscp_localAttachmentPoint = getLocalAttachmentPoint();
			TSConstPoint localAttachmentPoint = _tscp_localAttachmentPoint;
			// An attachment point inside the source node is replaced by the edge's source clipping
			// point; the source is tested before the target.
			if (sourceNode.contains(localAttachmentPoint))
			{
				localAttachmentPoint = edge.getSourceClippingPoint();
			}
			else if (targetNode.contains(localAttachmentPoint))
			{
				localAttachmentPoint = edge.getTargetClippingPoint();
			}
			// A fresh copy is returned either way.
			return new TSConstPoint(localAttachmentPoint);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstSize getOffset()
		{
			return getLocalOffset();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setAttribute(string str, object obj)
		{
			object oldValue = getAttributeValue(str);
			// Compared with TSSystem.equals, so setting an equal value neither changes the
			// attribute nor fires an event.
			if (!TSSystem.equals(oldValue, obj))
			{
				base.setAttribute(str, obj);
				com.soldetro.graph.PrinoVan owner = getOwner() == null ? null : getOwner().getOwnerGraph();
				if ((object) owner != null && owner.isFiringEvents())
				{
					com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
					com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
					// Event data pairs the attribute name with its old value and with its new
					// value.
					owner.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(AttributeChangedEventType, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, new com.soldetro.graph.events.TSNameValuePair(str, oldValue), new com.soldetro.graph.events.TSNameValuePair(str, obj))));
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object removeAttribute(string str)
		{
			com.soldetro.graph.PrinoVan owner = getOwner() == null ? null : getOwner().getOwnerGraph();
			if ((object) owner != null && owner.isFiringEvents())
			{
				object oldVal = base.removeAttribute(str);
				// A null result means nothing was removed, so no event is fired for an absent
				// attribute.
				if (oldVal != null)
				{
					com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
					com.soldetro.drawing.events.TSDrawingChangeEventData.InitializeType();
					owner.fireEvent(new com.soldetro.drawing.events.TSDrawingChangeEvent(AttributeChangedEventType, new com.soldetro.drawing.events.TSDrawingChangeEventData(this, new com.soldetro.graph.events.TSNameValuePair(str, oldVal), new com.soldetro.graph.events.TSNameValuePair(str, null))));
				}
				return oldVal;
			}
			else
				return base.removeAttribute(str);
		}
		
		public override string getTypeObjectKey()
		{
			return "edgeLabel";
		}
		
		static TSEdgeLabel()
		{
			// Runs TSLabel.Initialize before this type is first used.
			TSLabel.Initialize();
		}
		
		[HideFromJava]
		protected TSEdgeLabel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
