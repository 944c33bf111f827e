/*
 * Defines an abstract graph node whose geometry is a rectangle kept in local coordinates around a
 * center point. Subclasses supply only a few abstract accessors, and this class derives edges,
 * center, size and containment from them. Getters for world values get the owner graph through
 * getTransformGraph, cast it to TSDGraph, and apply its expanded transform when it applies; center
 * and bounds setters run the inverse transform before writing local values. Overloads that take
 * point, size or rect objects unpack them into the double-argument forms. It also forwards
 * TSAbstractGraphObject calls to inherited members and has connected drawing edges recompute their
 * clipping points.
 */
using System;
using com.soldetro.graph;

namespace com.soldetro.drawing
{
	/// <summary>	Base class for geometric nodes, which are nodes with geometry in a drawing graph.<p>
	/// </p>	
	/// 	Their data-model position is the geometric center of their bounding rectangle.  
	/// <br />
	/// </summary>
	[global::System.Serializable]
	public abstract class TSGNode : TSNode, TSGeometricObject, TSSolidGeometricObject, TSAbstractGraphObject
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Gives the bottom edge in the graph's expanded coordinates by passing the local bottom
		/// through expandedTransformY.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getBottom()
		{
			// The cast assumes the owner graph is a TSDGraph. Any other PrinoVan subtype throws
			// InvalidCastException here. The expanded transform is applied only for a non-anchor
			// TSDGraph. A null owner or an anchor graph returns the local value unchanged.
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null && !tSDGraph.isAnchorGraph())
			{
				return tSDGraph.expandedTransformY(getLocalBottom());
			}
			return getLocalBottom();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getLeft()
		{
			// Same pattern as getBottom on the X axis; getRight and getTop follow it as well, each
			// transforming only the one coordinate it returns.
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null && !tSDGraph.isAnchorGraph())
			{
				return tSDGraph.expandedTransformX(getLocalLeft());
			}
			return getLocalLeft();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getLocalBottom()
		{
			// Local edges come from the center and half the size. With center Y 10 and height 4,
			// bottom is 10 - 2 = 8 and getLocalTop gives 10 + 2 = 12, so Y grows upward in local
			// space.
			return getLocalCenterY() - getLocalHeight() / 2.0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getLocalLeft()
		{
			// With center X 5 and width 6, left is 5 - 3 = 2 and getLocalRight gives 5 + 3 = 8.
			return getLocalCenterX() - getLocalWidth() / 2.0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getLocalRight()
		{
			return getLocalCenterX() + getLocalWidth() / 2.0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getLocalTop()
		{
			return getLocalCenterY() + getLocalHeight() / 2.0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getRight()
		{
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null && !tSDGraph.isAnchorGraph())
			{
				return tSDGraph.expandedTransformX(getLocalRight());
			}
			return getLocalRight();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double getTop()
		{
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null && !tSDGraph.isAnchorGraph())
			{
				return tSDGraph.expandedTransformY(getLocalTop());
			}
			return getLocalTop();
		}

		/// <summary>
		/// These four abstract accessors are the only geometry the concrete methods here read.
		/// Every edge getter, getLocalCenter and getLocalSize is built from them, so a subclass
		/// must keep them consistent with its stored bounds.
		/// </summary>
		public abstract double getLocalCenterX();

		public abstract double getLocalCenterY();

		public abstract double getLocalHeight();

		public abstract double getLocalWidth();

		/// <seealso cref="com.soldetro.drawing.TSGeometricObject.getLocalBounds"/>
		public abstract com.soldetro.drawing.geometry.TSConstRect getLocalBounds();

		public abstract com.soldetro.drawing.geometry.TSConstRect getBounds();

		/// <summary>
		/// setLocalCenter(double,double) is the single write path behind setLocalCenterX,
		/// setLocalCenterY, both moveByLocal overloads and the point overload.
		/// </summary>
		public abstract void setLocalCenter(double d1, double d2);

		public abstract double getCenterX();

		public abstract double getCenterY();

		public abstract void setCenter(double d1, double d2);

		public abstract void setLocalSize(double d1, double d2);

		public abstract void setBounds(double d1, double d2, double d3, double d4);

		public abstract void setSize(double d1, double d2);

		public abstract void setHeight(double d);

		public abstract void setWidth(double d);

		public abstract bool intersects(double d1, double d2, double d3, double d4);

		public abstract bool locallyContains(double d1, double d2, double d3, double d4);

		public abstract bool locallyIntersects(double d1, double d2, double d3, double d4);

		public abstract void setLocalBounds(double d1, double d2, double d3, double d4);

		public abstract double distanceTo(double d1, double d2, double d3, double d4);

		public abstract double localDistanceTo(double d1, double d2, double d3, double d4);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setCenterX(double d)
		{
			// Unlike the edge getters, the inverse transform runs whenever an owner TSDGraph
			// exists, anchor graph or not. The point holds d on both axes only so it can be
			// transformed; just its X is kept, and setLocalCenterX preserves the current local Y.
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null)
			{
				com.soldetro.drawing.geometry.TSPoint tSPoint = new com.soldetro.drawing.geometry.TSPoint(d, d);
				tSDGraph.inverseExpandedTransformPoint(tSPoint);
				setLocalCenterX(tSPoint.getX());
			}
			else
			{
				setLocalCenterX(d);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setCenterY(double d)
		{
			// Mirror of setCenterX: d fills both axes of the temporary point and only the
			// transformed Y is written, leaving local X unchanged.
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null)
			{
				com.soldetro.drawing.geometry.TSPoint tSPoint = new com.soldetro.drawing.geometry.TSPoint(d, d);
				tSDGraph.inverseExpandedTransformPoint(tSPoint);
				setLocalCenterY(tSPoint.getY());
			}
			else
			{
				setLocalCenterY(d);
			}
		}

		/// <returns> See <see cref="TSGeometricObject.getHeight"/> </returns>
		public abstract double getHeight();

		/// <returns> See <see cref="TSGeometricObject.getWidth"/> </returns>
		public abstract double getWidth();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal static void InitializeStatics()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLocalCenterX(double d)
		{
			// Reads the current local Y before writing, so only the X coordinate moves.
			setLocalCenter(d, getLocalCenterY());
		}

		public abstract bool contains(double d1, double d2);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLocalCenterY(double d)
		{
			// Reads the current local X before writing, so only the Y coordinate moves.
			setLocalCenter(getLocalCenterX(), d);
		}

		/// <seealso cref="setLocalCenter(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getLocalCenter()
		{
			com.soldetro.drawing.geometry.TSConstPoint.NoOp();
			return new com.soldetro.drawing.geometry.TSConstPoint(getLocalCenterX(), getLocalCenterY());
		}

		/// <returns> Local size. </returns>
		/// <seealso cref="setLocalSize(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstSize getLocalSize()
		{
			// Builds a new size object from the abstract width and height on each call.
			return new com.soldetro.drawing.geometry.TSConstSize(getLocalWidth(), getLocalHeight());
		}

		/// <returns> Position of this node's geometric center. </returns>
		/// <seealso cref="setCenter(TSConstPoint)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getCenter()
		{
			// This test uses isExpandedTransformRequired rather than isAnchorGraph, so its
			// condition can differ from the one the edge getters use. When it holds, the local
			// center goes into a mutable TSPoint, is transformed in place and returned; otherwise
			// the local center is returned as is.
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
			{
				com.soldetro.drawing.geometry.TSPoint.RunStaticInit();
				com.soldetro.drawing.geometry.TSPoint tSPoint = new com.soldetro.drawing.geometry.TSPoint(getLocalCenter());
				tSDGraph.expandedTransformPoint(tSPoint);
				return tSPoint;
			}
			return getLocalCenter();
		}

		/// <returns> Width and height of this node. </returns>
		/// <seealso cref="setBounds(TSConstRect)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstSize getSize()
		{
			// Returns the local size with no transform, whatever the owner graph is.
			return getLocalSize();
		}

		/// <seealso cref="TSGeometricObject.moveBy(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void moveByLocal(double d1, double d2)
		{
			// Shifts the center by the given deltas: center (3, 4) moved by (2, -1) becomes (5,
			// 3). Width and height are untouched.
			setLocalCenter(getLocalCenterX() + d1, getLocalCenterY() + d2);
		}

		/// <seealso cref="setLocalCenter(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLocalCenter(com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			// Unpacks the point into the double form, so tscp must not be null.
			setLocalCenter(tscp.getX(), tscp.getY());
		}

		/// <seealso cref="setLocalSize(double,double)">
		/// </seealso>
		/// <seealso cref="setLocalCenter(TSConstPoint)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLocalSize(com.soldetro.drawing.geometry.TSConstSize tscs)
		{
			setLocalSize(tscs.getWidth(), tscs.getHeight());
		}

		/// <summary>	Set the width.
		/// </summary>
		/// <param name="d">The width.
		/// 
		/// </param>
		/// <seealso cref="setLocalSize(double,double)">
		///  </seealso>
		public abstract void setLocalWidth(double d);

		/// <summary>	Set the height.
		/// </summary>
		/// <param name="d">The height.
		/// 
		/// </param>
		/// <seealso cref="setLocalSize(double,double)">
		/// </seealso>
		public abstract void setLocalHeight(double d);

		/// <seealso cref="TSGeometricObject.contains(double,double)">
		/// </seealso>
		/// <seealso cref="TSGeometricObject.contains(double,double,double,double)">
		/// 
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool contains(com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			// Delegates to the abstract two-double contains.
			return contains(tscp.getX(), tscp.getY());
		}

		/// <seealso cref="setLocalBounds(double,double,double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setLocalBounds(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			// Passes left, bottom, right, top in that order; every rect overload here uses the
			// same order.
			setLocalBounds(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		/// <seealso cref="setCenter(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setCenter(com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			// With an owner graph the point goes into a new TSPoint, is inverse-transformed and
			// then written as the local center. With no owner graph a null point is ignored and
			// the center stays where it was.
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			if (tSDGraph != null)
			{
				com.soldetro.drawing.geometry.TSPoint tSPoint = new com.soldetro.drawing.geometry.TSPoint(tscp);
				tSDGraph.inverseExpandedTransformPoint(tSPoint);
				setLocalCenter(tSPoint);
			}
			else if (tscp != null)
			{
				setLocalCenter(tscp);
			}
		}

		/// <seealso cref="setSize(double,double)">
		/// </seealso>
		/// <seealso cref="setCenter(TSConstPoint)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setSize(com.soldetro.drawing.geometry.TSConstSize tscs)
		{
			// Size is written straight to local size with no transform, matching getSize.
			setLocalSize(tscs);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void moveBy(double d1, double d2)
		{
			// The move delta is applied in local space without going through the graph transform.
			moveByLocal(d1, d2);
		}

		/// <seealso cref="TSGeometricObject.setBounds(double,double,double,double)">
		///  </seealso>
		/// <seealso cref="TSGeometricObject.contains(double,double)">
		/// </seealso>
		public abstract bool contains(double d1, double d2, double d3, double d4);

		/// <param name="tsp">Sets this point's contents to the local value of the node's center.<p></param>
		/// <seealso cref="setLocalCenter(TSConstPoint)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void getLocalCenter(com.soldetro.drawing.geometry.TSPoint tsp)
		{
			// Fills the caller's point rather than allocating a new one.
			tsp.setLocation(getLocalCenterX(), getLocalCenterY());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override PrinoVan getTransformGraph()
		{
			// The transform graph is the owner graph; the getters and setters here cast it to
			// TSDGraph.
			return getOwnerGraph();
		}

		/// <seealso cref="com.soldetro.drawing.TSGeometricObject.locallyContains(double,double)"/>
		public abstract bool locallyContains(double d1, double d2);

		/// <seealso cref="TSGeometricObject.setLocalBounds(double,double,double,double)">
		///  </seealso>
		/// <seealso cref="TSGeometricObject.locallyContains(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool locallyContains(com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			// Delegates to the abstract two-double locallyContains.
			return locallyContains(tscp.getX(), tscp.getY());
		}

		/// <seealso cref="locallyIntersects(double,double,double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool locallyIntersects(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			return locallyIntersects(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSGNode() : 
			base()
		{
			// KeepAlive marks this instance as reachable up to this call.
			System.GC.KeepAlive(this);
		}

		/// <seealso cref="contains(double,double,double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool contains(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			return contains(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		/// <seealso cref="locallyContains(double,double,double,double)">
		/// 
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool locallyContains(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			return locallyContains(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		/// <seealso cref="intersects(double,double,double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool intersects(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			// Unpacks the rect for the abstract four-double intersects.
			return intersects(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
		}

		/// <seealso cref="setBounds(double,double,double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setBounds(com.soldetro.drawing.geometry.TSConstRect tscr)
		{
			TSDGraph tSDGraph = (TSDGraph) getTransformGraph();
			// When the expanded transform is required, the rect is copied into a TSRect and mapped
			// back to local coordinates by inverseExpandedTransformRect before setLocalBounds
			// writes it. Otherwise it is written unchanged.
			if (tSDGraph != null && tSDGraph.isExpandedTransformRequired())
			{
				com.soldetro.drawing.geometry.TSRect tSRect = new com.soldetro.drawing.geometry.TSRect(tscr);
				tSDGraph.inverseExpandedTransformRect(tSRect);
				setLocalBounds(tSRect);
			}
			else
			{
				setLocalBounds(tscr);
			}
		}

		/// <seealso cref="moveBy(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void moveBy(com.soldetro.drawing.geometry.TSConstSize tscs)
		{
			// Width and height of the size act as X and Y deltas.
			moveBy(tscs.getWidth(), tscs.getHeight());
		}

		/// <seealso cref="moveByLocal(double,double)">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void moveByLocal(com.soldetro.drawing.geometry.TSConstSize tscs)
		{
			// Same shift as moveByLocal(double,double), with the size's width and height as the X
			// and Y deltas.
			setLocalCenter(getLocalCenterX() + tscs.getWidth(), getLocalCenterY() + tscs.getHeight());
		}

		/// <summary>	Re-compute the clipping points for all connected edges.
		/// 
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void recomputeIncidentClippingPoints()
		{
			// In-edges are handled first, then out-edges, each by the same rules.
			java.util.Iterator iterator = inEdges().iterator();
			TSEdge tSEdge;
			TSPEdge tSPEdge;
			TSDEdge tSDEdge;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				tSEdge = (TSEdge)iterator.next();
				// A TSPEdge piece is owned by a TSDEdge. That owner is recomputed only when this
				// piece is its source or target edge, and other pieces are skipped. A plain
				// TSDEdge is recomputed directly, and any other TSEdge type is ignored.
				if (tSEdge is TSPEdge)
				{
					tSPEdge = (TSPEdge)tSEdge;
					tSDEdge = (TSDEdge)tSPEdge.getOwner();
					if (tSPEdge == tSDEdge.getSourceEdge())
					{
						tSDEdge.recomputeClippingPoints();
					}
					else if (tSPEdge == tSDEdge.getTargetEdge())
					{
						tSDEdge.recomputeClippingPoints();
					}
				}
				else if (tSEdge is TSDEdge)
				{
					((TSDEdge)tSEdge).recomputeClippingPoints();
				}
			}
			// Out-edges go through the same rules as in-edges, reusing the iterator and edge
			// variables.
			iterator = outEdges().iterator();
			while (iterator.hasNext())
			{
				tSEdge = (TSEdge)iterator.next();
				if (tSEdge is TSPEdge)
				{
					tSPEdge = (TSPEdge)tSEdge;
					tSDEdge = (TSDEdge)tSPEdge.getOwner();
					if (tSPEdge == tSDEdge.getSourceEdge())
					{
						tSDEdge.recomputeClippingPoints();
					}
					else if (tSPEdge == tSDEdge.getTargetEdge())
					{
						tSDEdge.recomputeClippingPoints();
					}
				}
				else if (tSEdge is TSDEdge)
				{
					((TSDEdge)tSEdge).recomputeClippingPoints();
				}
			}
		}

		/// <returns> The attribute string of the object. </returns>
		/// <seealso cref="com.soldetro.util.TSAttributedObject.toAttributeString">
		/// </seealso>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override string getAttributeString()
		{
			string text = base.getAttributeString();
			// Capacity leaves room for the appended lines: a base string of 100 characters gives
			// 164, and a null base string gives 64.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder((text == null) ? 64 : (text.Length + 64));
			stringBuilder.append(text);
			stringBuilder.append(com.soldetro.util.TSSystem.eol);
			stringBuilder.append("\tisPathNode = ");
			stringBuilder.append(isPathNode());
			stringBuilder.append(com.soldetro.util.TSSystem.eol);
			stringBuilder.append("\tbounds = ");
			// The bounds written out are the local bounds, not the transformed ones.
			stringBuilder.append((object) getLocalBounds());
			return ((object) stringBuilder).ToString();
		}

		public override int levelNumber()
		{
			// Every TSGNode reports level 1 unless a subclass overrides it.
			return 1;
		}

		#region Explicit Interface Implementations

		/// <summary>
		/// Each explicit interface member forwards to the same-named inherited member, so calls
		/// through TSAbstractGraphObject behave exactly like direct calls.
		/// </summary>
		void TSAbstractGraphObject.emptyTopology()
		{
			emptyTopology();
		}

		long TSAbstractGraphObject.getID()
		{
			return getID();
		}

		bool TSAbstractGraphObject.isOwned()
		{
			return isOwned();
		}

		PrinoVan TSAbstractGraphObject.getOwnerGraph()
		{
			return getOwnerGraph();
		}

		PrinoVanObject TSAbstractGraphObject.getOwner()
		{
			return getOwner();
		}

		PrinoVanManager TSAbstractGraphObject.getOwnerGraphManager()
		{
			return getOwnerGraphManager();
		}

		object TSAbstractGraphObject.getName()
		{
			return getName();
		}

		object TSAbstractGraphObject.getTag()
		{
			return getTag();
		}

		void TSAbstractGraphObject.setName(object b)
		{
			setName(b);
		}

		void TSAbstractGraphObject.setTag(object b)
		{
			setTag(b);
		}

		string TSAbstractGraphObject.getText()
		{
			return getText();
		}

		object TSAbstractGraphObject.getUserObject()
		{
			return getUserObject();
		}

		void TSAbstractGraphObject.setUserObject(object b)
		{
			setUserObject(b);
		}

		bool TSAbstractGraphObject.isVisible()
		{
			return isVisible();
		}

		void TSAbstractGraphObject.setVisible(bool b)
		{
			setVisible(b);
		}

		#endregion

		/// <summary>
		/// The static constructor calls a TSNode static routine, so it runs before any TSGNode
		/// member is first used.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static TSGNode()
		{
			TSNode.__n3f1040d18b54b1c2cd1e4b5e();
		}

		/// <summary>
		/// The serialization constructor hands info and context to the base class; this class adds
		/// no fields of its own to restore.
		/// </summary>
		protected TSGNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
