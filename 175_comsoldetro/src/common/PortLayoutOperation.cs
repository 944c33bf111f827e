/*
 * Brings the source and target connectors of each routed edge into a constraint system as
 * ConnectorBounds2 nodes, each tied to the edge's first or last segment. Supports drives the pass:
 * it binds the system to gNetwork, pauses auto update, merges connectors for every edge, and
 * excludes the children of active selectable connector vertices when a context exists. Finally it
 * restores auto update and releases gNetwork. The constructor flag either keeps each end at the
 * connector center with routing flags 3, or clamps it into the bounds with an added segment. When
 * the flag is set, segments are also sorted before merging and numbered afterwards, so that each
 * connector's sides sit next to its segment.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;


namespace com.soldetro.common
{
	public class PortLayoutOperation : java.lang.Object, ILayoutOption
	{
		public virtual string GetName()
		{
			return "Default operation";
		}

		/// <summary>
		/// lastCheck and lastMergesSet both take b, so the two always agree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PortLayoutOperation(EdgeEndpointClipper gCheckerIn, bool b)
		{
			lastMergesSet = false;
			gseglist = new TSArrayList();
			gAttachments = new TSHashMap();
			gCheckConstraints = gCheckerIn;
			gNetwork = null;
			lastCheck = b;
			lastMergesSet = lastCheck;
		}

		/// <summary>
		/// Appends the connector to the segment's list and creates a one-slot list on first use;
		/// one segment can collect several connectors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addAttachment(OrientedSegment gPosIn, ConnectorBounds2 gCselIn)
		{
			java.util.List gvecl = (java.util.List)gAttachments.get(gPosIn);
			if (gvecl == null)
			{
				gvecl = new TSArrayList(1);
				gAttachments.put(gPosIn, gvecl);
			}
			gvecl.add(gCselIn);
		}

		/// <summary>
		/// Adds a three-item sorted group that places the segment between two opposite connector
		/// sides: fourth and second for a flipped segment, first and third otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addConnectorGroup(ConnectorBounds2 gCselIn, OrientedSegment gPosIn)
		{
			TSArrayList gTempSCItems = new TSArrayList(3);
			if (gPosIn.IsFlipped())
			{
				gTempSCItems.add(gCselIn.GetFourthSide());
				gTempSCItems.add(gPosIn);
				gTempSCItems.add(gCselIn.GetSecondSide());
			}
			else
			{
				gTempSCItems.add(gCselIn.GetFirstSide());
				gTempSCItems.add(gPosIn);
				gTempSCItems.add(gCselIn.GetThirdSide());
			}
			gNetwork.AddComponent(new SortedGroup(gTempSCItems, 100, 2), true);
		}

		/// <summary>
		/// Handles the source end first, then the target end; an end without a connector or node is
		/// skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void mergeConnectorItems(OrthogonalEdgeRouter2 gNcIn)
		{
			TSDEdge edge = gNcIn.GetEdge();
			TSNode node = edge.getSourceNode();
			TSConnector connector = edge.getSourceConnector();
			if (connector != null && node != null)
			{
				mergeConnector(connector, gNcIn, false);
			}
			node = edge.getTargetNode();
			connector = edge.getTargetConnector();
			if (connector != null && node != null)
			{
				mergeConnector(connector, gNcIn, true);
			}
		}

		/// <summary>
		/// Skips a connector that already has bounds in the system, whose owner node has no box
		/// there, or that the clipper excludes. Otherwise it builds zero-size bounds at the
		/// connector center, moves the edge's end segment to that point, and attaches the edge at
		/// that end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void mergeConnector(TSConnector gCtIn, OrthogonalEdgeRouter2 gNcIn, bool atTarget)
		{
			TSDNode ownerNode = (TSDNode)gCtIn.getOwner();
			if (gCtIn == null || ownerNode == null)
			{
				return;
			}
			TBox ownerBox = (TBox)gNetwork.FindNode(ownerNode);
			ConnectorBounds2 connectorBounds = (ConnectorBounds2)gNetwork.FindNode(gCtIn);
			if (connectorBounds != null || ownerBox == null || gCheckConstraints.IsExcludedConnector(gCtIn))
			{
				return;
			}
			TSPoint endpoint = new TSPoint(gCtIn.getCenter());
			TSRect.Initialize();
			connectorBounds = new ConnectorBounds2(gCtIn, ownerBox, new TSRect(gCtIn.getCenter(), gCtIn.getCenter()));
			((PathShape)connectorBounds).Status = 1;
			connectorBounds.MarkDirty();
			EditableSegment segment;
			Direction direction;
			// The attach direction is the last segment's orientation reversed at the target, and
			// the first segment's own orientation at the source.
			if (atTarget)
			{
				segment = gNcIn.GetLastChild();
				direction = segment.GetOrientation().Opposite();
				((OrientedSegment)segment).SetEndPoint(endpoint);
			}
			else
			{
				segment = gNcIn.GetFirstChild();
				direction = segment.GetOrientation();
				((OrientedSegment)segment).SetStartPoint(endpoint);
			}
			// Without the flag, the end point is clamped into the connector's bounds, a new end
			// segment is added there, and the attach direction follows that new segment.
			if (!lastCheck)
			{
				endpoint = align(endpoint, connectorBounds);
				if (atTarget)
				{
					segment = ((RoutedPath)gNcIn).AppendSegmentAt(endpoint);
					direction = segment.GetOrientation().Opposite();
				}
				else
				{
					segment = ((RoutedPath)gNcIn).PrependSegmentAt(endpoint);
					direction = segment.GetOrientation();
				}
			}
			// The bounds collapse to the final end point before the node enters the system.
			connectorBounds.SetBounds(endpoint.getX(), endpoint.getY(), endpoint.getX(), endpoint.getY());
			gNetwork.TryAddNode((RectangularShape)connectorBounds, false, false);
			connectorBounds.RefreshPlacement(gNetwork);
			if (atTarget)
			{
				gNcIn.AttachTargetToConnector(gNetwork, connectorBounds);
			}
			else
			{
				gNcIn.AttachSourceToConnector(gNetwork, connectorBounds);
			}
			connectorBounds.AttachToDirection(direction);
			if (!lastCheck)
			{
				connectorBounds.AttachMode = 0;
			}
			int routeFlags = 0;
			if (lastCheck)
			{
				routeFlags = 3;
			}
			connectorBounds.RouteAttachedEdges(gNetwork, routeFlags);
			addConnectorGroup(connectorBounds, (OrientedSegment)segment);
			// Recorded under both the end segment and the connector's attached edge, so
			// assignSegmentOrder finds the connector from either one.
			if (lastMergesSet)
			{
				addAttachment((OrientedSegment)segment, connectorBounds);
				addAttachment(connectorBounds.GetAttachedEdge(), connectorBounds);
			}
		}

		/// <summary>
		/// Returns a copy of the point clamped into the connector's bounds and leaves the input
		/// point unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSPoint align(TSPoint gPoIn, ConnectorBounds2 gCblIn)
		{
			TSRect bounds = gCblIn.GetBounds(gNetwork);
			TSPoint poNvl = new TSPoint(gPoIn);
			LayoutMath.ClampPointToRect(poNvl, bounds);
			return poNvl;
		}

		/// <summary>
		/// Collects the children of every node in the system into gseglist and sorts them with
		/// OrientedSegment.StartComparer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sortSegments()
		{
			gseglist.clear();
			for (java.util.Iterator it = gNetwork.Nodes().iterator(); it.hasNext();)
			{
				ShapeElement element = (ShapeElement)it.next();
				gseglist.addAll((java.util.Collection)element.GetChildren());
			}
			TSSort.sort(gseglist, OrientedSegment.StartComparer);
		}

		/// <summary>
		/// Numbers the sorted segments in turn, putting the near side of each attached connector
		/// just before its segment and the far side just after it. Example: an unflipped first
		/// segment with one connector gives that connector's first side 0, the segment 1 and the
		/// third side 2, and the next segment starts at 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void assignSegmentOrder()
		{
			int order = 0;
			for (java.util.Iterator it = gseglist.iterator(); it.hasNext();)
			{
				EditableSegment segment = (EditableSegment)it.next();
				java.util.List attached = (java.util.List)gAttachments.get(segment);
				if (attached != null)
				{
					for (java.util.Iterator inner = attached.iterator(); inner.hasNext();)
					{
						ConnectorBounds2 bounds = (ConnectorBounds2)inner.next();
						if (segment.IsFlipped())
						{
							bounds.GetFourthSide().SetOrder(order);
						}
						else
						{
							bounds.GetFirstSide().SetOrder(order);
						}
						order++;
					}
				}
				segment.SetOrder(order);
				order++;
				if (attached != null)
				{
					for (java.util.Iterator inner = attached.iterator(); inner.hasNext();)
					{
						ConnectorBounds2 bounds = (ConnectorBounds2)inner.next();
						if (segment.IsFlipped())
						{
							bounds.GetSecondSide().SetOrder(order);
						}
						else
						{
							bounds.GetThirdSide().SetOrder(order);
						}
						order++;
					}
				}
			}
			gNetwork.Invalidate();
		}

		/// <summary>
		/// Always returns true. gNetwork is set only while this method runs, and the private
		/// helpers read it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Supports(ConstraintSystem gNwIn)
		{
			TSServiceInterruptHelper.isInterrupted();
			gNetwork = gNwIn;
			gNwIn.EnsureUpdated();
			if (lastMergesSet)
			{
				sortSegments();
			}
			// Auto update is paused during the merges and restored to its earlier value at the
			// end.
			bool lockstat = gNwIn.IsAutoUpdate();
			gNwIn.SetAutoUpdate(false);
			for (java.util.Iterator it = gNwIn.Edges().iterator(); it.hasNext();)
			{
				mergeConnectorItems((OrthogonalEdgeRouter2)it.next());
			}
			// Only active vertices are cast to ConnectorBounds2; those with a selectable connector
			// have their children added to the context's exclusions.
			if (gNetwork.Context() != null)
			{
				for (java.util.Iterator it = gNwIn.Vertices().iterator(); it.hasNext();)
				{
					TBox box = (TBox)it.next();
					if (box.IsActive())
					{
						ConnectorBounds2 connectorBounds = (ConnectorBounds2)box;
						if (gCheckConstraints.IsSelectableConnector(connectorBounds.GetConnector()))
						{
							gNetwork.Context().AddExcluded((java.util.Collection)connectorBounds.GetChildren());
						}
					}
				}
			}
			if (lastMergesSet)
			{
				assignSegmentOrder();
			}
			gNetwork = null;
			gNwIn.SetAutoUpdate(lockstat);
			return true;
		}

		/// <summary>
		/// Decides which connectors are skipped (IsExcludedConnector) and which connector vertices
		/// have their children excluded (IsSelectableConnector).
		/// </summary>
		private EdgeEndpointClipper gCheckConstraints;

		private ConstraintSystem gNetwork;

		private bool lastCheck;

		private bool lastMergesSet;

		/// <summary>
		/// Every node's segments sorted by start; sortSegments fills this list.
		/// </summary>
		private java.util.List gseglist;

		/// <summary>
		/// Maps a segment to the list of ConnectorBounds2 attached to it.
		/// </summary>
		private java.util.Map gAttachments;
	}
}
