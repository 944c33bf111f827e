/*
 * Places a graph's nodes, node labels, connector labels and edge labels at random coordinates
 * inside an extent computed from the total node area and an optional aspect ratio. The graph
 * overload resets node sizes, scatters nodes and their labels, drops edge path nodes and scatters
 * edge labels, with geometry notification and bounds updating off until it finishes. The graph
 * manager overload turns off event firing and bounds updating, runs the graph overload on every
 * nested graph of the anchor graph in reversed list order, and scatters intergraph edge labels
 * over an extent taken from the main display graph. It then restores the flags and fires one
 * drawing change event.
 */
namespace com.soldetro.service.layout.client
{
	public class TSRandomLayout : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRandomLayout(double aspectRatio)
		{
			// Each new instance passes the current counter value and then increments it, so the
			// first instance gets 0 and the next gets 1.
			this.RandomSource = new global::com.soldetro.common.RandomCoordinates(instanceCounter++);
			this.AspectRatio = aspectRatio;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RandomizeEdge(global::com.soldetro.drawing.TSDEdge edge, int width, int height)
		{
			// Dropping the path nodes leaves the edge as a direct connection between its ends, so
			// only the labels get random centers.
			edge.discardAllPathNodes();
			edge.discardCalculatedClippings();
			global::java.util.Iterator labelIterator = edge.labels().iterator();
			while (labelIterator.hasNext())
			{
				global::com.soldetro.drawing.TSEdgeLabel label = (global::com.soldetro.drawing.TSEdgeLabel)labelIterator.next();
				double x = RandomSource.NextCoordinate(width);
				double y = RandomSource.NextCoordinate(height);
				label.setLocalCenter(x, y);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DiscardEdgeClippings(global::com.soldetro.drawing.TSDGraph graph)
		{
			global::java.util.Iterator edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				global::com.soldetro.drawing.TSDEdge edge = (global::com.soldetro.drawing.TSDEdge)edgeIterator.next();
				edge.discardCalculatedClippings();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RandomizeNode(global::com.soldetro.drawing.TSDNode node, int width, int height)
		{
			// The size goes back to the original size before the center is chosen, so any earlier
			// resizing does not carry into the new layout.
			node.setLocalSizeInternal(node.getOriginalSize());
			double x = RandomSource.NextCoordinate(width);
			double y = RandomSource.NextCoordinate(height);
			node.setLocalCenter(x, y);
			// Node labels and connector labels each get their own random center within the same
			// extent, not a position relative to the node.
			global::java.util.Iterator labelIterator = node.labels().iterator();
			global::com.soldetro.drawing.TSNodeLabel nodeLabel;
			while (labelIterator.hasNext())
			{
				nodeLabel = (global::com.soldetro.drawing.TSNodeLabel)labelIterator.next();
				x = RandomSource.NextCoordinate(width);
				y = RandomSource.NextCoordinate(height);
				nodeLabel.setLocalCenter(x, y);
			}
			global::java.util.Iterator connectorIterator = node.connectors().iterator();
			while (connectorIterator.hasNext())
			{
				global::com.soldetro.drawing.TSConnector connector = (global::com.soldetro.drawing.TSConnector)connectorIterator.next();
				labelIterator = connector.labels().iterator();
				while (labelIterator.hasNext())
				{
					global::com.soldetro.drawing.TSConnectorLabel connectorLabel = (global::com.soldetro.drawing.TSConnectorLabel)labelIterator.next();
					x = RandomSource.NextCoordinate(width);
					y = RandomSource.NextCoordinate(height);
					connectorLabel.setLocalCenter(x, y);
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void layout(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			// A null graph or a graph with no nodes is left untouched, and no flags are changed.
			if (!(null == tsdg) && tsdg.numberOfNodes() > 0) {
				global::com.soldetro.drawing.TSDGraphManager graphManager = (global::com.soldetro.drawing.TSDGraphManager)tsdg.getOwnerGraphManager();
				bool geometryChangeNotified = tsdg.isGeometryChangeNotified();
				bool boundsUpdatingEnabled = graphManager.isBoundsUpdatingEnabled();
				// Notification and bounds updating stay off while every element moves, and the
				// saved values are put back only after updateBounds.
				tsdg.setGeometryChangeNotified(false);
				graphManager.setBoundsUpdatingEnabled(false);
				double area = 0d;
				global::java.util.Iterator iterator = tsdg.nodes().iterator();
				while (iterator.hasNext())
				{
					area = area + ((global::com.soldetro.drawing.TSDNode)iterator.next()).getArea();
				}
				// The total node area is scaled by the golden ratio, about 1.618, to leave free
				// space. For example, area 1000 becomes about 1618. With AspectRatio 2, height =
				// d2i(sqrt(809)) = 28 and width = 56. With AspectRatio 0 or below, both sides are
				// d2i(sqrt(1618)) = 40.
				area = area * ((1d + global::System.Math.Sqrt(5d)) / 2d);
				int height;
				int width;
				if (AspectRatio > 0d) {
					height = global::IKVM.Runtime.ByteCodeHelper.d2i(global::System.Math.Sqrt(area / AspectRatio));
					width = global::IKVM.Runtime.ByteCodeHelper.d2i(height * AspectRatio);
				}
				else {
					height = global::IKVM.Runtime.ByteCodeHelper.d2i(global::System.Math.Sqrt(area));
					width = height;
				}
				iterator = tsdg.nodes().iterator();
				while (iterator.hasNext())
				{
					RandomizeNode((global::com.soldetro.drawing.TSDNode)iterator.next(), width, height);
				}
				iterator = tsdg.edges().iterator();
				while (iterator.hasNext())
				{
					RandomizeEdge((global::com.soldetro.drawing.TSDEdge)iterator.next(), width, height);
				}
				// This final pass clears calculated clippings on every edge after all nodes and
				// labels have moved, just before the bounds are recomputed.
				DiscardEdgeClippings(tsdg);
				tsdg.updateBounds();
				tsdg.setGeometryChangeNotified(geometryChangeNotified);
				graphManager.setBoundsUpdatingEnabled(boundsUpdatingEnabled);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void layout(global::com.soldetro.drawing.TSDGraphManager tsdgm)
		{
			bool firingEvents = tsdgm.getEventManager().isFiringEvents();
			bool boundsUpdatingEnabled = tsdgm.isBoundsUpdatingEnabled();
			tsdgm.getEventManager().setFireEvents(false);
			tsdgm.setBoundsUpdatingEnabled(false);
			global::com.soldetro.drawing.TSDGraph intergraph = (global::com.soldetro.drawing.TSDGraph)tsdgm.intergraph();
			bool geometryChangeNotified = intergraph.isGeometryChangeNotified();
			intergraph.setGeometryChangeNotified(false);
			// The extent for intergraph edge labels comes from the main display graph, truncated
			// to int, not from node area.
			int width = global::IKVM.Runtime.ByteCodeHelper.d2i(tsdgm.getMainDisplayGraph().getWidth());
			int height = global::IKVM.Runtime.ByteCodeHelper.d2i(tsdgm.getMainDisplayGraph().getHeight());
			// With a positive ratio, height becomes the integer mean of both sides and width
			// follows from it. For example, 300 by 100 with ratio 1.5 gives height 200 and width
			// 300. Otherwise the display graph size is used as is.
			if (AspectRatio > 0d) {
				height = (width + height) / 2;
				width = global::IKVM.Runtime.ByteCodeHelper.d2i(height * AspectRatio);
			}
			global::java.util.List nestedGraphs = global::com.soldetro.drawing.complexity.TSNestingManager.getNestedGraphsWithin(tsdgm.getAnchorGraph());
			// The list is reversed in place, so graphs are laid out in the opposite order to the
			// one getNestedGraphsWithin returns. Each graph uses its own area-based extent.
			global::java.util.Collections.reverse(nestedGraphs);
			global::java.util.Iterator graphIterator = nestedGraphs.iterator();
			global::com.soldetro.drawing.TSDGraph graph;
			while (graphIterator.hasNext())
			{
				graph = (global::com.soldetro.drawing.TSDGraph)graphIterator.next();
				this.layout(graph);
			}
			global::java.util.Iterator edgeIterator = tsdgm.intergraphEdges().iterator();
			while (edgeIterator.hasNext())
			{
				RandomizeEdge((global::com.soldetro.drawing.TSDEdge)edgeIterator.next(), width, height);
			}
			tsdgm.updateBounds();
			intergraph.setGeometryChangeNotified(geometryChangeNotified);
			tsdgm.getEventManager().setFireEvents(firingEvents);
			tsdgm.setBoundsUpdatingEnabled(boundsUpdatingEnabled);
			global::com.soldetro.graph.events.TSEventManager eventManager = tsdgm.getEventManager();
			// Event firing has already been restored here, so whether the event below is
			// dispatched depends on the saved firingEvents value.
			global::com.soldetro.drawing.events.TSDrawingChangeEvent.Initialize();
			eventManager.fireEvent(new global::com.soldetro.drawing.events.TSDrawingChangeEvent(16777216L, new global::com.soldetro.drawing.events.TSDrawingChangeEventData(tsdgm, null, null)));
		}

		/// <summary>
		/// An aspect ratio of 0 means no ratio: the graph overload lays out a square, and the
		/// manager overload keeps the display graph size.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRandomLayout()
			: this(0d)
		{
		}

		public virtual double getAspectRatio()
		{
			return AspectRatio;
		}

		/// <summary>
		/// Both layout overloads treat any value of 0 or below as no ratio, and a new value takes
		/// effect on the next layout call.
		/// </summary>
		public virtual void setAspectRatio(double d)
		{
			AspectRatio = d;
		}

		/// <summary>
		/// Every node and label center in this instance draws its x and then its y from this one
		/// source.
		/// </summary>
		internal global::com.soldetro.common.RandomCoordinates RandomSource;

		internal double AspectRatio;

		[global::System.NonSerialized]
		private static int instanceCounter;
	}
}
