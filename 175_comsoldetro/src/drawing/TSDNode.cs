/*
 * Represents a drawable graph node: it keeps its own rectangle in local coordinates, a shape for
 * hit tests and edge clipping, and ordered lists of connectors and node labels. Public geometry
 * calls map graph coordinates through the transform graph's inverse expanded transform, then reach
 * the setLocal*Internal methods. Those methods compare old and new values and mutate nodeBounds
 * through the assign* methods, which recompute incident edge clipping. When the node is owned and
 * its graph wants geometry notification, they shift labels, report old and new extents to the
 * owner graph and refresh incident edges; when the graph is firing events, they post a drawing
 * change event. Original size is kept apart from current size: public setters update both, while
 * *Internal setters update only the current size.
 */
namespace com.soldetro.drawing
{
	using com.soldetro.common;
	using com.soldetro.drawing.complexity;
	using com.soldetro.drawing.events;
	using com.soldetro.drawing.geometry;
	using com.soldetro.graph;
	using com.soldetro.licensing;
	using com.soldetro.util;
	using com.soldetro.util.events;
	using IKVM.Attributes;
	using ikvm.@internal;
	using ikvm.lang;
	using ikvm.runtime;
	using java.lang;
	using java.util;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	
	[Serializable]
	public class TSDNode : TSGNode, TSLabelContainer, TSDTopologyObject, TSHasShape, com.soldetro.graph.TSAbstractGraphObject
	{
		/// <summary>
		/// Set to "bottom" in the static constructor and returned by getDefaultLabelDirection; the
		/// other three direction names are set there too.
		/// </summary>
		public static string NODE_BOTTOM;
		
		public static string NODE_LEFT;
		
		public static string NODE_RIGHT;
		
		public static string NODE_TOP;
		
		/// <summary>
		/// Holds TSNodeLabel objects in insertion order. insert and remove keep the owner graph's
		/// nodeLabelCount in step with it. It is created in resetMembersToDefault, and
		/// numberOfLabels is the only member here that tolerates it being null.
		/// </summary>
		internal TSDLList LabelList;
		
		/// <summary>
		/// Holds TSConnector objects. Order matters: the Find* helpers and the forward and backward
		/// searches return the first or last match by position. discardAllConnectors walks it from
		/// the end.
		/// </summary>
		internal TSDLList ConnectorList;
		
		/// <summary>
		/// Never set to null through setShape, which replaces null with the rectangle shape
		/// instance. Because the field is public, assigning it directly skips the clipping
		/// recompute and the change event that setShape performs.
		/// </summary>
		public TSAbstractShape nodeShape;
		
		/// <summary>
		/// Local-coordinate rectangle, mutated in place by assignBounds, assignCenter and
		/// assignSize. getLocalBounds hands out this same object, so a caller that keeps it sees
		/// later moves and resizes.
		/// </summary>
		private TSRect nodeBounds;
		
		/// <summary>
		/// Together with originalHeight, this is the size recorded by the public setters. The
		/// *Internal size setters leave both fields unchanged, so the current and original size can
		/// differ.
		/// </summary>
		private double originalWidth;
		
		private double originalHeight;
		
		/// <summary>
		/// Plain flag with no side effects; it is reset to false in resetMembersToDefault and
		/// copied in copy.
		/// </summary>
		private bool folderNode;
		
		private const long serialVersionUID = 1L;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics4()
		{
		}
		
		/// <summary>
		/// Returns the live list, not a copy. Adding or removing through it bypasses insert and
		/// remove, so the owner graph's connectorCount and bounds are not updated.
		/// </summary>
		public virtual java.util.List connectors()
		{
			return ConnectorList;
		}
		
		/// <summary>
		/// Local bottom mapped through the owner graph's expanded Y transform. The value stays
		/// local when there is no owner or the owner is an anchor graph. This test is different
		/// from the transform-graph check that getBounds and getCenterX use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getBottom()
		{
			double res = (double) getLocalBottom();
			// The owner must be a TSDGraph or null; any other owner type makes this cast throw.
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if (owner != null && !owner.isAnchorGraph())
			{
				res = (double) owner.expandedTransformY(res);
			}
			return res;
		}
		
		/// <summary>
		/// Same pattern as getBottom, using the X transform for the left edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLeft()
		{
			double res = (double) getLocalLeft();
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if (owner != null && !owner.isAnchorGraph())
			{
				res = (double) owner.expandedTransformX(res);
			}
			return res;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalBottom()
		{
			return nodeBounds.getBottom();
		}
				
		/// <summary>
		/// Returns nodeBounds itself as a read-only view. Callers must copy it if they need a
		/// snapshot that survives later changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstRect getLocalBounds()
		{
			return nodeBounds;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalCenterX()
		{
			return nodeBounds.getCenterX();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalCenterY()
		{
			return nodeBounds.getCenterY();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalHeight()
		{
			return nodeBounds.getHeight();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalLeft()
		{
			return nodeBounds.getLeft();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalRight()
		{
			return nodeBounds.getRight();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalTop()
		{
			return nodeBounds.getTop();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getLocalWidth()
		{
			return nodeBounds.getWidth();
		}
		
		/// <summary>
		/// Same pattern as getLeft, for the right edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getRight()
		{
			double res = (double) getLocalRight();
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if (owner != null && !owner.isAnchorGraph())
			{
				res = (double) owner.expandedTransformX(res);
			}
			return res;
		}
		
		/// <summary>
		/// Same pattern as getBottom, for the top edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getTop()
		{
			double res = (double) getLocalTop();
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if (owner != null && !owner.isAnchorGraph())
			{
				res = (double) owner.expandedTransformY(res);
			}
			return res;
		}
		
		/// <summary>
		/// Always returns a fresh TSRect, so the caller may modify it freely. It is transformed
		/// only when the transform graph reports that an expanded transform is required.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstRect getBounds()
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect.Initialize();
				TSRect rect = new TSRect(getLocalBounds());
				transformGraph.expandedTransformRect(rect);
				return rect;
			}
			TSRect.Initialize();
			return new TSRect(getLocalBounds());
		}
		
		/// <summary>
		/// Moves the node in local coordinates. The work is done only when either center coordinate
		/// actually changes; otherwise only the child graph of an expanded node is refitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalCenter(double x, double y)
		{
			if (nodeBounds.getCenterX() != (double) x || nodeBounds.getCenterY() != (double) y)
			{
				// Captures the extent including labels and connectors (flags 7) before the move,
				// so the owner graph can replace the old area with the new one.
				TSConstRect localBounds = getLocalBounds(7);
				TSConstRect.RunStaticInit();
				// Snapshot copy is needed because assignCenter mutates nodeBounds in place;
				// without it the event would report the new bounds as the previous value.
				TSConstRect localBoundsOld = new TSConstRect(nodeBounds);
				assignCenter((double) x, (double) y);
				TSExpTransform expTransform;
				TSDGraph childGraph;
				// An expanded node's child graph is refitted to the new position through
				// TSNestingManager before any notification goes out.
				if (isExpanded())
				{
					expTransform = TSNestingManager.fitToNestedGraph(this);
					childGraph = (TSDGraph) (object) getChildGraph();
					childGraph.updateTransform(expTransform);
				}
				TSDGraph ownGraph = (TSDGraph) (object) getOwnerGraph();
				// Notification order: labels are shifted first, so the moved extent reported next
				// already includes them; incident edges are refreshed last.
				if (isOwned() && ownGraph.isGeometryChangeNotified())
				{
					ltUpdateBoundsOfLabels();
					NotifyGraphBoundsMoved(localBounds);
					UpdateIncidentEdges();
				}
				// The event carries the old snapshot and a fresh copy of the new bounds, so
				// listeners do not hold the live rectangle.
				if ((object) ownGraph != null && ownGraph.isFiringEvents() && !localBoundsOld.getCenter().equals((object) nodeBounds.getCenter()))
				{
					PrinoVan fireGraph = ownGraph;
					TSDrawingChangeEvent.Initialize();
					long eventType = 4096L;
					TSDrawingChangeEventData.InitializeType();
					TSDNode propertyOwner = this;
					TSConstRect prevValue = localBoundsOld;
					TSConstRect.RunStaticInit();
					fireGraph.fireEvent(new TSDrawingChangeEvent(eventType, new TSDrawingChangeEventData((object) propertyOwner, (object) prevValue, (object) new TSConstRect(getLocalBounds()))));
				}
			}
			else if (isExpanded())
			{
				TSExpTransform expTransform = TSNestingManager.fitToNestedGraph(this);
				((TSDGraph) (object) getChildGraph()).updateTransform(expTransform);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstSize getOriginalSize()
		{
			return getLocalOriginalSize();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isExpanded()
		{
			return TSNestingManager.isExpanded(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOriginalSize(TSConstSize tscs)
		{
			setLocalOriginalSize(tscs);
		}
		
		/// <summary>
		/// Changes the current size only; the original size stays as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSizeInternal(TSConstSize tscs)
		{
			setLocalSizeInternal(tscs);
		}

		/// <summary>
		/// Applies the expanded X transform only when the transform graph reports that one is
		/// required.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getCenterX()
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				return transformGraph.expandedTransformX(getLocalCenterX());
			}
			return getLocalCenterX();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getCenterY()
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				return transformGraph.expandedTransformY(getLocalCenterY());
			}
			return getLocalCenterY();
		}
		
		/// <summary>
		/// Width and height are returned untransformed, unlike the edge and center getters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getHeight()
		{
			return getLocalHeight();
		}
		
		public virtual TSShape getShape()
		{
			return nodeShape;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double getWidth()
		{
			return getLocalWidth();
		}
		
		/// <summary>
		/// Uses the overridable newConnector factory and then insert, so the owner graph's counter
		/// and bounds include the new connector.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConnector addConnector()
		{
			TSConnector res = newConnector();
			insert(res);
			return res;
		}
		
		/// <summary>
		/// Builds the extent selected by flags and maps it through the owner's expanded transform,
		/// unless there is no owner or the owner is an anchor graph. Both paths return a fresh
		/// rectangle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstRect getBounds(int flags)
		{
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null && !owner.isAnchorGraph())
			{
				TSRect.Initialize();
				TSRect localBounds = new TSRect(getLocalBounds(flags));
				owner.expandedTransformRect(localBounds);
				return localBounds;
			}
			return getLocalBounds(flags);
		}
		
		/// <summary>
		/// Starts from a copy of nodeBounds and grows it. Bit 4 merges each connector and passes
		/// flags on, so a connector can include its own parts. Bit 2 merges each node label.
		/// Example: a node from -20 to 20 with a label whose bottom is -35 gives bottom -35 for
		/// flags 2, and the plain node rectangle for flags 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstRect getLocalBounds(int flags)
		{
			TSRect.Initialize();
			TSRect bounds = new TSRect(getLocalBounds());
			TSDListCell cell;
			if ((flags & 4) != 0)
			{
				cell = ConnectorList.firstCell();
				while (cell != null)
				{
					TSConnector connector = (TSConnector) (object) cell.getObject();
					connector.mergeLocalBounds(bounds, flags);
					cell = cell.getNext();
				}
			}
			if ((flags & 2) != 0)
			{
				cell = LabelList.firstCell();
				while (cell != null)
				{
					TSLabel label = (TSLabel) (object) cell.getObject();
					label.mergeLocalBounds(bounds);
					cell = cell.getNext();
				}
			}
			return bounds;
		}

		/// <summary>
		/// Allocates a new size object on each call from the two original-size fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstSize getLocalOriginalSize()
		{
			return new TSConstSize(originalWidth, originalHeight);
		}

		/// <summary>
		/// Input is in graph coordinates. It is mapped back to local coordinates before
		/// setLocalCenter, because nodeBounds is always stored locally.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setCenter(double x, double y)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSPoint itp = new TSPoint((double) x, (double) y);
				transformGraph.inverseExpandedTransformPoint(itp);
				setLocalCenter(itp.getX(), itp.getY());
			}
			else
			{
				setLocalCenter((double) x, (double) y);
			}
		}
		
		/// <summary>
		/// A null rectangle is ignored rather than treated as an error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalBoundsInternal(TSConstRect tscr)
		{
			if ((object) tscr != null)
			{
				setLocalBoundsInternal(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
			}
		}
		
		/// <summary>
		/// A null size is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOriginalSize(TSConstSize tscs)
		{
			if ((object) tscs != null)
			{
				setLocalOriginalSize(tscs.getWidth(), tscs.getHeight());
			}
		}
		
		/// <summary>
		/// Sets the current size and then records the same values as the original size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalSize(double width, double height)
		{
			setLocalSizeInternal((double) width, (double) height);
			setLocalOriginalSize((double) width, (double) height);
		}
		
		/// <summary>
		/// Does nothing when the same shape reference is passed. Null is replaced by the rectangle
		/// shape instance. Clipping points are recomputed because edge endpoints follow the node
		/// outline.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setShape(TSShape tss)
		{
			TSAbstractShape oldValue = nodeShape;
			if ((object) tss != (object) oldValue)
			{
				TSAbstractShape newValue = (TSAbstractShape) (object) tss;
				if ((object) newValue == null)
				{
					newValue = TSRectShape.getInstance();
				}
				nodeShape = newValue;
				recomputeClippingPoints();
				
				PrinoVan owner = getOwnerGraph();
				// The event (type 524288) carries the old and new shape objects and is fired only
				// for owned nodes whose graph is firing events.
				if ((object) owner != null && owner.isFiringEvents() && isOwned())
				{
					PrinoVan fireGraph = owner;
					TSDrawingChangeEvent.Initialize();
					fireGraph.fireEvent(new TSDrawingChangeEvent(524288L, new TSDrawingChangeEventData((object) this, (object) oldValue, (object) newValue)));
				}
			}
		}

		/// <summary>
		/// Sets all four edges in local coordinates. Nothing happens unless at least one edge
		/// differs; as in setLocalCenter, the child graph of an expanded node is still refitted in
		/// that case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalBoundsInternal(double left, double bottom, double right, double top)
		{
			if (nodeBounds.getLeft() != (double) left || nodeBounds.getBottom() != (double) bottom || nodeBounds.getRight() != (double) right || nodeBounds.getTop() != (double) top)
			{
				// The extent with labels and connectors is captured before assignBounds, and the
				// node-only snapshot is captured as well.
				TSConstRect localBounds = getLocalBounds(7);
				TSConstRect.RunStaticInit();
				TSConstRect localBoundsOld = new TSConstRect(nodeBounds);
				assignBounds((double) left, (double) bottom, (double) right, (double) top);
				TSExpTransform expTransform;
				TSDGraph childGraph;
				if (isExpanded())
				{
					expTransform = TSNestingManager.fitToNestedGraph(this);
					childGraph = (TSDGraph) (object) getChildGraph();
					childGraph.updateTransform(expTransform);
				}
				// Here the owner is read with getOwner, while setLocalCenter uses getOwnerGraph;
				// both are expected to be the TSDGraph holding the node.
				if (isOwned() && ((TSDGraph) (object) getOwner()).isGeometryChangeNotified())
				{
					ltUpdateBoundsOfLabels();
					NotifyGraphBoundsMoved(localBounds);
					UpdateIncidentEdges();
				}
				PrinoVan ownGraph = getOwnerGraph();
				if ((object) ownGraph != null && ownGraph.isFiringEvents())
				{
					// A size change fires type 65536, the same type setLocalSizeInternal uses.
					// Example: bounds 0,0,40,40 moved to 10,0,50,40 keep the 40 by 40 size and
					// fall through to the next check.
					if (!localBoundsOld.getSize().equals((object) nodeBounds.getSize()))
					{
						PrinoVan fireGraph = ownGraph;
						TSDrawingChangeEvent.Initialize();
						long eventType = 65536L;
						TSDrawingChangeEventData.InitializeType();
						TSDNode propertyOwner = this;
						TSConstRect prevValue = localBoundsOld;
						TSConstRect.RunStaticInit();
						fireGraph.fireEvent(new TSDrawingChangeEvent(eventType, new TSDrawingChangeEventData((object) propertyOwner, (object) prevValue, (object) new TSConstRect(getLocalBounds()))));
					}
					else if (!localBounds.getCenter().equals((object) nodeBounds.getCenter()))
					{
						PrinoVan fireGraph = ownGraph;
						TSDrawingChangeEvent.Initialize();
						long eventType = 4096L;
						TSDrawingChangeEventData.InitializeType();
						TSDNode propertyOwner = this;
						TSConstRect prevValue = localBoundsOld;
						TSConstRect.RunStaticInit();
						fireGraph.fireEvent(new TSDrawingChangeEvent(eventType, new TSDrawingChangeEventData((object) propertyOwner, (object) prevValue, (object) new TSConstRect(getLocalBounds()))));
					}
				}
			}
			else if (isExpanded())
			{
				TSExpTransform expTransform = TSNestingManager.fitToNestedGraph(this);
				((TSDGraph) (object) getChildGraph()).updateTransform(expTransform);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getOriginalHeight()
		{
			return getLocalOriginalHeight();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getOriginalWidth()
		{
			return getLocalOriginalWidth();
		}
		
		/// <summary>
		/// If the graph is firing events, event firing is switched off around the removal so it
		/// posts none, then switched back on. onDiscard runs after the removal in both paths.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void discard(TSConnector tsc)
		{
			if ((object) getOwnerGraph() != null && getOwnerGraph().isFiringEvents())
			{
				getOwnerGraph().setFireEvents(false);
				remove(tsc);
				getOwnerGraph().setFireEvents(true);
			}
			else
			{
				remove(tsc);
			}
			tsc.onDiscard((PrinoVanObject) this);
		}
		
		/// <summary>
		/// Replaces the child graph. The license check runs before any state change. Passing the
		/// current child graph does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setChildGraph(PrinoVan tsg)
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.DRILL_DOWN);
			if ((object) getChildGraph() != (object) tsg)
			{
				if ((object) tsg != null)
				{
					// A graph that is already a child graph, a hide graph or an intergraph is
					// rejected with IllegalStateException.
					if (tsg.isChildGraph() || tsg.isHideGraph() || tsg.isIntergraph())
					{
						throw new java.lang.IllegalStateException();
					}
				}
				// An expanded node is collapsed before the swap, so the old child graph is no
				// longer shown expanded when it is detached.
				if (hasChildGraph() && isExpanded())
				{
					TSNestingManager.collapse(this);
				}
				base.setChildGraph(tsg);
			}
		}

		/// <summary>
		/// Keeps the current width and changes only the height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalHeightInternal(double height)
		{
			setLocalSizeInternal(getLocalWidth(), (double) height);
		}
		
		/// <summary>
		/// Keeps the current height and changes only the width.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalWidthInternal(double width)
		{
			setLocalSizeInternal((double) width, getLocalHeight());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOriginalSize(double width, double height)
		{
			setLocalOriginalSize((double) width, (double) height);
		}
		
		/// <summary>
		/// Removes a connector. For an owned node, its flags-7 extent is read before the list
		/// changes, so the owner can remove that area afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remove(TSConnector tsc)
		{
			TSConstRect bounds = null;
			if (isOwned())
			{
				bounds = tsc.getLocalBounds(7);
			}
			ConnectorList.remove(tsc);
			tsc.onRemove((PrinoVanObject) this);
			PrinoVanObject owner = getOwner();
			if (isOwned())
			{
				((TSDGraph) (object) owner).connectorCount--;
			}
			if (isOwned() && ((TSDGraph) (object) owner).isGeometryChangeNotified())
			{
				((TSDGraph) (object) owner).updateGraphBoundsOnRemove(bounds);
			}
		}

		/// <summary>
		/// Returns the live label list; changes through it skip the counter and bounds updates that
		/// insert and remove make.
		/// </summary>
		public virtual java.util.List labels()
		{
			return LabelList;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int numberOfConnectors()
		{
			return ConnectorList.size();
		}
		
		/// <summary>
		/// Raw assignment: it sets nodeBounds and recomputes edge clipping, but sends no graph
		/// notification or event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assignBounds(double left, double bottom, double right, double top)
		{
			nodeBounds.setBounds((double) left, (double) bottom, (double) right, (double) top);
			recomputeClippingPoints();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getArea()
		{
			return nodeBounds.getArea();
		}
		
		/// <summary>
		/// The given bounds may be in graph coordinates. The original size is taken from the
		/// resulting local width and height. Example: if the inverse transform halves lengths,
		/// bounds 0,0,100,100 leave a local and original size of 50 by 50.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setBounds(double left, double bottom, double right, double top)
		{
			setBoundsInternal((double) left, (double) bottom, (double) right, (double) top);
			setOriginalSize(getLocalWidth(), getLocalHeight());
        }
		
		/// <summary>
		/// No coordinate mapping happens here: both the current and original size are set to
		/// exactly width and height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setSize(double width, double height)
		{
			setSizeInternal((double) width, (double) height);
			setOriginalSize((double) width, (double) height);
		}
		
		/// <summary>
		/// An unowned node or one without an owner is never reachable; otherwise the answer comes
		/// from the owner graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isReachable()
		{
			if (!isOwned() || (object) getOwner() == null)
			{
				return false;
			}
			return ((TSDGraph) (object) getOwnerGraph()).isReachable();
		}

		/// <summary>
		/// Creates the label through the overridable newLabel factory and then inserts it, so
		/// counters and bounds are kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNodeLabel addLabel()
		{
			TSNodeLabel result = newLabel();
			insert(result);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalSizeInternal(TSConstSize tscs)
		{
			if ((object) tscs != null)
			{
				setLocalSizeInternal(tscs.getWidth(), tscs.getHeight());
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setHeight(double height)
		{
			setHeightInternal((double) height);
			setOriginalHeight((double) height);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setWidth(double width)
		{
			setWidthInternal((double) width);
			setOriginalWidth((double) width);
		}

		/// <summary>
		/// Changes the current local size. It returns at once when width and height already match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalSizeInternal(double width, double height)
		{
			if ((double) nodeBounds.getWidth() == (double) width && (double) nodeBounds.getHeight() == (double) height)
			{
				return;
			}
			
			TSDGraph ownerGraph2 = (TSDGraph) (object) getOwnerGraph();

			// An unowned node, or one without a graph, is resized silently: no label shift, graph
			// notification or event.
			if ((object) ownerGraph2 == null || !isOwned())
			{
				assignSize((double) width, (double) height);
				return;
			}

			// Snapshots are taken only when the graph is firing events or notifying geometry
			// changes, and are left null otherwise.
			int postEvents = !ownerGraph2.isFiringEvents() && !ownerGraph2.isGeometryChangeNotified() ? 0 : 1;
			TSConstRect bounds;
			TSConstRect localBoundsOld;
			if (postEvents != 0)
			{
				bounds = getLocalBounds(7);
				TSConstRect.RunStaticInit();
				localBoundsOld = new TSConstRect(getLocalBounds());
			}
			else
			{
				bounds = null;
				localBoundsOld = null;
			}
			assignSize((double) width, (double) height);
			// Labels are shifted before the owner hears about the resize, so the new extent read
			// by notifyGraphOnResize already contains their new positions.
			if (ownerGraph2.isGeometryChangeNotified())
			{
				ltUpdateBoundsOfLabels();
				notifyGraphOnResize(bounds);
				UpdateIncidentEdges();
			}
			// The event (type 65536) carries the pre-resize snapshot and a fresh copy of the new
			// bounds.
			if (ownerGraph2.isFiringEvents())
			{
				PrinoVan fireGraph = ownerGraph2;
				TSDrawingChangeEvent.Initialize();
				long eventType = 65536L;
				TSDrawingChangeEventData.InitializeType();
				TSDNode propertyOwner = this;
				TSConstRect prevValue = localBoundsOld;
				TSConstRect.RunStaticInit();
				fireGraph.fireEvent(new TSDrawingChangeEvent(eventType, new TSDrawingChangeEventData((object) propertyOwner, (object) prevValue, (object) new TSConstRect(getLocalBounds()))));
			}
		}
		
		/// <summary>
		/// The rectangle is copied before the inverse transform, so the caller's rectangle is not
		/// changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBoundsInternal(TSConstRect tscr)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect trect = new TSRect(tscr);
				transformGraph.inverseExpandedTransformRect(trect);
				setLocalBoundsInternal((TSConstRect) trect);
			}
			else
			{
				setLocalBoundsInternal(tscr);
			}
		}
		
		/// <summary>
		/// Inserts a connector. It is added to the list and counted before onInsert. Its flags-7
		/// extent is read after onInsert, so the owner graph receives the extent the connector
		/// reports once it is attached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insert(TSConnector tsc)
		{
			ConnectorList.add((object) tsc);
			PrinoVanObject owner = getOwner();
			if (isOwned())
			{
				((TSDGraph) (object) owner).connectorCount++;
			}
			tsc.onInsert((PrinoVanObject) this);
			if (isOwned() && ((TSDGraph) (object) owner).isGeometryChangeNotified())
			{
				((TSDGraph) (object) owner).updateGraphBoundsOnInsert(tsc.getLocalBounds(7));
			}
		}
		
		/// <summary>
		/// Same order as the connector insert, plus ltShiftBounds on the label after onInsert. The
		/// bounds reported to the graph are therefore the ones after that call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insert(TSNodeLabel tsnl)
		{
			LabelList.add((object) tsnl);
			PrinoVanObject owner = getOwner();
			if (isOwned())
			{
				((TSDGraph) (object) owner).nodeLabelCount++;
			}
			((TSLabel) tsnl).onInsert((PrinoVanObject) this);
			((TSRectangularObjectLabel) tsnl).ltShiftBounds();
			if (isOwned() && ((TSDGraph) (object) owner).isGeometryChangeNotified())
			{
				NotifyGraphBoundsInserted(tsnl.getLocalBounds());
			}
		}

		/// <summary>
		/// Accepts any TSLabel. Its bounds are read before removal for every call, not only for
		/// owned nodes as in the connector remove.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remove(TSLabel tsl)
		{
			TSConstRect bounds = tsl.getLocalBounds();
			LabelList.remove(tsl);
			tsl.onRemove((PrinoVanObject) this);
			PrinoVanObject owner = getOwner();
			if (isOwned())
			{
				((TSDGraph) (object) owner).nodeLabelCount--;
			}
			if (isOwned() && ((TSDGraph) (object) owner).isGeometryChangeNotified())
			{
				NotifyGraphBoundsRemoved(bounds);
			}
		}
		
		/// <summary>
		/// For each in and out edge, refreshes label bounds and then clipping points. Intergraph
		/// edges are visited only when the graph manager holds at least one, and a different flag
		/// set is passed to buildIncidentIntergraphEdgeList than recomputeClippingPoints uses.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void UpdateIncidentEdges()
		{
			java.util.Iterator iterator;
			TSDEdge e;
			if (!inEdges().isEmpty())
			{
				iterator = inEdges().iterator();
				while (iterator.hasNext())
				{
					e = (TSDEdge) (object) iterator.next();
					e.RefreshLabelBounds();
					e.recomputeClippingPoints();
				}
			}
			if (!outEdges().isEmpty())
			{
				iterator = outEdges().iterator();
				while (iterator.hasNext())
				{
					e = (TSDEdge) (object) iterator.next();
					e.RefreshLabelBounds();
					e.recomputeClippingPoints();
				}
			}
			if ((object) getOwnerGraphManager() != null && getOwnerGraphManager().numberOfIntergraphEdges() > 0)
			{
				java.util.List result = buildIncidentIntergraphEdgeList(true, false, false, false, true);
				if (!result.isEmpty())
				{
					iterator = result.iterator();
					while (iterator.hasNext())
					{
						TSDEdge tsde = (TSDEdge) (object) iterator.next();
						tsde.RefreshLabelBounds();
						tsde.recomputeClippingPoints();
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the connector's current label count to the owner graph's connectorLabelCount. It
		/// must be paired with SubtractConnectorLabels for the same label count, or the total
		/// drifts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AccumulateConnectorLabels(TSConnector tsc)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.connectorLabelCount += tsc.numberOfLabels();
			}
		}
		
		/// <summary>
		/// Does nothing for unowned nodes; otherwise the owner graph grows its bounds by the given
		/// rectangle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyGraphBoundsInserted(TSConstRect bounds)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.updateGraphBoundsOnInsert(bounds);
			}
		}
		
		/// <summary>
		/// Subtracts the connector's current label count from the owner graph's counter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SubtractConnectorLabels(TSConnector tsc)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.connectorLabelCount -= tsc.numberOfLabels();
			}
		}
		
		/// <summary>
		/// Does nothing for unowned nodes; otherwise the owner graph removes the given rectangle
		/// from its bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyGraphBoundsRemoved(TSConstRect bounds)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.updateGraphBoundsOnRemove(bounds);
			}
		}
		
		/// <summary>
		/// Reports the move as the old extent plus the current flags-7 extent, then recomputes
		/// clipping points again after the graph update.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyGraphBoundsMoved(TSConstRect oldBounds)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwnerGraph();
				ownerg.updateGraphBoundsOnMove(oldBounds, getLocalBounds(7));
				recomputeClippingPoints();
			}
		}
		
		/// <summary>
		/// The new extent passed on includes labels and connectors, so it must be called after
		/// labels have been shifted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void notifyGraphOnResize(TSConstRect oldLabelsBounds)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.updateGraphBoundsOnResize(oldLabelsBounds, getLocalBounds(7));
			}
		}
		
		/// <summary>
		/// Recomputes clipping for in, out and disconnected edges. Disconnected edges are always
		/// passed on, because the list overload itself skips null and empty lists. Intergraph edges
		/// are added only when the manager has any.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void recomputeClippingPoints()
		{
			if (inDegree() > 0)
			{
				recomputeClippingPoints(inEdges());
			}
			if (outDegree() > 0)
			{
				recomputeClippingPoints(outEdges());
			}
			recomputeClippingPoints(disconnectedEdges());
			if ((object) getOwnerGraphManager() != null && getOwnerGraphManager().numberOfIntergraphEdges() > 0)
			{
				java.util.List edges = buildIncidentIntergraphEdgeList(false, true, true, false, true);
				recomputeClippingPoints(edges);
			}
		}

		/// <summary>
		/// Unlike the connector version, try/finally makes sure events are re-enabled and onDiscard
		/// runs even if remove throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void discard(TSLabel tsl)
		{
			if ((object) getOwnerGraph() != null && getOwnerGraph().isFiringEvents())
			{
				getOwnerGraph().setFireEvents(false);
				try
				{
					remove(tsl);
				}
				finally
				{
					getOwnerGraph().setFireEvents(true);
					tsl.onDiscard((PrinoVanObject) this);
				}
			}
			else
			{
				try
				{
					remove(tsl);
				}
				finally
				{
					tsl.onDiscard((PrinoVanObject) this);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool internalLocallyContains(TSConstPoint p)
		{
			return internalLocallyContains(p.getX(), p.getY());
		}
		
		/// <summary>
		/// Unowned nodes are never under an anchor graph; owned ones follow their owner graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isUnderAnchorGraph()
		{
			return (isOwned() && getOwnerGraph().isUnderAnchorGraph() ? 1 : 0) != 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isViewable()
		{
			return (isOwned() && getOwnerGraph().isViewable() ? 1 : 0) != 0;
		}
		
		/// <summary>
		/// Fields are not set here; lists, bounds and shape are created in resetMembersToDefault.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSDNode()
		{
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Searches labels in list order among those that are visible and intersect tscr. With o
		/// null it returns the first such label; otherwise it returns the match right after o.
		/// Example: matches A, B, C with o equal to B returns C. It returns null when o is the last
		/// match, or when o is not itself a match, since equality is checked only on matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		internal virtual TSNodeLabel FindFirstLabelAfter(TSConstRect tscr, object o)
		{
			bool exist = (o == null ? 1 : 0) != 0;
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				if (label.isVisible() && label.locallyIntersects(tscr))
				{
					if (exist)
					{
						return label;
					}
					exist = java.lang.Object.instancehelper_equals((object) label, (object) o);
				}
				cell = cell.getNext();
			}
			return null;
		}
		
		/// <summary>
		/// With a non-negative id, the node takes id and increments it; with a negative id, it
		/// registers under its own getID and passes the negative value on unchanged. Connectors,
		/// then labels, continue the numbering. Example: id 10 with two connectors and one label,
		/// each taking one id, gives 10, 11, 12, 13 and returns 14.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long assignIDs(PrinoVanObjectTable tsgot, long id)
		{
			if (id >= 0L)
			{
				tsgot.put(id++, (PrinoVanObject) this);
			}
			else
			{
				tsgot.put(getID(), (PrinoVanObject) this);
			}
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				id = connector.assignIDs(tsgot, id);
				cell = cell.getNext();
			}
			cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				id = label.assignIDs(tsgot, id);
				cell = cell.getNext();
			}
			return id;
		}
		
		/// <summary>
		/// Does nothing when the size is unchanged; otherwise it resizes nodeBounds and recomputes
		/// edge clipping, with no notification or event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assignSize(double width, double height)
		{
			if (nodeBounds.getWidth() == (double) width && nodeBounds.getHeight() == (double) height)
			{
				return;
			}
			nodeBounds.setSize((double) width, (double) height);
			recomputeClippingPoints();
		}
		
		/// <summary>
		/// Same search rule as FindFirstLabelAfter, applied to visible connectors that intersect
		/// tscr.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		internal virtual TSConnector FindFirstConnectorAfter(TSConstRect tscr, object o)
		{
			bool exist = (o == null ? 1 : 0) != 0;
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector label = (TSConnector) (object) cell.getObject();
				if (label.isVisible() && label.locallyIntersects(tscr))
				{
					if (exist)
					{
						return label;
					}
					exist = java.lang.Object.instancehelper_equals((object) label, (object) o);
				}
				cell = cell.getNext();
			}
			return null;
		}
		
		/// <summary>
		/// Walks the connectors from the end, so it returns the matching connector positioned
		/// before o, or the last match when o is null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		internal virtual TSConnector FindLastConnectorBefore(TSConstRect tscr, object o)
		{
			bool exist = (o == null ? 1 : 0) != 0;
			TSDListCell cell = ConnectorList.lastCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				if (connector.isVisible() && connector.locallyIntersects(tscr))
				{
					if (exist)
					{
						return connector;
					}
					exist = java.lang.Object.instancehelper_equals((object) connector, (object) o);
				}
				cell = cell.getPrevious();
			}
			return null;
		}
		
		/// <summary>
		/// Lowest bottom of the node, of the connectors (when bit 4 is set) and of the labels (when
		/// bit 2 is set). Bottom values smaller than top, as in resetMembersToDefault, mean that y
		/// grows upward.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalBottom(int flags)
		{
			double result = (double) getLocalBottom();
			TSDListCell cell;
			TSConnector connector;
			double bottom;
			if ((flags & 4) != 0)
			{
				cell = ConnectorList.firstCell();
				while (cell != null)
				{
					connector = (TSConnector) (object) cell.getObject();
					bottom = (double) connector.getLocalBottom(flags);
					if (bottom < result)
					{
						result = bottom;
					}
					cell = cell.getNext();
				}
			}
			if ((flags & 2) != 0)
			{
				cell = LabelList.firstCell();
				while (cell != null)
				{
					TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
					bottom = (double) label.getLocalBottom();
					if (bottom < result)
					{
						result = bottom;
					}
					cell = cell.getNext();
				}
			}
			return result;
		}
		
		/// <summary>
		/// A new NodeList is created when l is null. Each match is inserted at index 0, so matches
		/// come out in reverse list order ahead of any existing entries. Example: connectors A and
		/// B both inside, with an empty l, give [B, A].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getLocalConnectorsInsideBounds(TSConstRect tscr, java.util.List l)
		{
			java.util.List result = l;
			if ((object) result == null)
			{
				result = new NodeList();
			}
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				if (connector.isVisible() && connector.locallyInside(tscr))
				{
					result.add(0, connector);
				}
				cell = cell.getNext();
			}
			return result;
		}
		
		/// <summary>
		/// Same as the inside variant but uses intersection, so partly overlapping visible
		/// connectors are included, again prepended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getLocalConnectorsTouchingBounds(TSConstRect tscr, java.util.List l)
		{
			java.util.List result = l;
			if ((object) result == null)
			{
				result = new NodeList();
			}
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				if (connector.isVisible() && connector.locallyIntersects(tscr))
				{
					result.add(0, connector);
				}
				cell = cell.getNext();
			}
			return result;
		}
		
		/// <summary>
		/// Visible labels whose shapes lie fully inside tscr are prepended to the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getLocalLabelsInsideBounds(TSConstRect tscr, java.util.List l)
		{
			java.util.List result = l;
			if ((object) result == null)
			{
				result = new NodeList();
			}
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				if (((TSLabel) label).isVisible() && label.locallyInside(tscr))
				{
					result.add(0, label);
				}
				cell = cell.getNext();
			}
			return result;
		}
		
		/// <summary>
		/// Visible labels intersecting tscr are prepended to the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getLocalLabelsTouchingBounds(TSConstRect tscr, java.util.List l)
		{
			java.util.List result = l;
			if ((object) result == null)
			{
				result = new NodeList();
			}
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				if (((TSLabel) label).isVisible() && label.locallyIntersects(tscr))
				{
					result.add(0, label);
				}
				cell = cell.getNext();
			}
			return result;
		}
		
		/// <summary>
		/// Backward counterpart of FindFirstLabelAfter: it returns the matching label positioned
		/// before obj, or the last match when obj is null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual TSNodeLabel getLocalLastLabelTouchingBounds(TSConstRect tscr, object obj)
		{
			bool exist = (obj == null ? 1 : 0) != 0;
			TSDListCell cell = LabelList.lastCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				if (label.isVisible() && label.locallyIntersects(tscr))
				{
					if (exist)
					{
						return label;
					}
					exist = java.lang.Object.instancehelper_equals((object) label, (object) obj);
				}
				cell = cell.getPrevious();
			}
			return null;
		}

		/// <summary>
		/// Smallest left edge over the node and, depending on flags bits 4 and 2, its connectors
		/// and labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalLeft(int flags)
		{
			double result = (double) getLocalLeft();
			TSDListCell cell;
			TSConnector connector;
			double left;
			if ((flags & 4) != 0)
			{
				cell = ConnectorList.firstCell();
				while (cell != null)
				{
					connector = (TSConnector) (object) cell.getObject();
					left = (double) connector.getLocalLeft(flags);
					if (left < result)
					{
						result = left;
					}
					cell = cell.getNext();
				}
			}
			if ((flags & 2) != 0)
			{
				cell = LabelList.firstCell();
				while (cell != null)
				{
					TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
					left = (double) label.getLocalLeft();
					if (left < result)
					{
						result = left;
					}
					cell = cell.getNext();
				}
			}
			return result;
		}
		
		/// <summary>
		/// Largest right edge over the node and the selected connectors and labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalRight(int flags)
		{
			double result = (double) getLocalRight();
			TSDListCell cell;
			TSConnector connector;
			double right;
			if ((flags & 4) != 0)
			{
				cell = ConnectorList.firstCell();
				while (cell != null)
				{
					connector = (TSConnector) (object) cell.getObject();
					right = (double) connector.getLocalRight(flags);
					if (right > result)
					{
						result = right;
					}
					cell = cell.getNext();
				}
			}
			if ((flags & 2) != 0)
			{
				cell = LabelList.firstCell();
				while (cell != null)
				{
					TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
					right = (double) label.getLocalRight();
					if (right > result)
					{
						result = right;
					}
					cell = cell.getNext();
				}
			}
			return result;
		}
		
		/// <summary>
		/// Largest top over the node and the selected connectors and labels, matching y growing
		/// upward.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLocalTop(int flags)
		{
			double result = (double) getLocalTop();
			TSDListCell cell;
			TSConnector connector;
			double top;
			if ((flags & 4) != 0)
			{
				cell = ConnectorList.firstCell();
				while (cell != null)
				{
					connector = (TSConnector) (object) cell.getObject();
					top = (double) connector.getLocalTop(flags);
					if (top > result)
					{
						result = top;
					}
					cell = cell.getNext();
				}
			}
			if ((flags & 2) != 0)
			{
				cell = LabelList.firstCell();
				while (cell != null)
				{
					TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
					top = (double) label.getLocalTop();
					if (top > result)
					{
						result = top;
					}
					cell = cell.getNext();
				}
			}
			return result;
		}
		
		/// <summary>
		/// True as soon as one visible connector contains the point; hidden connectors are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverConnector(TSConstPoint p)
		{
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				if (connector.isVisible() && connector.locallyContains(p))
				{
					return true;
				}
				cell = cell.getNext();
			}
			return false;
		}
		
		/// <summary>
		/// True as soon as one visible node label contains the point.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLocallyOverLabel(TSConstPoint p)
		{
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel nodeLabel = (TSNodeLabel) (object) cell.getObject();
				if (nodeLabel.isVisible() && nodeLabel.locallyContains(p))
				{
					return true;
				}
				cell = cell.getNext();
			}
			return false;
		}
		
		/// <summary>
		/// The point is copied and mapped through the owner graph's inverse expanded transform
		/// whenever an owner graph exists, without testing whether the transform is required.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverConnector(TSConstPoint p)
		{
			TSPoint thisp = new TSPoint(p);
			TSDGraph ownerg = (TSDGraph) (object) getOwnerGraph();
			if ((object) ownerg != null)
			{
				ownerg.inverseExpandedTransformPoint(thisp);
			}
			return isLocallyOverConnector(thisp);
		}
		
		/// <summary>
		/// Compares only the node rectangle; the shape, labels and connectors are ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool locallyInside(TSConstRect tscr)
		{
			return tscr.contains(getLocalBounds());
		}
		
		/// <summary>
		/// True only for an expanded node when the point is inside the node shape but outside the
		/// child graph's frame mapped by the child transform, that is, on the band between them.
		/// Example: node frame 0..100 and mapped child frame 10..90 give true at x equal to 5 and
		/// false at x equal to 50.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool locallyIntersectsNodeFrame(TSPoint p)
		{
			if (isExpanded())
			{
				TSDGraph childGraph = (TSDGraph) (object) getChildGraph();
				TSConstRect lfbds = childGraph.getLocalFrameBounds();
				TSRect fbounds = new TSRect();
				childGraph.getTransform().transformRect(lfbds, fbounds);
				if (!fbounds.contains((TSConstPoint) p) && locallyContains((TSConstPoint) p))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shifts labels without posting per-label events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ltUpdateBoundsOfLabels()
		{
			ltUpdateBoundsOfLabels(false);
		}
		
		/// <summary>
		/// Grows tsr in place with the node rectangle, then with connectors and labels selected by
		/// flags bits 4 and 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mergeLocalBounds(TSRect tsr, int flags)
		{
			mergeLocalBounds(tsr);
			TSDListCell cell;
			if ((flags & 4) != 0)
			{
				cell = ConnectorList.firstCell();
				while (cell != null)
				{
					TSConnector connector = (TSConnector) (object) cell.getObject();
					connector.mergeLocalBounds(tsr, flags);
					cell = cell.getNext();
				}
			}
			if ((flags & 2) != 0)
			{
				cell = LabelList.firstCell();
				while (cell != null)
				{
					TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
					label.mergeLocalBounds(tsr);
					cell = cell.getNext();
				}
			}
		}
		
		/// <summary>
		/// Sums the label counts of all connectors; an empty connector list gives 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int numberOfConnectorLabels()
		{
			int num = 0;
			java.util.List connectorList = connectors();
			if (!connectorList.isEmpty())
			{
				java.util.Iterator iterator = connectorList.iterator();
				while (iterator.hasNext())
				{
					num += ((TSConnector) (object) iterator.next()).numberOfLabels();
				}
			}
			return num;
		}
		
		/// <summary>
		/// Returns 0 if the label list has not been created yet.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int numberOfLabels()
		{
			if ((object) LabelList == null)
			{
				return 0;
			}
			return LabelList.size();
		}
		
		/// <summary>
		/// Walks up from the owner graph towards tsg. Each time the current graph's parent is a
		/// collapsed node, that node becomes the result, because it is what is drawn in place of
		/// this node. If this node's graph is tsg, it returns this. It returns null when the chain
		/// ends without reaching tsg. The walk stops early, keeping the result, when a collapsed
		/// parent is unowned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PrinoVanMember getViewableParentIn(PrinoVan tsg)
		{
			if ((object) tsg == null)
			{
				return null;
			}
			PrinoVan g = getOwnerGraph();
			 PrinoVanMember graphObj = this;
			while ((object) g != (object) tsg)
			{
				if ((object) g != null && (object) g.getParent() is TSDNode && ((TSDNode) (object) g.getParent()).isCollapsed())
				{
					graphObj = g.getParent();
					if ((object) graphObj == null)
					{
						break;
					}
					if (!((PrinoVanObject) graphObj).isOwned())
					{
						break;
					}
				}
				if ((object) g == null || (object) g.getParent() == null)
				{
					graphObj = null;
					break;
				}
				// Continues with the parent node's transform graph. Example: with this node in the
				// child graph of a collapsed node P whose transform graph is tsg, the result is P.
				g = g.getParent().getTransformGraph();
			}
			return graphObj;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isCollapsed()
		{
			return TSNestingManager.isCollapsed(this);
		}
		
		/// <summary>
		/// Fills tss, or a new size when tss is null, with the current local size. The four offsets
		/// are not read by this version.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSSize adjustSize(double leftOffset, double rightOffset, double topOffset, double bottomOffset, TSSize tss)
		{
			if ((object) tss == null)
			{
				tss = new TSSize();
			}
			tss.setSize(getLocalSize());
			return tss;
		}
		
		/// <summary>
		/// Passes the two offsets and the current width and height into the four offset parameters
		/// of the other overload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSSize adjustSize(double widthOffset, double heightOffset, TSSize tss)
		{
			return adjustSize((double) widthOffset, (double) heightOffset, getLocalWidth(), getLocalHeight(), tss);
		}
		
		/// <summary>
		/// Raw move: it sets the center and recomputes edge clipping with no notification or event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void assignCenter(double x, double y)
		{
			nodeBounds.setCenter((double) x, (double) y);
			recomputeClippingPoints();
		}
		
		/// <summary>
		/// Stores the original size only; no event, no notification and no change to the current
		/// bounds.
		/// </summary>
		public virtual void assignOriginalSize(double width, double height)
		{
			originalWidth = (double) new double?(width);
			originalHeight = (double) new double?(height);
		}
		
		/// <summary>
		/// Goes from the last index to the first, so removing an entry never shifts entries not yet
		/// visited.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void discardAllConnectors()
		{
			int i = ConnectorList.size();
			while (true)
			{
				i += - 1;
				if (i < 0)
				{
					break;
				}
				discard((TSConnector) (object) ConnectorList.get(i));
			}
		}
		
		/// <summary>
		/// The next cell is saved before discard, because discard unlinks the current cell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void discardAllLabels()
		{
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSDListCell next = cell.getNext();
				discard((TSLabel) (TSNodeLabel) (object) cell.getObject());
				cell = next;
			}
		}
		
		/// <summary>
		/// Used by resetMembersToDefault: a height of 40 gives a bottom of -20 and a top of 20.
		/// </summary>
		public virtual double getDefaultHeight()
		{
			return 40.0;
		}

		public virtual double getDefaultWidth()
		{
			return 40.0;
		}
		
		public virtual double getLocalOriginalHeight()
		{
			return originalHeight;
		}
		
		public virtual double getLocalOriginalWidth()
		{
			return originalWidth;
		}
		
		/// <summary>
		/// A cheap rectangle test runs first; the shape test then uses the node center and size, so
		/// a point in a corner of an elliptical shape fails the second test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool internalLocallyContains(double x, double y)
		{
			return (nodeBounds.contains((double) x, (double) y) && getShape().contains((double) x, (double) y, nodeBounds.getCenterX(), nodeBounds.getCenterY(), nodeBounds.getWidth(), nodeBounds.getHeight()) ? 1 : 0) != 0;
		}
		
		public virtual bool isFolderNode()
		{
			return folderNode;
		}
		
		/// <summary>
		/// Delegates to the shape using the node's local center and size; no coordinate mapping
		/// happens here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double localDistanceTo(double x1, double y1, double x2, double y2)
		{
			return getShape().distanceToRect((double) x1, (double) y1, (double) x2, (double) y2, nodeBounds.getCenterX(), nodeBounds.getCenterY(), nodeBounds.getWidth(), nodeBounds.getHeight());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool locallyContains(double x, double y)
		{
			return internalLocallyContains((double) x, (double) y);
		}
		
		/// <summary>
		/// Both the rectangle and the shape must contain the given rectangle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool locallyContains(double x1, double y1, double x2, double y2)
		{
			return (nodeBounds.contains((double) x1, (double) y1, (double) x2, (double) y2) && getShape().contains((double) x1, (double) y1, (double) x2, (double) y2, nodeBounds.getCenterX(), nodeBounds.getCenterY(), nodeBounds.getWidth(), nodeBounds.getHeight()) ? 1 : 0) != 0;
		}
		
		/// <summary>
		/// A zero-size rectangle (x1 equal to x2 and y1 equal to y2) is handled as a
		/// point-containment test. Otherwise both the node rectangle and the shape must intersect
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool locallyIntersects(double x1, double y1, double x2, double y2)
		{
			if ((double) x1 == (double) x2 && (double) y2 == (double) y1)
			{
				return locallyContains((double) x1, (double) y1);
			}
			return (nodeBounds.intersects((double) x1, (double) y1, (double) x2, (double) y2) && getShape().intersects((double) x1, (double) y1, (double) x2, (double) y2, nodeBounds.getCenterX(), nodeBounds.getCenterY(), nodeBounds.getWidth(), nodeBounds.getHeight()) ? 1 : 0) != 0;
		}
		
		/// <summary>
		/// Shifts every node label and then every connector label through ltShiftBounds. When
		/// sendEvents is set and an owner graph exists, it fires a type 8192 event per label with
		/// the old and new centers. This does not check isFiringEvents.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ltUpdateBoundsOfLabels(bool sendEvents)
		{
			int fireEvents = sendEvents ? 1 : 0;
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				// The old center is read before ltShiftBounds, because the label's bounds change
				// during that call.
				TSConstPoint oldCenter = label.getLocalCenter();
				((TSRectangularObjectLabel) label).ltShiftBounds();
				if (fireEvents != 0 && (object) getOwnerGraph() != null)
				{
					PrinoVan fireGraph = getOwnerGraph();
					TSDrawingChangeEvent.Initialize();
					long eventType = 8192L;
					TSDrawingChangeEventData.InitializeType();
					fireGraph.fireEvent(new TSDrawingChangeEvent(eventType, new TSDrawingChangeEventData((object) label, (object) oldCenter, (object) label.getLocalCenter())));
				}
				cell = cell.getNext();
			}
			cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				if (connector.numberOfLabels() > 0)
				{
					java.util.Iterator iterator = connector.labels().iterator();
					while (iterator.hasNext())
					{
						TSConnectorLabel conLabel = (TSConnectorLabel) (object) iterator.next();
						TSConstPoint oldCenter = conLabel.getLocalCenter();
						((TSRectangularObjectLabel) conLabel).ltShiftBounds();
						if (fireEvents != 0 && (object) getOwnerGraph() != null)
						{
							PrinoVan fireGraph = getOwnerGraph();
							TSDrawingChangeEvent.Initialize();
							long eventType = 8192L;
							TSDrawingChangeEventData.InitializeType();
							fireGraph.fireEvent(new TSDrawingChangeEvent(eventType, new TSDrawingChangeEventData((object) conLabel, (object) oldCenter, (object) conLabel.getLocalCenter())));
						}
					}
				}
				cell = cell.getNext();
			}
		}
		
		/// <summary>
		/// Grows tsr in place with the node rectangle only; labels and connectors are left out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void mergeLocalBounds(TSRect tsr)
		{
			tsr.merge(getLocalBounds());
		}
		
		/// <summary>
		/// Subclasses can override this to supply their own connector type to addConnector and
		/// copy.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSConnector newConnector()
		{
			return new TSConnector();
		}
		
		/// <summary>
		/// Subclasses can override this to supply their own label type to addLabel and copy.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSNodeLabel newLabel()
		{
			return new TSNodeLabel();
		}
		
		/// <summary>
		/// Null or empty lists are skipped. Every element must be a TSDEdge or the cast throws.
		/// Random-access lists are indexed; other lists are iterated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void recomputeClippingPoints(java.util.List graphObjects)
		{
			if ((object) graphObjects != null && !graphObjects.isEmpty())
			{
				if (graphObjects is RandomAccess)
				{
					int i = graphObjects.size();
					for (int j = 0; j < i; j++)
					{
						((TSDEdge) (object) graphObjects.get(j)).recomputeClippingPoints();
					}
				}
				else
				{
					java.util.Iterator iterator = graphObjects.iterator();
					while (iterator.hasNext())
					{
						((TSDEdge) (object) iterator.next()).recomputeClippingPoints();
					}
				}
			}
		}
		
		/// <summary>
		/// Maps graph coordinates to local ones when the transform graph needs it; only the current
		/// bounds change, not the original size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBoundsInternal(double left, double bottom, double right, double top)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect trect = new TSRect((double) left, (double) bottom, (double) right, (double) top);
				transformGraph.inverseExpandedTransformRect(trect);
				setLocalBoundsInternal(trect.getLeft(), trect.getBottom(), trect.getRight(), trect.getTop());
			}
			else
			{
				setLocalBoundsInternal((double) left, (double) bottom, (double) right, (double) top);
			}
		}
		
		/// <summary>
		/// Only stores the flag; it causes no redraw, notification or event.
		/// </summary>
		public virtual void setFolderNode(bool flag)
		{
			int flag2 = flag ? 1 : 0;
			folderNode = flag2 != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setHeightInternal(double height)
		{
			setLocalHeightInternal((double) height);
		}
		
		/// <summary>
		/// All original-size setters end in setLocalOriginalSize(double, double), so overriding
		/// that one method intercepts each of them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOriginalHeight(double height)
		{
			setLocalOriginalSize(getLocalOriginalWidth(), (double) height);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOriginalSize(double width, double height)
		{
			assignOriginalSize((double) width, (double) height);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocalOriginalWidth(double width)
		{
			setLocalOriginalSize((double) width, getLocalOriginalHeight());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOriginalHeight(double height)
		{
			setLocalOriginalHeight((double) height);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOriginalWidth(double width)
		{
			setLocalOriginalWidth((double) width);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSizeInternal(double width, double height)
		{
			setLocalSizeInternal((double) width, (double) height);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setWidthInternal(double width)
		{
			setLocalWidthInternal((double) width);
		}
		
		/// <summary>
		/// Rebuilds the default state. Lists and nodeBounds are created before assignBounds,
		/// because assignBounds triggers the clipping recompute. Bounds become -20, -20, 20, 20 and
		/// the original size 40 by 40.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void resetMembersToDefault()
		{
			base.resetMembersToDefault();
			nodeShape = TSRectShape.getInstance();
			ConnectorList = new TSDLList();
			LabelList = new TSDLList();
			nodeBounds = new TSRect();
			double halfDefaultWidth = (double) (getDefaultWidth() / 2.0);
			double halfDefaultHeight = (double) (getDefaultHeight() / 2.0);
			assignBounds(-halfDefaultWidth, -halfDefaultHeight, halfDefaultWidth, halfDefaultHeight);
			setOriginalSize(getLocalWidth(), getLocalHeight());
			setFolderNode(false);
		}
		
		/// <summary>
		/// The base insert runs first and the node's counts are then added to the new owner, which
		/// must be a TSDGraph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onInsert(PrinoVanObject tsgo)
		{
			base.onInsert(tsgo);
			TSDGraph graph = (TSDGraph) (object) tsgo;
			graph.AddNodeCounts((TSNode) this);
		}

		/// <summary>
		/// Counts are removed from the owner before the base removal detaches the node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onRemove(PrinoVanObject tsgo)
		{
			TSDGraph graph = (TSDGraph) (object) tsgo;
			graph.RemoveNodeCounts((TSNode) this);
			base.onRemove(tsgo);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onDiscard(PrinoVanObject tsgo)
		{
			base.onDiscard(tsgo);
		}
		
		/// <summary>
		/// Discards labels first and then connectors, each through its discard path, so both run
		/// their removal and onDiscard steps.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void emptyTopology()
		{
			discardAllLabels();
			discardAllConnectors();
		}

		/// <summary>
		/// The point is mapped to local coordinates when required, and the local shape-aware test
		/// is then applied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool contains(double x, double y)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSPoint itp = new TSPoint((double) x, (double) y);
				transformGraph.inverseExpandedTransformPoint(itp);
				return locallyContains(itp.getX(), itp.getY());
			}
			return locallyContains((double) x, (double) y);
		}
		
		/// <summary>
		/// The rectangle is mapped to local coordinates when required; the node rectangle and the
		/// shape must both contain it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool contains(double x1, double y1, double x2, double y2)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect trect = new TSRect((double) x1, (double) y1, (double) x2, (double) y2);
				transformGraph.inverseExpandedTransformRect(trect);
				return locallyContains(trect.getLeft(), trect.getBottom(), trect.getRight(), trect.getTop());
			}
			return locallyContains((double) x1, (double) y1, (double) x2, (double) y2);
		}
		
		/// <summary>
		/// Maps the point through the owner graph's inverse expanded transform, when an owner graph
		/// exists, before the frame-band test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool intersectsNodeFrame(TSConstPoint p)
		{
			TSPoint thisp = new TSPoint(p);
			if ((object) getOwnerGraph() != null)
			{
				((TSDGraph) (object) getOwnerGraph()).inverseExpandedTransformPoint(thisp);
			}
			return locallyIntersectsNodeFrame(thisp);
		}
		
		/// <summary>
		/// The rectangle is mapped to local coordinates when required before the shape-aware
		/// intersection test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool intersects(double x1, double y1, double x2, double y2)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect trect = new TSRect((double) x1, (double) y1, (double) x2, (double) y2);
				transformGraph.inverseExpandedTransformRect(trect);
				return locallyIntersects(trect.getLeft(), trect.getBottom(), trect.getRight(), trect.getTop());
			}
			return locallyIntersects((double) x1, (double) y1, (double) x2, (double) y2);
		}
		
		/// <summary>
		/// Compares against the local node rectangle after mapping tscr, so the shape does not
		/// affect the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool inside(TSConstRect tscr)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect trect = new TSRect(tscr);
				transformGraph.inverseExpandedTransformRect(trect);
				return locallyInside(trect);
			}
			return locallyInside(tscr);
		}

		/// <summary>
		/// The rectangle is mapped to local coordinates when required, then measured against the
		/// shape.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double distanceTo(double x1, double y1, double x2, double y2)
		{
			TSDGraph transformGraph = (TSDGraph) (object) getTransformGraph();
			if ((object) transformGraph != null && transformGraph.isExpandedTransformRequired())
			{
				TSRect newRect = new TSRect((double) x1, (double) y1, (double) x2, (double) y2);
				transformGraph.inverseExpandedTransformRect(newRect);
				return localDistanceTo(newRect.getLeft(), newRect.getBottom(), newRect.getRight(), newRect.getTop());
			}
			return localDistanceTo((double) x1, (double) y1, (double) x2, (double) y2);
		}

		public virtual string getDefaultLabelDirection()
		{
			return NODE_BOTTOM;
		}
		
		/// <summary>
		/// Fixed default of 10 units; subclasses can override it.
		/// </summary>
		public virtual double getDefaultLabelDistance()
		{
			return 10.0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List getLabels()
		{
			return labels();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasLabels()
		{
			return (labels().isEmpty() ? 0 : 1) != 0;
		}
		
		/// <summary>
		/// The label must be a TSNodeLabel, or the cast throws an InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insertLabel(TSLabel label)
		{
			insert((TSNodeLabel) (object) label);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeLabel(TSLabel tsl)
		{
			remove(tsl);
		}

		/// <summary>
		/// Maps the query rectangle into local coordinates whenever there is an owner, then runs
		/// the local search, which prepends matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getLabelsTouchingBounds(TSConstRect tscr, java.util.List l)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return getLocalLabelsTouchingBounds(trect, l);
		}
		
		/// <summary>
		/// Same mapping as the label variant, then the local connector search.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getConnectorsTouchingBounds(TSConstRect tscr, java.util.List l)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return getLocalConnectorsTouchingBounds(trect, l);
		}
		
		/// <summary>
		/// The mapped rectangle goes to FindFirstLabelAfter, so obj selects which match comes next.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual TSNodeLabel getFirstLabelTouchingBounds(TSConstRect tscr, object obj)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return FindFirstLabelAfter((TSConstRect) trect, obj);
		}
		
		/// <summary>
		/// The mapped rectangle goes to the backward label search.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual TSNodeLabel getLastLabelTouchingBounds(TSConstRect tscr, object obj)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return getLocalLastLabelTouchingBounds(trect, obj);
		}
		
		/// <summary>
		/// The mapped rectangle goes to the forward connector search.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual TSConnector getFirstConnectorTouchingBounds(TSConstRect tscr, object obj)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return FindFirstConnectorAfter((TSConstRect) trect, obj);
		}
		
		/// <summary>
		/// The mapped rectangle goes to the backward connector search.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual TSConnector getLastConnectorTouchingBounds(TSConstRect tscr, object obj)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return FindLastConnectorBefore((TSConstRect) trect, obj);
		}
		
		/// <summary>
		/// Maps the rectangle, then keeps labels fully inside it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getLabelsInsideBounds(TSConstRect tscr, java.util.List l)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return getLocalLabelsInsideBounds(trect, l);
		}
		
		/// <summary>
		/// Maps the rectangle, then keeps connectors fully inside it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Obsolete]
		public virtual java.util.List getConnectorsInsideBounds(TSConstRect tscr, java.util.List l)
		{
			TSRect trect = new TSRect(tscr);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformRect(trect);
			}
			return getLocalConnectorsInsideBounds(trect, l);
		}

		/// <summary>
		/// Flags-selected bottom, mapped through the owner's Y transform unless there is no owner
		/// or it is an anchor graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getBottom(int flags)
		{
			double result = (double) getLocalBottom(flags);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null && !owner.isAnchorGraph())
			{
				result = (double) owner.expandedTransformY(result);
			}
			return result;
		}
		
		/// <summary>
		/// Flags-selected left, mapped through the owner's X transform under the same rule.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLeft(int flags)
		{
			double result = (double) getLocalLeft(flags);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null && !owner.isAnchorGraph())
			{
				result = (double) owner.expandedTransformX(result);
			}
			return result;
		}
		
		/// <summary>
		/// Flags-selected right, mapped through the owner's X transform.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getRight(int flags)
		{
			double result = (double) getLocalRight(flags);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null && !owner.isAnchorGraph())
			{
				result = (double) owner.expandedTransformX(result);
			}
			return result;
		}
		
		/// <summary>
		/// Flags-selected top, mapped through the owner's Y transform.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getTop(int flags)
		{
			double result = (double) getLocalTop(flags);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null && !owner.isAnchorGraph())
			{
				result = (double) owner.expandedTransformY(result);
			}
			return result;
		}
		
		/// <summary>
		/// Sets the current width and also records it as the original width.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalWidth(double width)
		{
			setLocalWidthInternal((double) width);
			setLocalOriginalWidth((double) width);
		}
		
		/// <summary>
		/// Sets the current height and also records it as the original height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalHeight(double height)
		{
			setLocalHeightInternal((double) height);
			setLocalOriginalHeight((double) height);
		}
		
		/// <summary>
		/// After setting bounds, the original size is taken from the resulting local width and
		/// height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setLocalBounds(double left, double bottom, double right, double top)
		{
			setLocalBoundsInternal((double) left, (double) bottom, (double) right, (double) top);
			setLocalOriginalSize(getLocalWidth(), getLocalHeight());
		}
		
		/// <summary>
		/// Collects meta edges from in, out and disconnected edges. The contains check stops an
		/// edge listed in more than one list from being added twice. Disconnected edges count only
		/// when owned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List buildIncidentMetaEdgeList()
		{
			TSDList list = new TSDList();
			java.util.Iterator iterator = inEdges().iterator();
			TSDEdge edge;
			while (iterator.hasNext())
			{
				edge = (TSDEdge) (object) iterator.next();
				if (edge.isMetaEdge() && !list.contains((object) edge))
				{
					list.add((object) edge);
				}
			}
			iterator = outEdges().iterator();
			while (iterator.hasNext())
			{
				edge = (TSDEdge) (object) iterator.next();
				if (edge.isMetaEdge() && !list.contains((object) edge))
				{
					list.add((object) edge);
				}
			}
			iterator = disconnectedEdges().iterator();
			while (iterator.hasNext())
			{
				edge = (TSDEdge) (object) iterator.next();
				if (edge.isMetaEdge() && edge.isOwned() && !list.contains((object) edge))
				{
					list.add((object) edge);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Filters the base result by paired bits: 4 keeps only meta edges and 8 only non-meta
		/// edges; 16 and 32 select viewable or not; 64 and 128 reachable or not; 4096 and 8192
		/// under an anchor graph or not. Example: type 4 or 16 keeps viewable meta edges. Setting
		/// both bits of a pair returns an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.util.List buildInEdges(int type)
		{
			java.util.List inEdges = base.buildInEdges((int) type);
			TSDLList list = new TSDLList();
			java.util.Iterator iterator = inEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge) (object) iterator.next();
				if ((type & 4) != 0 && edge.isMetaEdge() || (type & 4) == 0)
				{
					if ((type & 8) != 0 && !edge.isMetaEdge() || (type & 8) == 0)
					{
						if ((type & 16) != 0 && edge.isViewable() || (type & 16) == 0)
						{
							if ((type & 32) != 0 && !edge.isViewable() || (type & 32) == 0)
							{
								if ((type & 64) != 0 && edge.isReachable() || (type & 64) == 0)
								{
									if ((type & 128) != 0 && !edge.isReachable() || (type & 128) == 0)
									{
										if ((type & 4096) != 0 && edge.isUnderAnchorGraph() || (type & 4096) == 0)
										{
											if ((type & 8192) != 0 && !edge.isUnderAnchorGraph() || (type & 8192) == 0)
											{
												list.add((object) edge);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return list;
		}
		
		/// <summary>
		/// Same paired-bit filter as buildInEdges, applied to the base list of out edges.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.util.List buildOutEdges(int type)
		{
			java.util.List outEdges = base.buildOutEdges((int) type);
			TSDLList list = new TSDLList();
			java.util.Iterator iterator = outEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge) (object) iterator.next();
				if ((type & 4) != 0 && edge.isMetaEdge() || (type & 4) == 0)
				{
					if ((type & 8) != 0 && !edge.isMetaEdge() || (type & 8) == 0)
					{
						if ((type & 16) != 0 && edge.isViewable() || (type & 16) == 0)
						{
							if ((type & 32) != 0 && !edge.isViewable() || (type & 32) == 0)
							{
								if ((type & 64) != 0 && edge.isReachable() || (type & 64) == 0)
								{
									if ((type & 128) != 0 && !edge.isReachable() || (type & 128) == 0)
									{
										if ((type & 4096) != 0 && edge.isUnderAnchorGraph() || (type & 4096) == 0)
										{
											if ((type & 8192) != 0 && !edge.isUnderAnchorGraph() || (type & 8192) == 0)
											{
												list.add((object) edge);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return list;
		}
		
		/// <summary>
		/// For each edge, its transform graph, when there is one, removes the edge's full flags-7
		/// extent from its bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void notifyAffectedLowestCommonGraphsOnCollapse(java.util.List edges)
		{
			if (!edges.isEmpty())
			{
				java.util.Iterator iterator = edges.iterator();
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge) (object) iterator.next();
					TSDGraph graph = (TSDGraph) (object) edge.getTransformGraph();
					if ((object) graph != null)
					{
						graph.updateGraphBoundsOnRemove(edge.getLocalBounds(7));
					}
				}
			}
		}
		
		/// <summary>
		/// The reverse of the collapse case, but only viewable edges are added back to their
		/// transform graph's bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void notifyAffectedLowestCommonGraphsOnExpand(java.util.List edges)
		{
			if (!edges.isEmpty())
			{
				java.util.Iterator iterator = edges.iterator();
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge) (object) iterator.next();
					TSDGraph graph = (TSDGraph) (object) edge.getTransformGraph();
					if ((object) graph != null && edge.isViewable())
					{
						graph.updateGraphBoundsOnInsert(edge.getLocalBounds(7));
					}
				}
			}
		}
		
		/// <summary>
		/// Recomputes each node label's center from its offsets; connector labels are not touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void UpdateLabelBounds()
		{
			TSDListCell cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				label.UpdateCenterFromOffsets();
				cell = cell.getNext();
			}
		}
		
		/// <summary>
		/// Passes both rectangles to the owner as given, without reading the current bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyGraphOnMoveWithBounds(TSConstRect oldPreMoveBounds, TSConstRect oldPostMoveBounds)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.updateGraphBoundsOnMove(oldPreMoveBounds, oldPostMoveBounds);
			}
		}
		
		/// <summary>
		/// Passes both rectangles to the owner's resize update as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void NotifyGraphOnResizeWithBounds(TSConstRect oldPreResizeLabelBounds, TSConstRect oldPostResizeLabelBounds)
		{
			if (isOwned())
			{
				TSDGraph ownerg = (TSDGraph) (object) getOwner();
				ownerg.updateGraphBoundsOnResize(oldPreResizeLabelBounds, oldPostResizeLabelBounds);
			}
		}
		
		/// <summary>
		/// Copies geometry, children and the folder flag from another TSDNode after the base copy.
		/// If the source is expanded, the copy takes its pre-expand original size and size around
		/// the source's current center, so the copy has the collapsed dimensions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copy(object sourceObject, bool copyUserObjectFlag)
		{
			int copyUserObjectFlagCopy = (copyUserObjectFlag ? 1 : 0);
			base.copy((object) sourceObject, copyUserObjectFlagCopy != 0);
			if (sourceObject is TSDNode)
			{
				TSDNode sourceNode = (TSDNode) (object) sourceObject;
				setShape(sourceNode.getShape());
				if (sourceNode.isExpanded())
				{
					TSExpandedNodeExtension expNodeExt = ((TSDChildGraphForestEdge) (object) sourceNode.getChildGraphForestEdge()).getExpandedNodeExtension();
					// The fields are written directly, so an override of setLocalOriginalSize is
					// not called during copy.
					originalWidth = (double) new double?(expNodeExt.getPreExpandOriginalSize().getWidth());
					originalHeight = (double) new double?(expNodeExt.getPreExpandOriginalSize().getHeight());
					setLocalCenter((double) sourceNode.getLocalCenterX(), (double) sourceNode.getLocalCenterY());
					setLocalSizeInternal((TSConstSize) expNodeExt.getPreExpandSize());
				}
				else
				{
					originalWidth = (double) new double?(sourceNode.getOriginalWidth());
					originalHeight = (double) new double?(sourceNode.getOriginalHeight());
					setLocalBoundsInternal(sourceNode.getLocalBounds());
				}
				TSDListCell cell;
				if (sourceNode.ConnectorList.size() > 0)
				{
					cell = sourceNode.ConnectorList.firstCell();
					while (cell != null)
					{
						TSConnector sourceConnector = (TSConnector) (object) cell.getObject();
						TSConnector connector;
						// Without the user-object flag, a fresh connector is made and stored as
						// the source's utility object, so createMapping can later pair source and
						// copy. With the flag, the connector is cloned instead.
						if (copyUserObjectFlagCopy == 0)
						{
							connector = newConnector();
							sourceConnector.setUtilityObject((object) connector);
						}
						else
						{
							connector = (TSConnector) (object) sourceConnector.clone(true);
						}
						// The connector is inserted before copy, so it is owned and counted while
						// its own contents are copied.
						insert(connector);
						connector.copy((object) sourceConnector, copyUserObjectFlagCopy != 0);
						cell = cell.getNext();
					}
				}
				cell = sourceNode.LabelList.firstCell();
				while (cell != null)
				{
					TSNodeLabel sourceLabel = (TSNodeLabel) (object) cell.getObject();
					TSNodeLabel label;
					// Labels use the same rule: a new label is recorded as the utility object, or
					// a clone is made when the flag is set.
					if (copyUserObjectFlagCopy == 0)
					{
						label = newLabel();
						sourceLabel.setUtilityObject((object) label);
					}
					else
					{
						label = (TSNodeLabel) (object) sourceLabel.clone(true);
					}
					insert(label);
					((TSRectangularObjectLabel) label).copy((object) sourceLabel, copyUserObjectFlagCopy != 0);
					cell = cell.getNext();
				}
				setFolderNode(sourceNode.isFolderNode());
			}
		}

		/// <summary>
		/// Pairs each node label with the label stored as its utility object by copy; labels
		/// without such an object are skipped. Connectors do their own mapping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void createMapping(java.util.Map map1, java.util.Map map2)
		{
			base.createMapping(map1, map2);
			java.util.Iterator iterator;
			if (numberOfLabels() > 0)
			{
				iterator = labels().iterator();
				while (iterator.hasNext())
				{
					TSNodeLabel nodeLabel = (TSNodeLabel) (object) iterator.next();
					if (nodeLabel.getUtilityObject() is TSNodeLabel)
					{
						TSNodeLabel label = (TSNodeLabel) (object) nodeLabel.getUtilityObject();
						PrinoVan.map((PrinoVanObject) nodeLabel, (PrinoVanObject) label, map1, map2);
					}
				}
			}
			if (numberOfConnectors() > 0)
			{
				iterator = connectors().iterator();
				while (iterator.hasNext())
				{
					TSConnector connector = (TSConnector) (object) iterator.next();
					connector.createMapping(map1, map2);
				}
			}
		}
		
		/// <summary>
		/// Null-safe: a node whose list was never created reports no connectors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasConnectors()
		{
			return (ConnectorList != null && !ConnectorList.isEmpty()) ? true : false;
		}
		
		/// <summary>
		/// Maps the point through the owner's inverse transform whenever there is an owner, then
		/// tests visible labels locally.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOverLabel(TSConstPoint p)
		{
			TSPoint thisp = new TSPoint(p);
			TSDGraph owner = (TSDGraph) (object) getOwner();
			if ((object) owner != null)
			{
				owner.inverseExpandedTransformPoint(thisp);
			}
			return isLocallyOverLabel(thisp);
		}
		
		/// <summary>
		/// Stops at the first connector or label using a user object, after the base check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool userObjectInUse()
		{
			int isUsed = base.userObjectInUse() ? 1 : 0;
			java.util.Iterator iterator = connectors().iterator();
			while (isUsed == 0 && iterator.hasNext())
			{
				isUsed = ((TSConnector) (object) iterator.next()).userObjectInUse() ? 1 : 0;
			}
			iterator = labels().iterator();
			while (isUsed == 0 && iterator.hasNext())
			{
				isUsed = ((TSNodeLabel) (object) iterator.next()).userObjectInUse() ? 1 : 0;
			}
			return isUsed != 0;
		}
		
		/// <summary>
		/// Clears the user object on the node, then on every connector and node label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void nullifyUserObject()
		{
			base.nullifyUserObject();
			java.util.Iterator iterator = connectors().iterator();
			while (iterator.hasNext())
			{
				((TSConnector) (object) iterator.next()).nullifyUserObject();
			}
			iterator = labels().iterator();
			while (iterator.hasNext())
			{
				((TSNodeLabel) (object) iterator.next()).nullifyUserObject();
			}
		}
		
		/// <summary>
		/// Clears the utility object on the node, every connector and every node label; this also
		/// drops the copy pairing used by createMapping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void nullifyUtilityObject()
		{
			base.nullifyUtilityObject();
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				connector.nullifyUtilityObject();
				cell = cell.getNext();
			}
			cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				label.nullifyUtilityObject();
				cell = cell.getNext();
			}
		}
		
		/// <summary>
		/// Same early-exit search as userObjectInUse, for utility objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool utilityObjectInUse()
		{
			int isUsed = base.utilityObjectInUse() ? 1 : 0;
			java.util.Iterator iterator = connectors().iterator();
			while (isUsed == 0 && iterator.hasNext())
			{
				isUsed = ((TSConnector) (object) iterator.next()).utilityObjectInUse() ? 1 : 0;
			}
			iterator = labels().iterator();
			while (isUsed == 0 && iterator.hasNext())
			{
				isUsed = ((TSNodeLabel) (object) iterator.next()).utilityObjectInUse() ? 1 : 0;
			}
			return isUsed != 0;
		}
		
		/// <summary>
		/// Connectors receive setAllMarked, so their own parts are marked too; labels are marked
		/// directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setAllMarked(bool flag)
		{
			int flag2 = flag ? 1 : 0;
			base.setAllMarked(flag2 != 0);
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				TSConnector connector = (TSConnector) (object) cell.getObject();
				connector.setAllMarked(flag2 != 0);
				cell = cell.getNext();
			}
			cell = LabelList.firstCell();
			while (cell != null)
			{
				TSNodeLabel label = (TSNodeLabel) (object) cell.getObject();
				label.setMarked(flag2 != 0);
				cell = cell.getNext();
			}
		}
		
		/// <summary>
		/// Returns true at the first marked item: the base object, then connectors and their parts,
		/// then labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool hasMarkedObject()
		{
			if (base.hasMarkedObject())
			{
				return true;
			}
			TSDListCell cell = ConnectorList.firstCell();
			while (cell != null)
			{
				if (((TSConnector) (object) cell.getObject()).hasMarkedObject())
				{
					return true;
				}
				cell = cell.getNext();
			}
			cell = LabelList.firstCell();
			while (cell != null)
			{
				if (((PrinoVanObject) (object) cell.getObject()).isMarked())
				{
					return true;
				}
				cell = cell.getNext();
			}
			return false;
		}
		
		/// <summary>
		/// The center is the midpoint of the offsets; the size comes from adjustSize, which in this
		/// class returns the current local size. Example: offsets -10, -5, 30, 15 give center 10, 5
		/// with the node's current size. A null tsr is replaced by a new rectangle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSRect adjustBounds(double leftOffset, double bottomOffset, double rightOffset, double topOffset, TSRect tsr)
		{
			if ((object) tsr == null)
			{
				tsr = new TSRect();
			}
			tsr.setSize((TSConstSize) adjustSize(rightOffset - leftOffset, topOffset - bottomOffset, (TSSize) null));
			tsr.setCenter(((double) leftOffset + (double) rightOffset) / 2.0, ((double) bottomOffset + (double) topOffset) / 2.0);
			return tsr;
		}
		
		/// <summary>
		/// In edges are adjusted with false and out edges with true; edges that are not TSDEdge are
		/// skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void adjustIncidentClippings()
		{
			java.util.Iterator iterator;
			TSEdge edge;
			if (inDegree() > 0)
			{
				iterator = inEdges().iterator();
				while (iterator.hasNext())
				{
					edge = (TSEdge) (object) iterator.next();
					if (edge is TSDEdge)
					{
						((TSDEdge) (object) edge).adjustClipping(false);
					}
				}
			}
			if (outDegree() > 0)
			{
				iterator = outEdges().iterator();
				while (iterator.hasNext())
				{
					edge = (TSEdge) (object) iterator.next();
					if (edge is TSDEdge)
					{
						((TSDEdge) (object) edge).adjustClipping(true);
					}
				}
			}
			// For a disconnected edge, the source side is checked first, so a self-loop is handled
			// only as source. Viewable intergraph edges get their clipping adjusted; other edges
			// drop the calculated clipping at this node's end.
			java.util.List disconnected = disconnectedEdges();
			if (!disconnected.isEmpty())
			{
				iterator = disconnected.iterator();
				while (iterator.hasNext())
				{
					TSEdge e = (TSEdge) (object) iterator.next();
					if (e is TSDEdge)
					{
						TSDEdge tsde = (TSDEdge) (object) e;
						if ((object) tsde.getSourceNode() == (object) this)
						{
							if (tsde.isIntergraphEdge() && tsde.isViewable())
							{
								tsde.adjustClipping(true);
							}
							else
							{
								tsde.discardCalculatedSourceClipping();
							}
						}
						else if ((object) tsde.getTargetNode() == (object) this)
						{
							if (tsde.isIntergraphEdge() && tsde.isViewable())
							{
								tsde.adjustClipping(false);
							}
							else
							{
								tsde.discardCalculatedTargetClipping();
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Checks out edges before disconnected ones and returns the first meta edge whose target
		/// is tsdn, or null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDEdge metaEdgeTo(TSDNode tsdn)
		{
			java.util.Iterator iterator = outEdges().iterator();
			TSDEdge edge;
			while (iterator.hasNext())
			{
				edge = (TSDEdge) (object) iterator.next();
				if (edge.isMetaEdge() && (object) edge.getTargetNode() == (object) tsdn)
				{
					return edge;
				}
			}
			iterator = disconnectedEdges().iterator();
			while (iterator.hasNext())
			{
				edge = (TSDEdge) (object) iterator.next();
				if (edge.isMetaEdge() && (object) edge.getTargetNode() == (object) tsdn)
				{
					return edge;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns null for a node that is not expanded; otherwise it returns the extension held by
		/// the child graph forest edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSExpandedNodeExtension expandedNodeExtension()
		{
			TSExpandedNodeExtension result = null;
			if (isExpanded())
			{
				result = ((TSDChildGraphForestEdge) (object) getChildGraphForestEdge()).getExpandedNodeExtension();
			}
			return result;
		}
		
		/// <summary>
		/// Base statics are initialized before the direction names are assigned.
		/// </summary>
		static TSDNode()
		{
			TSGNode.InitializeStatics();
			NODE_LEFT = "left";
			NODE_RIGHT = "right";
			NODE_TOP = "top";
			NODE_BOTTOM = "bottom";
		}

		/// <summary>
		/// These explicit interface members forward to the class's own or base members, so calls
		/// made through the interface and direct calls behave the same.
		/// </summary>
		[HideFromJava]
		long com.soldetro.graph.TSAbstractGraphObject.getID()
		{
			return getID();
		}

		[HideFromJava]
		bool com.soldetro.graph.TSAbstractGraphObject.isOwned()
		{
			return isOwned();
		}

		[HideFromJava]
		PrinoVan com.soldetro.graph.TSAbstractGraphObject.getOwnerGraph()
		{
			return getOwnerGraph();
		}

		[HideFromJava]
		PrinoVanObject com.soldetro.graph.TSAbstractGraphObject.getOwner()
		{
			return (PrinoVanObject) base.getOwner();
		}

		[HideFromJava]
		PrinoVanManager com.soldetro.graph.TSAbstractGraphObject.getOwnerGraphManager()
		{
			return getOwnerGraphManager();
		}

		[HideFromJava]
		object com.soldetro.graph.TSAbstractGraphObject.getName()
		{
			return getName();
		}

		[HideFromJava]
		object com.soldetro.graph.TSAbstractGraphObject.getTag()
		{
			return base.getTag();
		}
		
		[HideFromJava]
		void com.soldetro.graph.TSAbstractGraphObject.setName(object name)
		{
			setName(name);
		}
		
		[HideFromJava]
		void com.soldetro.graph.TSAbstractGraphObject.setTag(object tag)
		{
			base.setTag(tag);
		}
		
		[HideFromJava]
		string com.soldetro.graph.TSAbstractGraphObject.getText()
		{
			return base.getText();
		}
		
		[HideFromJava]
		object com.soldetro.graph.TSAbstractGraphObject.getUserObject()
		{
			return getUserObject();
		}
		
		[HideFromJava]
		void com.soldetro.graph.TSAbstractGraphObject.setUserObject(object userObject)
		{
			setUserObject(userObject);
		}
		
		[HideFromJava]
		bool com.soldetro.graph.TSAbstractGraphObject.isVisible()
		{
			return base.isVisible();
		}
		
		[HideFromJava]
		void com.soldetro.graph.TSAbstractGraphObject.setVisible(bool @value)
		{
			base.setVisible(@value);
		}

		/// <summary>
		/// Delegates to the base deserialization constructor; nothing is read here for this class's
		/// fields.
		/// </summary>
		[HideFromJava]
		protected TSDNode(SerializationInfo A_0, StreamingContext A_1) : base(A_0, A_1)
		{

		}
	}
}
