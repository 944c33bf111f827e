/*
 * Stores a label's geometry as a center point and a size in its owner's local coordinates, and
 * derives the left, right, bottom and top edges and the bounds from them, with larger y values at
 * the top. Methods without "Local" in their name convert through the transform graph found via the
 * owner: reads apply the expanded transform and writes apply its inverse. Most of them do this
 * only when that graph reports an expanded transform is required, while a few do it whenever the
 * label and its owner are both owned. The "Local" methods work on the stored values directly, and
 * most local setters end in assignCenter and assignSize, so a subclass can intercept changes
 * there. Name changes, and insertion, removal and discarding relative to an owner, fire drawing
 * change events on the owner graph while it is firing events.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.drawing.events;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.util.events;

namespace com.soldetro.drawing
{
	[Implements(new string[]
	{
		"com.soldetro.drawing.TSSolidGeometricObject"
	})]
	[Serializable]
	[SourceFile(null)]
	public abstract class TSLabel : PrinoVanObject, TSGeometricObject, TSSolidGeometricObject, TSAbstractGraphObject
	{
		// The explicit TSAbstractGraphObject members below each forward to the public method of
		// the same name, so overrides in subclasses apply through the interface too.
		void TSAbstractGraphObject.emptyTopology()
		{
			this.emptyTopology();
		}

		long TSAbstractGraphObject.getID()
		{
			return this.getID();
		}

		bool TSAbstractGraphObject.isOwned()
		{
			return this.isOwned();
		}

		PrinoVanObject TSAbstractGraphObject.getOwner()
		{
			return this.getOwner();
		}

		PrinoVanManager TSAbstractGraphObject.getOwnerGraphManager()
		{
			return this.getOwnerGraphManager();
		}

		object TSAbstractGraphObject.getName()
		{
			return this.getName();
		}

		object TSAbstractGraphObject.getTag()
		{
			return this.getTag();
		}

		void TSAbstractGraphObject.setTag(object c)
		{
			this.setTag(c);
		}

		string TSAbstractGraphObject.getText()
		{
			return this.getText();
		}

		object TSAbstractGraphObject.getUserObject()
		{
			return this.getUserObject();
		}

		void TSAbstractGraphObject.setUserObject(object c)
		{
			this.setUserObject(c);
		}

		protected internal static void Initialize()
		{
		}

		// Height, width and size are returned untransformed, unlike the center and bounds.
		public virtual double getHeight()
		{
			return this.getLocalHeight();
		}

		public virtual double getWidth()
		{
			return this.getLocalWidth();
		}

		public abstract void ltShiftBounds();

		public abstract TSConstPoint getAttachmentPoint();

		public abstract TSConstPoint getLocalAttachmentPoint();

		public abstract TSConstPoint getDrawableAttachmentPoint();

		// An unowned label has no graph, so this returns null, and getTransformGraph then returns
		// null as well, which turns off every null-checked transform below.
		public override PrinoVan getOwnerGraph()
		{
			PrinoVanObject prinovanObject = base.getOwner();
			PrinoVan result;
			if (prinovanObject != null)
			{
				result = prinovanObject.getOwnerGraph();
			}
			else
			{
				result = null;
			}
			return result;
		}

		// Returns a fresh rectangle each time, so callers can't change the label through it; the
		// copy is transformed in place when the transform graph asks for it.
		public virtual TSConstRect getBounds()
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			TSConstRect result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect.Initialize();
				TSRect tsrect = new TSRect(this.getLocalBounds());
				tsdgraph.expandedTransformRect(tsrect);
				result = tsrect;
			}
			else
			{
				TSRect.Initialize();
				result = new TSRect(this.getLocalBounds());
			}
			return result;
		}

		public virtual TSConstSize getSize()
		{
			return this.getLocalSize();
		}

		// The point is copied before the inverse transform, because that call rewrites its
		// argument and would otherwise change the caller's point.
		public virtual void setCenter(TSConstPoint tscp)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSPoint tspoint = new TSPoint(tscp);
				tsdgraph.inverseExpandedTransformPoint(tspoint);
				this.setLocalCenter(tspoint);
			}
			else
			{
				this.setLocalCenter(tscp);
			}
		}

		public virtual TSConstPoint getCenter()
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			TSConstPoint result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSPoint.RunStaticInit();
				TSPoint tspoint = new TSPoint(this.getLocalCenter());
				tsdgraph.expandedTransformPoint(tspoint);
				result = tspoint;
			}
			else
			{
				result = this.getLocalCenter();
			}
			return result;
		}

		public virtual TSConstRect getLocalBounds()
		{
			TSConstRect.RunStaticInit();
			return new TSConstRect(this.getLocalLeft(), this.getLocalBottom(), this.getLocalRight(), this.getLocalTop());
		}

		// Returns a copy, so callers can't move the label by changing the returned point.
		public virtual TSConstPoint getLocalCenter()
		{
			TSConstPoint.NoOp();
			return new TSConstPoint(this.center);
		}

		public override PrinoVan getTransformGraph()
		{
			PrinoVan result;
			if (base.getOwner() != null)
			{
				result = base.getOwner().getTransformGraph();
			}
			else
			{
				result = this.getOwnerGraph();
			}
			return result;
		}

		// Reorders the corners so the size is never negative. For example, (10, 0, 2, 4) swaps to
		// left 2 and right 10, giving size 8 by 4 and center (6, 2). It writes the fields
		// directly, bypassing setLocalSize and setLocalCenter.
		public virtual void assignBounds(double d1, double d2, double d3, double d4)
		{
			double num;
			if (d3 < d1)
			{
				num = d3;
				d3 = d1;
				d1 = num;
			}
			if (d4 < d2)
			{
				num = d4;
				d4 = d2;
				d2 = num;
			}
			this.M_size.setSize(d3 - d1, d4 - d2);
			this.center.setLocation((d1 + d3) / 2.0, (d2 + d4) / 2.0);
		}

		public virtual double getLocalHeight()
		{
			return this.M_size.getHeight();
		}

		public virtual double getLocalWidth()
		{
			return this.M_size.getWidth();
		}

		public virtual double getCenterX()
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			double result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				result = tsdgraph.expandedTransformX(this.getLocalCenterX());
			}
			else
			{
				result = this.getLocalCenterX();
			}
			return result;
		}

		public virtual double getCenterY()
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			double result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				result = tsdgraph.expandedTransformY(this.getLocalCenterY());
			}
			else
			{
				result = this.getLocalCenterY();
			}
			return result;
		}

		// Unlike setCenter(TSConstPoint), this applies the inverse transform whenever the label
		// and its owner are both owned, without asking the graph whether an expanded transform is
		// required.
		public virtual void setCenter(double d1, double d2)
		{
			TSPoint tspoint = new TSPoint(d1, d2);
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				tsdgraph.inverseExpandedTransformPoint(tspoint);
			}
			this.setLocalCenter(tspoint.getX(), tspoint.getY());
		}

		public virtual TSConstSize getLocalSize()
		{
			return new TSConstSize(this.M_size);
		}

		public virtual void setLocalSize(TSConstSize tscs)
		{
			this.setLocalSize(tscs.getWidth(), tscs.getHeight());
		}

		public virtual void setLocalCenter(TSConstPoint tscp)
		{
			this.setLocalCenter(tscp.getX(), tscp.getY());
		}

		public virtual void setBounds(TSConstRect tscr)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect tsrect = new TSRect(tscr);
				tsdgraph.inverseExpandedTransformRect(tsrect);
				this.setLocalBounds(tsrect);
			}
			else
			{
				this.setLocalBounds(tscr);
			}
		}

		// Does nothing when the new name equals the current one, as judged by TSSystem.equals.
		// Otherwise it stores the name and fires an event carrying the old and the new name.
		public override void setName(object obj)
		{
			object name = this.getName();
			if (!TSSystem.equals(name, obj))
			{
				base.setName(obj);
				PrinoVan ownerGraph = this.getOwnerGraph();
				if (ownerGraph != null && ownerGraph.isFiringEvents())
				{
					PrinoVan prinovan = ownerGraph;
					TSDrawingChangeEvent.Initialize();
					prinovan.fireEvent(new TSDrawingChangeEvent(1024L, new TSDrawingChangeEventData(this, name, obj)));
				}
			}
		}

		public virtual void setSize(TSConstSize tscs)
		{
			this.setLocalSize(tscs);
		}

		// A non-negative l is used as the table key and the next number is returned, so 5 stores
		// this under 5 and returns 6. A negative l stores this under its own ID and comes back
		// unchanged, so a caller can chain calls either way.
		public virtual long assignIDs(PrinoVanObjectTable tsgot, long l)
		{
			if (l >= 0L)
			{
				tsgot.put(l++, this);
			}
			else
			{
				tsgot.put(this.getID(), this);
			}
			return l;
		}

		// After the base copy, the center and size are copied through the setters, so any subclass
		// overrides of setLocalCenter and setLocalSize run during the copy.
		public override void copy(object obj, bool b)
		{
			base.copy(obj, b);
			TSLabel tslabel = (TSLabel)obj;
			this.setLocalCenter(tslabel.getLocalCenter());
			this.setLocalSize(tslabel.getLocalSize());
		}

		// The four edges are computed from the center and half the size. With center (0, 0) and
		// size 16 by 10, left is -8, right 8, bottom -5 and top 5.
		public virtual double getLocalBottom()
		{
			return this.center.getY() - this.M_size.getHeight() / 2.0;
		}

		public virtual double getLocalLeft()
		{
			return this.center.getX() - this.M_size.getWidth() / 2.0;
		}

		public virtual double getLocalRight()
		{
			return this.center.getX() + this.M_size.getWidth() / 2.0;
		}

		public virtual double getLocalTop()
		{
			return this.center.getY() + this.M_size.getHeight() / 2.0;
		}

		public override bool isVisible()
		{
			return base.isVisible();
		}

		public virtual bool locallyContains(TSConstPoint tscp)
		{
			return this.locallyContains(tscp.getX(), tscp.getY());
		}

		// True when the given rectangle encloses this label's local bounds, the reverse of
		// locallyContains(TSConstRect).
		public virtual bool locallyInside(TSConstRect tscr)
		{
			return tscr.contains(this.getLocalBounds());
		}

		public virtual bool locallyIntersects(TSConstRect tscr)
		{
			return this.locallyIntersects(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		public virtual void mergeLocalBounds(TSRect tsr)
		{
			tsr.merge(this.getLocalLeft(), this.getLocalBottom(), this.getLocalRight(), this.getLocalTop());
		}

		// The event names the new owner, tsgo, as its new value and is fired on that owner's graph
		// after the base handler has run.
		protected internal override void onInsert(PrinoVanObject tsgo)
		{
			base.onInsert(tsgo);
			PrinoVan ownerGraph = tsgo.getOwnerGraph();
			if (ownerGraph != null && ownerGraph.isFiringEvents())
			{
				PrinoVan prinovan = ownerGraph;
				TSDrawingChangeEvent.Initialize();
				prinovan.fireEvent(new TSDrawingChangeEvent(2L, new TSDrawingChangeEventData(this, null, tsgo)));
			}
		}

		// The event is fired before the base handler, with the old owner as its old value and null
		// as its new one. A null owner fires no event.
		protected internal override void onDiscard(PrinoVanObject tsgo)
		{
			if (tsgo != null)
			{
				PrinoVan ownerGraph = tsgo.getOwnerGraph();
				if (ownerGraph != null && ownerGraph.isFiringEvents())
				{
					PrinoVan prinovan = ownerGraph;
					TSDrawingChangeEvent.Initialize();
					prinovan.fireEvent(new TSDrawingChangeEvent(128L, new TSDrawingChangeEventData(this, tsgo, null)));
				}
			}
			base.onDiscard(tsgo);
		}

		// Same ordering as onDiscard: the removal event goes out on the old owner's graph before
		// base.onRemove runs.
		protected internal override void onRemove(PrinoVanObject tsgo)
		{
			if (tsgo != null)
			{
				PrinoVan ownerGraph = tsgo.getOwnerGraph();
				if (ownerGraph != null && ownerGraph.isFiringEvents())
				{
					PrinoVan prinovan = ownerGraph;
					TSDrawingChangeEvent.Initialize();
					prinovan.fireEvent(new TSDrawingChangeEvent(16L, new TSDrawingChangeEventData(this, tsgo, null)));
				}
			}
			base.onRemove(tsgo);
		}

		// The four numeric arguments don't affect the result: it is always the current local size,
		// written into tss when one is given, or into a new TSSize otherwise.
		public virtual TSSize adjustSize(double d1, double d2, double d3, double d4, TSSize tss)
		{
			if (tss == null)
			{
				tss = new TSSize(this.getLocalSize());
			}
			else
			{
				tss.setSize(this.getLocalSize());
			}
			return tss;
		}

		public virtual TSSize adjustSize(double d1, double d2, TSSize tss)
		{
			return this.adjustSize(d1, d2, this.getLocalWidth(), this.getLocalHeight(), tss);
		}

		public virtual void assignCenter(double d1, double d2)
		{
			this.center.setLocation(d1, d2);
		}

		public virtual void assignSize(double d1, double d2)
		{
			this.M_size.setSize(d1, d2);
		}

		public virtual double getLocalCenterX()
		{
			return this.center.getX();
		}

		public virtual double getLocalCenterY()
		{
			return this.center.getY();
		}

		// These defaults, 10 high and 16 wide, are what resetMembersToDefault uses to size a fresh
		// label.
		public virtual double getLocalDefaultHeight()
		{
			return 10.0;
		}

		public virtual double getLocalDefaultWidth()
		{
			return 16.0;
		}

		public virtual double localDistanceTo(double d1, double d2, double d3, double d4)
		{
			return this.getLocalBounds().distanceToRect(d1, d2, d3, d4);
		}

		// Boundaries are inclusive, so a point lying exactly on an edge counts as contained.
		public virtual bool locallyContains(double d1, double d2)
		{
			return this.getLocalLeft() <= d1 && this.getLocalRight() >= d1 && this.getLocalBottom() <= d2 && this.getLocalTop() >= d2;
		}

		// Takes left, bottom, right, top, and is true only when that whole rectangle lies within
		// the local bounds, edges included.
		public virtual bool locallyContains(double d1, double d2, double d3, double d4)
		{
			return this.getLocalLeft() <= d1 && this.getLocalRight() >= d3 && this.getLocalBottom() <= d2 && this.getLocalTop() >= d4;
		}

		public virtual bool locallyContains(TSConstRect tscr)
		{
			return this.locallyContains(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		// Uses strict comparisons, so rectangles that only touch along an edge still count as
		// intersecting.
		public virtual bool locallyIntersects(double d1, double d2, double d3, double d4)
		{
			return !(this.getLocalRight() < d1 || this.getLocalLeft() > d3 || this.getLocalTop() < d2 || this.getLocalBottom() > d4);
		}

		// Moves by the delta as given, with no transform applied.
		public virtual void moveBy(double d1, double d2)
		{
			this.moveByLocal(d1, d2);
		}

		public virtual void moveByLocal(double d1, double d2)
		{
			this.setLocalCenter(this.getLocalCenterX() + d1, this.getLocalCenterY() + d2);
		}

		// Unlike assignBounds, this does not reorder the coordinates; the width and height are the
		// plain differences d3 - d1 and d4 - d2.
		public virtual void setLocalBounds(double d1, double d2, double d3, double d4)
		{
			this.setLocalSize(d3 - d1, d4 - d2);
			this.setLocalCenter((d1 + d3) / 2.0, (d2 + d4) / 2.0);
		}

		public virtual void setLocalBounds(TSConstRect tscr)
		{
			this.setLocalSize(tscr.getWidth(), tscr.getHeight());
			this.setLocalCenter(tscr.getCenterX(), tscr.getCenterY());
		}

		// setLocalCenter and setLocalSize are the points most local writes pass through before
		// reaching the fields.
		public virtual void setLocalCenter(double d1, double d2)
		{
			this.assignCenter(d1, d2);
		}

		// Changing one dimension keeps the other at its current local value.
		public virtual void setLocalHeight(double d)
		{
			this.setLocalSize(this.getLocalWidth(), d);
		}

		public virtual void setLocalSize(double d1, double d2)
		{
			this.assignSize(d1, d2);
		}

		public virtual void setLocalWidth(double d)
		{
			this.setLocalSize(d, this.getLocalHeight());
		}

		// Neither constructor sets the geometry fields; they are created in resetMembersToDefault.
		protected internal TSLabel()
		{
			GC.KeepAlive(this);
		}

		protected internal TSLabel(PrinoVanObject tsgo)
		{
			this.setOwner(tsgo);
			GC.KeepAlive(this);
		}

		protected internal override void resetNullifableMembers()
		{
			base.resetNullifableMembers();
		}

		// Replaces the center and size with new objects, then centers the default 16 by 10 box on
		// the origin, giving bounds (-8, -5, 8, 5).
		protected internal override void resetMembersToDefault()
		{
			base.resetMembersToDefault();
			this.center = new TSPoint();
			this.M_size = new TSSize();
			double num = this.getLocalDefaultWidth() / 2.0;
			double num2 = this.getLocalDefaultHeight() / 2.0;
			this.assignBounds(-num, -num2, num, num2);
		}

		// An unowned label is never viewable and never under an anchor graph; otherwise the
		// owner's answer is used.
		public override bool isViewable()
		{
			return this.isOwned() && base.getOwner().isViewable();
		}

		public override bool isUnderAnchorGraph()
		{
			return this.isOwned() && base.getOwner().isUnderAnchorGraph();
		}

		// The query rectangle is moved into local coordinates before the test, rather than the
		// label being moved out of them.
		public virtual bool inside(TSConstRect tscr)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			bool result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect tsrect = new TSRect(tscr);
				tsdgraph.inverseExpandedTransformRect(tsrect);
				result = this.locallyInside(tsrect);
			}
			else
			{
				result = this.locallyInside(tscr);
			}
			return result;
		}

		public virtual bool contains(TSConstPoint tscp)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			bool result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSPoint tspoint = new TSPoint(tscp);
				tsdgraph.inverseExpandedTransformPoint(tspoint);
				result = this.locallyContains(tspoint.getX(), tspoint.getY());
			}
			else
			{
				result = this.locallyContains(tscp.getX(), tscp.getY());
			}
			return result;
		}

		public virtual bool contains(double d1, double d2)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			bool result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSPoint tspoint = new TSPoint(d1, d2);
				tsdgraph.inverseExpandedTransformPoint(tspoint);
				result = this.locallyContains(tspoint.getX(), tspoint.getY());
			}
			else
			{
				result = this.locallyContains(d1, d2);
			}
			return result;
		}

		public virtual bool contains(TSConstRect tscr)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			bool result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect tsrect = new TSRect(tscr);
				tsdgraph.inverseExpandedTransformRect(tsrect);
				result = this.locallyContains(tsrect);
			}
			else
			{
				result = this.locallyContains(tscr);
			}
			return result;
		}

		// Like setCenter(double, double), this transforms the rectangle whenever the label and its
		// owner are both owned.
		public virtual bool contains(double d1, double d2, double d3, double d4)
		{
			TSRect tsrect = new TSRect(d1, d2, d3, d4);
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				tsdgraph.inverseExpandedTransformRect(tsrect);
			}
			return this.locallyContains(tsrect.getLeft(), tsrect.getBottom(), tsrect.getRight(), tsrect.getTop());
		}

		// Also transforms on ownership alone, while intersects(double, double, double, double)
		// checks isExpandedTransformRequired instead.
		public virtual bool intersects(TSConstRect tscr)
		{
			TSRect tsrect = new TSRect(tscr);
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				tsdgraph.inverseExpandedTransformRect(tsrect);
			}
			return this.locallyIntersects(tsrect);
		}

		public virtual bool intersects(double d1, double d2, double d3, double d4)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			bool result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect tsrect = new TSRect(d1, d2, d3, d4);
				tsdgraph.inverseExpandedTransformRect(tsrect);
				result = this.locallyIntersects(tsrect.getLeft(), tsrect.getBottom(), tsrect.getRight(), tsrect.getTop());
			}
			else
			{
				result = this.locallyIntersects(d1, d2, d3, d4);
			}
			return result;
		}

		// The distance is measured in local coordinates, after the query rectangle has gone
		// through the inverse transform.
		public virtual double distanceTo(double d1, double d2, double d3, double d4)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			double result;
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect tsrect = new TSRect(d1, d2, d3, d4);
				tsdgraph.inverseExpandedTransformRect(tsrect);
				result = this.localDistanceTo(tsrect.getLeft(), tsrect.getBottom(), tsrect.getRight(), tsrect.getTop());
			}
			else
			{
				result = this.localDistanceTo(d1, d2, d3, d4);
			}
			return result;
		}

		public virtual void setWidth(double d)
		{
			this.setLocalWidth(d);
		}

		public virtual void setHeight(double d)
		{
			this.setLocalHeight(d);
		}

		public virtual void setSize(double d1, double d2)
		{
			this.setLocalSize(d1, d2);
		}

		public virtual void setBounds(double d1, double d2, double d3, double d4)
		{
			TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
			if (tsdgraph != null && tsdgraph.isExpandedTransformRequired())
			{
				TSRect tsrect = new TSRect(d1, d2, d3, d4);
				tsdgraph.inverseExpandedTransformRect(tsrect);
				this.setLocalBounds(tsrect.getLeft(), tsrect.getBottom(), tsrect.getRight(), tsrect.getTop());
			}
			else
			{
				this.setLocalBounds(d1, d2, d3, d4);
			}
		}

		public virtual void setLocalCenterX(double d)
		{
			this.setLocalCenter(d, this.getLocalCenterY());
		}

		public virtual void setLocalCenterY(double d)
		{
			this.setLocalCenter(this.getLocalCenterX(), d);
		}

		// Reads the other coordinate in transformed space, because setCenter(double, double)
		// inverse-transforms both coordinates together.
		public virtual void setCenterX(double d)
		{
			this.setCenter(d, this.getCenterY());
		}

		public virtual void setCenterY(double d)
		{
			this.setCenter(this.getCenterX(), d);
		}

		public virtual void moveBy(TSConstSize tscs)
		{
			this.moveBy(tscs.getWidth(), tscs.getHeight());
		}

		public virtual void moveByLocal(TSConstSize tscs)
		{
			this.moveByLocal(tscs.getWidth(), tscs.getHeight());
		}

		// The edge getters transform a single coordinate with expandedTransformX or
		// expandedTransformY whenever the label and its owner are both owned.
		public virtual double getBottom()
		{
			double result;
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				result = tsdgraph.expandedTransformY(this.getLocalBottom());
			}
			else
			{
				result = this.getLocalBottom();
			}
			return result;
		}

		public virtual double getLeft()
		{
			double result;
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				result = tsdgraph.expandedTransformX(this.getLocalLeft());
			}
			else
			{
				result = this.getLocalLeft();
			}
			return result;
		}

		public virtual double getRight()
		{
			double result;
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				result = tsdgraph.expandedTransformX(this.getLocalRight());
			}
			else
			{
				result = this.getLocalRight();
			}
			return result;
		}

		public virtual double getTop()
		{
			double result;
			if (this.isOwned() && base.getOwner().isOwned())
			{
				TSDGraph tsdgraph = (TSDGraph)this.getTransformGraph();
				result = tsdgraph.expandedTransformY(this.getLocalTop());
			}
			else
			{
				result = this.getLocalTop();
			}
			return result;
		}

		// Returns a rectangle of the current local size, from adjustSize, centered on the midpoint
		// of the given box. For example, (0, 0, 20, 10) with a 16 by 10 label gives a 16 by 10
		// rectangle centered at (10, 5). It fills tsr when one is given.
		public virtual TSRect adjustBounds(double d1, double d2, double d3, double d4, TSRect tsr)
		{
			if (tsr == null)
			{
				tsr = new TSRect();
			}
			tsr.setSize(this.adjustSize(d3 - d1, d4 - d2, null));
			tsr.setCenter((d1 + d3) / 2.0, (d2 + d4) / 2.0);
			return tsr;
		}

		public override void setVisible(bool b)
		{
			base.setVisible(b);
		}

		[Obsolete]
		public virtual void setText(string str)
		{
			this.setName(str);
		}

		// An owned label asks its owner to discard it when that owner is a TSDEdge or TSDNode; for
		// any other owner type nothing happens. An unowned label that isn't yet discarded runs
		// onDiscard with its null owner, which skips the event and runs only the base handler.
		public virtual void dispose()
		{
			if (this.isOwned())
			{
				PrinoVanObject owner = base.getOwner();
				if (owner is TSDEdge)
				{
					((TSDEdge)owner).discard(this);
				}
				else if (owner is TSDNode)
				{
					((TSDNode)owner).discard(this);
				}
			}
			else if (!this.isDiscarded())
			{
				this.onDiscard(base.getOwner());
			}
		}

		[HideFromJava]
		static TSLabel()
		{
			PrinoVanObject.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected TSLabel(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// The stored size. Width and height here are in local coordinates, and the bounds are
		// derived from them together with center.
		private TSSize M_size;

		// The label's center in local coordinates. It is replaced with a new point in
		// resetMembersToDefault, and getLocalCenter hands out copies of it.
		protected internal TSPoint center;

		private const long serialVersionUID = 1L;
	}
}
