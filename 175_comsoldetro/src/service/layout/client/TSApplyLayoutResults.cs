/*
 * Copies layout geometry between a drawn graph model and a service output data object, in both
 * directions. apply reads the graph manager and operation code from the input data and stores the
 * output data and two input tailors in fields. It then writes node sizes and centers, connector
 * and label centers, edge clippings and bend points into the anchor graph and each graph nested
 * under it, with events muted, and finally restores event firing and fires the finished events.
 * generateOutputData goes the other way: collectResults reads the current geometry, and the
 * constraint fulfilled flags, into a fresh output data object. The private applyResults overloads
 * read the fields, so they only work after apply has set them.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using com.soldetro.service.client;
using com.soldetro.service;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.drawing.events;
using com.soldetro.util;
using IKVM.Attributes;
namespace com.soldetro.service.layout.client
{
	/// <summary>
	/// Applies service output to a graph manager, and can also build that output from the current
	/// drawing.
	/// </summary>
	[Implements(new string[] { "com.soldetro.service.client.TSApplyServiceResults" })]
	public class TSApplyLayoutResults : Object, TSApplyServiceResults
	{
		// Set by apply and read to decide whether a connector may be moved.
		private TSGeneralLayoutInputTailor generalInputTailor;

		// Set by apply and read to find edge labels whose position along the edge must be kept.
		private TSLabelingInputTailor labelingInputTailor;

		private TSServiceOutputData serviceOutputData;

		// Operation code read in apply; the value 1002 skips copying constraint fulfilled flags
		// back.
		private int operation;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyResults(TSConnector tSConnector, SynoFenOutputTailor synoFenOutputTailor)
		{
			// A connector's center is replaced only when the input marks it movable, but its
			// labels are updated either way.
			if (generalInputTailor.getMovable(tSConnector))
			{
				tSConnector.setLocalCenter(synoFenOutputTailor.getCenter(tSConnector));
			}
			if (tSConnector.numberOfLabels() > 0)
			{
				foreach (TSLabel label in tSConnector.labels())
				{
					applyResults(label, synoFenOutputTailor);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyResults(TSDEdge tSDEdge, SynoFenOutputTailor synoFenOutputTailor)
		{
			// Old bends and calculated clippings are cleared first, so the bends below are not
			// added to the previous path.
			tSDEdge.discardAllPathNodes();
			tSDEdge.discardCalculatedClippings();
			// A calculated clipping from the output is set with the flag true; otherwise any
			// calculated clipping on that side is dropped.
			if (synoFenOutputTailor.isCalculatedSourceClippingPoint(tSDEdge))
			{
				tSDEdge.setLocalSourceClipping(synoFenOutputTailor.getSourceClippingPoint(tSDEdge), true);
			}
			else
			{
				tSDEdge.discardCalculatedSourceClipping();
			}
			if (synoFenOutputTailor.isCalculatedTargetClippingPoint(tSDEdge))
			{
				tSDEdge.setLocalTargetClipping(synoFenOutputTailor.getTargetClippingPoint(tSDEdge), true);
			}
			else
			{
				tSDEdge.discardCalculatedTargetClipping();
			}
			List bendPoints = synoFenOutputTailor.getBendPoints(tSDEdge);
			// A null bend list leaves the edge with no bends, since the old path nodes were
			// already discarded.
			if (bendPoints != null)
			{
				foreach (TSConstPoint item in bendPoints)
				{
					// Each bend point is added against the edge's current target path edge, in
					// list order.
					tSDEdge.addLocalPathNode(tSDEdge.getTargetEdge(), item);
				}
			}
			if (tSDEdge.numberOfLabels() <= 0)
			{
				return;
			}
			foreach (TSLabel label in tSDEdge.labels())
			{
				applyResults(label, synoFenOutputTailor);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyResults(TSDGraph tSDGraph)
		{
			// The graph is locked and the current firing state saved, so events stay off while
			// results are written and the earlier state comes back in the finally block.
			lock (tSDGraph)
			{
				TSDGraphManager tSDGraphManager = (TSDGraphManager)tSDGraph.getOwnerGraphManager();
				bool firingEvents = tSDGraphManager.getEventManager().isFiringEvents();
				try
				{
					tSDGraphManager.getEventManager().setFireEvents(false);
					// Each graph gets a new tailor, but all of them wrap the same output data set
					// by apply.
					SynoFenOutputTailor synoFenOutputTailor = new SynoFenOutputTailor(getServiceOutputData());
					if (tSDGraph.numberOfNodes() > 0)
					{
						lock (tSDGraph.nodes())
						{
							foreach (TSDNode node in tSDGraph.nodes())
							{
								applyResults(node, synoFenOutputTailor);
							}
						}
					}
					if (tSDGraph.numberOfEdges() > 0)
					{
						lock (tSDGraph.edges())
						{
							foreach (TSDEdge edge in tSDGraph.edges())
							{
								applyResults(edge, synoFenOutputTailor);
							}
						}
					}
					// An intergraph edge is applied only in the graph that is its transform graph.
					// Each edge has one such graph, so it is applied once per pass over all
					// graphs.
					List list = tSDGraph.getOwnerGraphManager().intergraphEdges();
					if (!list.isEmpty())
					{
						lock (list)
						{
							foreach (TSDEdge tSDEdge in list)
							{
								if (tSDEdge.getTransformGraph() == tSDGraph)
								{
									applyResults(tSDEdge, synoFenOutputTailor);
								}
							}
						}
					}
					// Bounds are recomputed only after all nodes, edges and labels have moved.
					tSDGraph.updateBounds(true);
				}
				finally
				{
					tSDGraphManager.getEventManager().setFireEvents(firingEvents);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void collectResults(TSDGraph tSDGraph, TSServiceOutputData tSServiceOutputData)
		{
			// Reads the graph's nodes, edges, and the intergraph edges whose transform graph is
			// this graph, into the given output data.
			SynoFenOutputTailor synoFenOutputTailor = new SynoFenOutputTailor(tSServiceOutputData);
			if (tSDGraph.numberOfNodes() > 0)
			{
				foreach (TSDNode node in tSDGraph.nodes())
				{
					collectResults(node, synoFenOutputTailor);
				}
			}
			if (tSDGraph.numberOfEdges() > 0)
			{
				foreach (TSDEdge edge in tSDGraph.edges())
				{
					collectResults(edge, synoFenOutputTailor);
				}
			}
			List list = tSDGraph.getOwnerGraphManager().intergraphEdges();
			if (!list.isEmpty())
			{
				foreach (TSEdge item in list)
				{
					TSDEdge tSDEdge = (TSDEdge)item;
					if (tSDEdge.getTransformGraph() == tSDGraph)
					{
						collectResults(tSDEdge, synoFenOutputTailor);
					}
				}
			}
			// Margins are recorded only when the graph has a tailor; applyResults on an expanded
			// node reads them back for its nested graph.
			PrinoVanTailor tailor = tSDGraph.getTailor();
			if (tailor != null)
			{
				synoFenOutputTailor.setLeftGraphMargin(tSDGraph, tailor.getLeftMargin());
				synoFenOutputTailor.setRightGraphMargin(tSDGraph, tailor.getRightMargin());
				synoFenOutputTailor.setBottomGraphMargin(tSDGraph, tailor.getBottomMargin());
				synoFenOutputTailor.setTopGraphMargin(tSDGraph, tailor.getTopMargin());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyResults(TSDNode tSDNode, SynoFenOutputTailor synoFenOutputTailor)
		{
			// An expanded node takes its size from its nested graph: the nested graph's margins
			// are set and the nesting manager updates the node from the nested bounds. A collapsed
			// node takes its stored size directly.
			if (tSDNode.isExpanded())
			{
				TSDGraph nestedGraph = TSNestingManager.getNestedGraph(tSDNode);
				PrinoVanTailor tailor = nestedGraph.getTailor();
				tailor.setLeftMarginInternal(synoFenOutputTailor.getLeftGraphMargin(nestedGraph));
				tailor.setRightMarginInternal(synoFenOutputTailor.getRightGraphMargin(nestedGraph));
				tailor.setBottomMarginInternal(synoFenOutputTailor.getBottomGraphMargin(nestedGraph));
				tailor.setTopMarginInternal(synoFenOutputTailor.getTopGraphMargin(nestedGraph));
				TSNestingManager tSNestingManager = TSNestingManager.getManager((TSDGraphManager)nestedGraph.getOwnerGraphManager());
				tSNestingManager.updateOnNestedGraphBoundsChange(tSDNode);
			}
			else
			{
				tSDNode.setLocalSizeInternal(synoFenOutputTailor.getSize(tSDNode));
			}
			// A node with no center in the output keeps its current position.
			TSConstPoint center = synoFenOutputTailor.getCenter(tSDNode);
			if (center != null)
			{
				tSDNode.setLocalCenter(center);
			}
			if (tSDNode.numberOfConnectors() > 0)
			{
				foreach (TSConnector item in tSDNode.connectors())
				{
					applyResults(item, synoFenOutputTailor);
				}
			}
			if (tSDNode.numberOfLabels() <= 0)
			{
				return;
			}
			foreach (TSLabel item2 in tSDNode.labels())
			{
				applyResults(item2, synoFenOutputTailor);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyResults(TSLabel tSLabel, SynoFenOutputTailor synoFenOutputTailor)
		{
			TSConstPoint center = synoFenOutputTailor.getCenter(tSLabel);
			if (center != null)
			{
				// For a fixed edge label, the distance from source and the offset are saved before
				// the center is set and then restored. If restoring them moves the center more
				// than one unit away, the output center is set again. Example: output center
				// (10,10), restored position (10,12): squared distance 4 > 1, so the center
				// returns to (10,10).
				if (tSLabel is TSEdgeLabel && labelingInputTailor.getFixed(tSLabel))
				{
					TSEdgeLabel tSEdgeLabel = (TSEdgeLabel)tSLabel;
					double distanceFromSource = tSEdgeLabel.getDistanceFromSource();
					TSConstSize localOffset = tSEdgeLabel.getLocalOffset();
					tSEdgeLabel.setLocalCenter(center);
					tSEdgeLabel.setDistanceFromSource(distanceFromSource);
					tSEdgeLabel.setLocalOffset(localOffset);
					TSConstPoint localCenter = tSEdgeLabel.getLocalCenter();
					if (localCenter.distanceSquared(center) > 1f)
					{
						tSEdgeLabel.setLocalCenter(center);
					}
				}
				else
				{
					// Every other label simply takes the output center.
					tSLabel.setLocalCenter(center);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void collectResults(TSConnector tSConnector, SynoFenOutputTailor synoFenOutputTailor)
		{
			// Connector centers are recorded without regard to movability; that is checked only
			// when applying.
			synoFenOutputTailor.setCenter(tSConnector, tSConnector.getLocalCenter());
			if (tSConnector.numberOfLabels() > 0)
			{
				foreach (TSLabel label in tSConnector.labels())
				{
					collectResults(label, synoFenOutputTailor);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void collectResults(TSDEdge tSDEdge, SynoFenOutputTailor synoFenOutputTailor)
		{
			// Only a calculated clipping is recorded, using the edge's current local source or
			// target point.
			TSClippingOffset sourceClipping = tSDEdge.getSourceClipping();
			if (sourceClipping != null && sourceClipping.isCalculated())
			{
				synoFenOutputTailor.setSourceClippingPoint(tSDEdge, new TSConstPoint(tSDEdge.getLocalSourcePoint()));
				synoFenOutputTailor.setCalculatedSourceClippingPoint(tSDEdge, true);
			}
			sourceClipping = tSDEdge.getTargetClipping();
			if (sourceClipping != null && sourceClipping.isCalculated())
			{
				synoFenOutputTailor.setTargetClippingPoint(tSDEdge, new TSConstPoint(tSDEdge.getLocalTargetPoint()));
				synoFenOutputTailor.setCalculatedTargetClippingPoint(tSDEdge, true);
			}
			int pathEdgeCount = tSDEdge.numberOfPathEdges();
			// The list is sized by the path edge count. It is stored even when empty, so applying
			// it later adds no bends.
			TSArrayList tSArrayList = new TSArrayList(pathEdgeCount);
			if (pathEdgeCount > 0)
			{
				Iterator iterator = tSDEdge.bendIterator();
				while (iterator.hasNext())
				{
					tSArrayList.add(((TSPNode)iterator.next()).getLocalCenter());
				}
			}
			synoFenOutputTailor.setBendPoints(tSDEdge, tSArrayList);
			if (tSDEdge.labels().isEmpty())
			{
				return;
			}
			foreach (TSLabel label in tSDEdge.labels())
			{
				collectResults(label, synoFenOutputTailor);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void collectResults(TSDNode tSDNode, SynoFenOutputTailor synoFenOutputTailor)
		{
			// Size is recorded for every node, but apply uses it only for collapsed nodes.
			synoFenOutputTailor.setCenter(tSDNode, tSDNode.getLocalCenter());
			synoFenOutputTailor.setSize(tSDNode, tSDNode.getLocalSize());
			if (tSDNode.numberOfConnectors() > 0)
			{
				foreach (TSConnector item in tSDNode.connectors())
				{
					collectResults(item, synoFenOutputTailor);
				}
			}
			if (tSDNode.numberOfLabels() <= 0)
			{
				return;
			}
			foreach (TSLabel item2 in tSDNode.labels())
			{
				collectResults(item2, synoFenOutputTailor);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void collectResults(TSLabel tSLabel, SynoFenOutputTailor synoFenOutputTailor)
		{
			// Only the center of a label is recorded.
			synoFenOutputTailor.setCenter(tSLabel, tSLabel.getLocalCenter());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireAllFinishedEvents(TSDGraphManager tSDGraphManager, TSServiceInputData tSServiceInputData, TSServiceOutputData tSServiceOutputData)
		{
			// Fires applied results, then post layout, then a global change; nothing fires if the
			// event manager is not firing.
			if (tSDGraphManager.getEventManager().isFiringEvents())
			{
				fireAppliedLayoutResults(tSDGraphManager, tSServiceInputData, tSServiceOutputData);
				firePostLayout(tSDGraphManager, tSServiceInputData, tSServiceOutputData);
				fireGlobalChangeEvent(tSDGraphManager);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void fireAppliedLayoutResults(TSDGraphManager tSDGraphManager, TSServiceInputData tSServiceInputData, TSServiceOutputData tSServiceOutputData)
		{
			if (tSDGraphManager.getEventManager().isFiringEvents())
			{
				// The applied results event uses type 4 and carries the manager and both data
				// objects.
				tSDGraphManager.getEventManager().fireEvent(new SynoFenEvent(4L, new SynoFenEventData(tSDGraphManager, tSServiceInputData, tSServiceOutputData)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void fireGlobalChangeEvent(TSDGraphManager tSDGraphManager)
		{
			if (tSDGraphManager.getEventManager().isFiringEvents())
			{
				// A drawing change event of type 16777216 with no graph or object data.
				tSDGraphManager.getEventManager().fireEvent(new TSDrawingChangeEvent(16777216L, new TSDrawingChangeEventData(tSDGraphManager, null, null)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void firePostLayout(TSDGraphManager tSDGraphManager, TSServiceInputData tSServiceInputData, TSServiceOutputData tSServiceOutputData)
		{
			if (tSDGraphManager.getEventManager().isFiringEvents())
			{
				// The post layout event uses type 8.
				tSDGraphManager.getEventManager().fireEvent(new SynoFenEvent(8L, new SynoFenEventData(tSDGraphManager, tSServiceInputData, tSServiceOutputData)));
			}
		}

		protected internal virtual TSServiceOutputData getServiceOutputData()
		{
			return serviceOutputData;
		}

		protected internal virtual void setServiceOutputData(TSServiceOutputData tSServiceOutputData)
		{
			serviceOutputData = tSServiceOutputData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSApplyLayoutResults()
			: base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void apply(TSServiceInputData tSServiceInputData, TSServiceOutputData tSServiceOutputData)
		{
			// The graph manager comes from the input data; if it is null, nothing is applied,
			// though the fields are still set.
			TSDGraphManager tSDGraphManager = (TSDGraphManager)tSServiceInputData.getValue(null, "all:all:none:graphManager");
			setServiceOutputData(tSServiceOutputData);
			generalInputTailor = new TSGeneralLayoutInputTailor(tSServiceInputData);
			labelingInputTailor = new TSLabelingInputTailor(tSServiceInputData);
			operation = tSServiceInputData.getValueAsInteger(null, "all:all:none:operation");
			if (tSDGraphManager != null)
			{
				lock (tSDGraphManager.getEventManager())
				{
					bool firingEvents = tSDGraphManager.getEventManager().isFiringEvents();
					try
					{
						tSDGraphManager.getEventManager().setFireEvents(false);
						// Geometry change notification and bounds updating are turned off while
						// results are written, and turned back on after the outer bounds update.
						tSDGraphManager.setGeometryChangeNotified(false);
						tSDGraphManager.setBoundsUpdatingEnabled(false);
						// If the anchor graph is nested in a node, that node's center is saved
						// here and restored after applying, so the results do not move it.
						TSDNode tSDNode = TSNestingManager.nestedWithinNode(tSDGraphManager.getAnchorGraph());
						TSConstPoint tSConstPoint = (tSDNode == null) ? null : tSDNode.getLocalCenter();
						if (tSDGraphManager.getAnchorGraph() != null)
						{
							TSArrayList tSArrayList = new TSArrayList();
							tSArrayList.add(tSDGraphManager.getAnchorGraph());
							TSNestingManager.buildAllNestedGraphList(tSDGraphManager.getAnchorGraph(), tSArrayList, false);
							// The list starts with the anchor graph and is walked backward, so the
							// anchor graph is processed last.
							ListIterator listIterator = tSArrayList.listIterator(tSArrayList.size());
							while (listIterator.hasPrevious())
							{
								applyResults((TSDGraph)listIterator.previous());
							}
						}
						if (tSDNode != null)
						{
							tSDNode.setLocalCenter(tSConstPoint);
						}
						// Each enclosing graph, going outward from the anchor graph, recomputes
						// its bounds to fit the new geometry.
						TSDGraph outerGraph = TSNestingManager.nestedWithinGraph(tSDGraphManager.getAnchorGraph());
						while (outerGraph != null)
						{
							outerGraph.updateBounds();
							outerGraph = TSNestingManager.nestedWithinGraph(outerGraph);
						}
						tSDGraphManager.setGeometryChangeNotified(true);
						tSDGraphManager.setBoundsUpdatingEnabled(true);
						// Unless the operation is 1002, each constraint takes its fulfilled flag
						// from the output.
						if (operation != 1002)
						{
							TSConstraintManager constraintManager = (TSConstraintManager)tSServiceInputData.getValue(tSDGraphManager, "all:all:graphManager:constraintManager");
							SynoFenOutputTailor outputTailor = new SynoFenOutputTailor(tSServiceOutputData);
							if (constraintManager != null)
							{
								foreach (TSConstraint item in constraintManager.getConstraints())
								{
									item.setFulfilled(outputTailor.getFulfilled(item));
								}
							}
						}
					}
					finally
					{
						tSDGraphManager.getEventManager().setFireEvents(firingEvents);
						// Finished events fire after firing is restored, so they are sent only if
						// events were on before apply.
						fireAllFinishedEvents(tSDGraphManager, tSServiceInputData, tSServiceOutputData);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSServiceOutputData generateOutputData(TSDGraphManager tSDGraphManager, TSServiceInputData tSServiceInputData)
		{
			TSServiceOutputData outputData;
			if (tSDGraphManager != null)
			{
				// The capacity counts one entry per label, graph and node, and four per edge.
				// Example: 3 labels, 1 graph, 5 nodes and 4 edges give 3+1+5+16 = 25.
				int labelCount = tSDGraphManager.numberOfConnectorLabels() + tSDGraphManager.numberOfEdgeLabels() + tSDGraphManager.numberOfNodeLabels();
				outputData = new TSServiceOutputData(labelCount + tSDGraphManager.numberOfGraphs() + tSDGraphManager.numberOfNodes() + tSDGraphManager.numberOfEdges() * 4);
				if (tSDGraphManager.getAnchorGraph() != null)
				{
					TSArrayList tSArrayList = new TSArrayList();
					tSArrayList.add(tSDGraphManager.getAnchorGraph());
					// Graphs are collected in the same backward order that apply uses.
					TSNestingManager.buildAllNestedGraphList(tSDGraphManager.getAnchorGraph(), tSArrayList, false);
					ListIterator listIterator = tSArrayList.listIterator(tSArrayList.size());
					while (listIterator.hasPrevious())
					{
						collectResults((TSDGraph)listIterator.previous(), outputData);
					}
				}
				// The fulfilled flag of every constraint is recorded, for apply to restore.
				TSConstraintManager constraintManager = (TSConstraintManager)tSServiceInputData.getValue(tSDGraphManager, "all:all:graphManager:constraintManager");
				if (constraintManager != null)
				{
					SynoFenOutputTailor outputTailor = new SynoFenOutputTailor(outputData);
					foreach (TSConstraint item in constraintManager.getConstraints())
					{
						outputTailor.setFulfilled(item, item.isFulfilled());
					}
				}
			}
			else
			{
				// With no graph manager there is nothing to collect, so null is returned.
				outputData = null;
			}
			return outputData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSServiceOutputData generateOutputData(TSDGraph tSDGraph)
		{
			TSServiceOutputData outputData;
			if (tSDGraph != null)
			{
				// Covers only the given graph, with default capacity; nested graphs and
				// constraints are not included.
				outputData = new TSServiceOutputData();
				collectResults(tSDGraph, outputData);
			}
			else
			{
				outputData = null;
			}
			return outputData;
		}
	}
}
