/*
 * Moves drawing state between the nodes and edges of a graph and the copies that a GraphCopyMap
 * pairs with them. MapGraphElements pulls shape, geometry and connectors from each copy into the
 * graph's own elements, adding new connectors and recording which copy connector each one came
 * from. CopyGraph later pushes node, connector, label and bend geometry back onto the copies. Both
 * passes depend on the recorded connector pairs, so MapGraphElements must run before CopyGraph for
 * nodes that have connectors. The selected and marked connector sets must be set before mapping
 * for their new counterparts to be collected.
 */
using System;
namespace com.soldetro.common
{
	using TSDGraph = com.soldetro.drawing.TSDGraph;
	using TSDGraphManager = com.soldetro.drawing.TSDGraphManager;
	using TSConnector = com.soldetro.drawing.TSConnector;
	using TSDEdge = com.soldetro.drawing.TSDEdge;
	using TSEdgeLabel = com.soldetro.drawing.TSEdgeLabel;
	using TSDNode = com.soldetro.drawing.TSDNode;
	using TSNodeLabel = com.soldetro.drawing.TSNodeLabel;
	using TSPNode = com.soldetro.drawing.TSPNode;
	using TSPoint = com.soldetro.drawing.geometry.TSPoint;
	using TSServiceInterruptHelper = com.soldetro.util.TSServiceInterruptHelper;
	using TSHashMap = com.soldetro.util.TSHashMap;
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	using Map = java.util.Map;
	using Set = java.util.Set;
	
	public class DrawingStateCopier : java.lang.Object
	{
		
		private GraphCopyMap copyMap;
		
		private Set selectedConnectors;
		
		private Set markedConnectors;
		
		private Set selectedCopies;
		
		private Set markedCopies;

		/// <summary>
		/// Keys are connectors found on copy nodes, and values are the connectors that CopyNode
		/// added to the matching graph nodes; both directions of transfer look connectors up
		/// through it.
		/// </summary>
		private Map connectorCopies;
		private Map auxiliaryMap;
		public DrawingStateCopier(GraphCopyMap h)
		{
			
			// Empty defaults let CopyNode call contains before either setter has run; the setters
			// replace these sets rather than adding to them.
			this.selectedConnectors = java.util.Collections.EMPTY_SET;
			this.markedConnectors = java.util.Collections.EMPTY_SET;
			this.selectedCopies = new NodeSet();
			this.markedCopies = new NodeSet();
			this.connectorCopies = new TSHashMap();
			this.auxiliaryMap = new TSHashMap();
			this.copyMap = h;
		}

		/// <summary>
		/// Switches off event firing, geometry change notification and bounds updating on the map's
		/// graph manager and on every graph it lists. It then repeats this for the source and
		/// target graphs and their owner managers, which need not be the map's manager.
		/// </summary>
		public virtual void  DisableNotifications()
		{
			TSDGraphManager tsdgm = (TSDGraphManager) this.copyMap.GetGraphManager();
			((com.soldetro.util.events.TSBaseEventManager) tsdgm.getEventManager()).setFireEvents(false);
			tsdgm.setGeometryChangeNotified(false);
			tsdgm.setBoundsUpdatingEnabled(false);

			Iterator itr = tsdgm.graphs().iterator();
			TSDGraph dg;
			while (itr.hasNext())
			{
				dg = (TSDGraph) itr.next();
				dg.setGeometryChangeNotified(false);
			}
			
			TSDGraph og = (TSDGraph) this.copyMap.GetTargetGraph();
			og.setGeometryChangeNotified(false);
			tsdgm = (TSDGraphManager) og.getOwnerGraphManager();
			tsdgm.setBoundsUpdatingEnabled(false);

			dg = (TSDGraph) this.copyMap.GetSourceGraph();
			dg.setGeometryChangeNotified(false);
			tsdgm = (TSDGraphManager) dg.getOwnerGraphManager();
			tsdgm.setBoundsUpdatingEnabled(false);
		}

		/// <summary>
		/// Returns null for a connector that CopyNode has not paired.
		/// </summary>
		public virtual TSConnector GetConnectorCopy(TSConnector tsc)
		{
			return (TSConnector) this.connectorCopies.get(tsc);
		}

		/// <summary>
		/// Node geometry is applied before edge paths, so the copies' connectors are positioned
		/// before the edges at them are rebuilt.
		/// </summary>
		public virtual void  CopyGraph(TSDGraph tsdg)
		{
			TSServiceInterruptHelper.isInterrupted();
			
			ApplyNodeGeometries(tsdg);
			CopyEdgePaths(tsdg);
		}


		/// <summary>
		/// As with SetMarkedConnectors, a null set is stored as an empty set.
		/// </summary>
		public virtual void  SetSelectedConnectors(Set s)
		{
			this.selectedConnectors = s ?? java.util.Collections.EMPTY_SET;
		}

		public virtual Set GetSelectedCopies()
		{
			return this.selectedCopies;
		}
		
		/// <summary>
		/// Nodes are handled first because ConnectEdge finds edge ends through connectorCopies,
		/// which CopyNode fills. Calling this again adds another connector for each copy connector
		/// and replaces the earlier pairs.
		/// </summary>
		public virtual void  MapGraphElements(TSDGraph tsdg)
		{
			TSServiceInterruptHelper.isInterrupted();
			
			Iterator itr = tsdg.nodes().iterator();
			while (itr.hasNext())
			{
				TSDNode tsdn = (TSDNode) itr.next();
				TSDNode tsdn1 = (TSDNode) this.copyMap.GetNodeCopy(tsdn);
				
				CopyNode(tsdn, tsdn1);
			}

			itr = tsdg.edges().iterator();
			while (itr.hasNext())
			{
				TSDEdge tsde = (TSDEdge) itr.next();
				TSDEdge tsde1 = (TSDEdge) this.copyMap.GetEdgeCopy(tsde);
				
				ConnectEdge(tsde, tsde1);
			}
		}

		public virtual void  SetMarkedConnectors(Set s)
		{
			if (s == null)
			{
				s = java.util.Collections.EMPTY_SET;
			}
			this.markedConnectors = s;
		}

		public virtual Set GetMarkedCopies()
		{
			return this.markedCopies;
		}
		
		
		/// <summary>
		/// Passes the copy as the first argument, so the copy receives geometry from the graph's
		/// node.
		/// </summary>
		private void  ApplyNodeGeometries(TSDGraph tsdg)
		{
			Iterator itr = tsdg.nodes().iterator();
			while (itr.hasNext())
			{
				TSDNode tsdn = (TSDNode) itr.next();
				TSDNode tsdn2 = (TSDNode) this.copyMap.GetNodeCopy(tsdn);
				
				ApplyNodeGeometry(tsdn2, tsdn);
			}
		}
		
		/// <summary>
		/// Works only on elements directly in tsdg, and leaves the label pairs in the copy map
		/// untouched.
		/// </summary>
		public virtual void  ClearLabels(TSDGraph tsdg)
		{
			Iterator itr = tsdg.nodes().iterator();
			while (itr.hasNext())
			{
				TSDNode tsdn = (TSDNode) itr.next();
				tsdn.labels().clear();
			}
			
			itr = tsdg.edges().iterator();
			while (itr.hasNext())
			{
				TSDEdge tsde = (TSDEdge) itr.next();
				tsde.labels().clear();
			}
		}
		
		/// <summary>
		/// Label positions go from each label of tsde to its copy; labels with no recorded copy are
		/// skipped.
		/// </summary>
		private void  CopyEdgeLabels(TSDEdge tsde)
		{
			Iterator itr = tsde.labels().iterator();
			while (itr.hasNext())
			{
				TSEdgeLabel tsel1 = (TSEdgeLabel) itr.next();
				TSEdgeLabel tsel = this.copyMap.GetEdgeLabelCopy(tsel1);
				
				if (tsel != (Object) null)
				{
					tsel.setDistanceFromSource(tsel1.getDistanceFromSource());
					tsel.setLocalOffset(tsel1.getLocalOffsetX(), tsel1.getLocalOffsetY());
				}
			}
		}
		
		/// <summary>
		/// tsde is the graph edge and tsde2 its copy. An end is reattached only when the copy's
		/// connector there has a pair; otherwise tsde keeps its current connector. The path and
		/// clipping then flow from the copy to tsde.
		/// </summary>
		private void  ConnectEdge(TSDEdge tsde, TSDEdge tsde2)
		{
			TSConnector tsc = GetConnectorCopy(tsde2.getSourceConnector());
			TSConnector tsc2 = GetConnectorCopy(tsde2.getTargetConnector());
			
			if (tsc != (Object) null)
			{
				tsde.setSourceConnector(tsc);
			}
			if (tsc2 != (Object) null)
			{
				tsde.setTargetConnector(tsc2);
			}
			CopyEdgePath(tsde2, tsde);
		}
		
		/// <summary>
		/// tsdn receives its center and size from tsdn2. Each of tsdn's connectors takes its
		/// offsets from its pair in connectorCopies, and each of tsdn2's labels pushes its center
		/// to its copy, so every connector and label involved must already be paired.
		/// </summary>
		private void  ApplyNodeGeometry(TSDNode tsdn, TSDNode tsdn2)
		{
			tsdn.setLocalCenter(tsdn2.getLocalCenterX(), tsdn2.getLocalCenterY());
			tsdn.setLocalSizeInternal(tsdn2.getLocalWidth(), tsdn2.getLocalHeight());
			

			List list = tsdn.connectors();
			if (!list.isEmpty())
			{
				Iterator itr = list.iterator();
				while (itr.hasNext())
				{
					TSConnector tsc1 = (TSConnector) itr.next();
					TSConnector tsc = (TSConnector) GetConnectorCopy(tsc1);
					tsc1.setProportionalXOffset(tsc.getProportionalXOffset());
					tsc1.setProportionalYOffset(tsc.getProportionalYOffset());
					tsc1.setConstantXOffset(tsc.getConstantXOffset());
					tsc1.setConstantYOffset(tsc.getConstantYOffset());
				}
			}
			
			Iterator itr2 = tsdn2.labels().iterator();
			while (itr2.hasNext())
			{
				TSNodeLabel tsnl1 = (TSNodeLabel) itr2.next();
				TSNodeLabel tsnl = (TSNodeLabel) this.copyMap.GetNodeLabelCopy(tsnl1);
				tsnl.setLocalCenter(tsnl1.getLocalCenter());
			}
		}
		
		/// <summary>
		/// Makes tsde2's clipping and bends match tsde. Existing bends are dropped first so points
		/// are not added to an old path, then each bend center of tsde is read into one reused
		/// point and added to tsde2.
		/// </summary>
		private void  CopyEdgePath(TSDEdge tsde, TSDEdge tsde2)
		{
			tsde2.setSourceClipping(tsde.getSourceClipping());
			tsde2.setTargetClipping(tsde.getTargetClipping());
			tsde2.discardAllPathNodes();
			if (tsde.numberOfPathNodes() > 0)
			{
				TSPoint tsp = new TSPoint();
				Iterator itr = tsde.bendIterator();
				while (itr.hasNext())
				{
					TSPNode tspn = (TSPNode) itr.next();
					tspn.getLocalCenter(tsp);
					tsde2.addLocalPathNode(tsde2.getTargetEdge(), tsp);
				}
			}
			CopyEdgeLabels(tsde);
		}
		
		private void  CopyEdgePaths(TSDGraph tsdg)
		{
			Iterator itr = tsdg.edges().iterator();
			while (itr.hasNext())
			{
				TSDEdge tsde1 = (TSDEdge) itr.next();
				TSDEdge tsde = (TSDEdge) this.copyMap.GetEdgeCopy(tsde1);
				CopyEdgePath(tsde1, tsde);
			}
		}
		
		/// <summary>
		/// tsdn receives shape, center, size and original size from tsdn1, plus one new connector
		/// for each of tsdn1's connectors with the same shape, size and offsets. Each pair is
		/// recorded in connectorCopies, and a new connector joins selectedCopies or markedCopies
		/// when its source connector is in the selected or marked set.
		/// </summary>
		private void  CopyNode(TSDNode tsdn, TSDNode tsdn1)
		{
			tsdn.setShape(tsdn1.getShape());
			tsdn.setLocalCenter(tsdn1.getLocalCenterX(), tsdn1.getLocalCenterY());
			tsdn.setLocalSizeInternal(tsdn1.getLocalWidth(), tsdn1.getLocalHeight());
			tsdn.setLocalOriginalSize(tsdn1.getLocalOriginalSize());
			
			List list = tsdn1.connectors();
			if (!list.isEmpty())
			{
				Iterator itr2 = list.iterator();
				while (itr2.hasNext())
				{
					TSConnector tsc1 = (TSConnector) itr2.next();
					TSConnector tsc = tsdn.addConnector();
					this.connectorCopies.put(tsc1, tsc);
					tsc.setShape(tsc1.getShape());
					tsc.setLocalSize(tsc1.getLocalSize());
					tsc.setProportionalXOffset(tsc1.getProportionalXOffset());
					tsc.setProportionalYOffset(tsc1.getProportionalYOffset());
					tsc.setConstantXOffset(tsc1.getConstantXOffset());
					tsc.setConstantYOffset(tsc1.getConstantYOffset());

					if (this.selectedConnectors.contains(tsc1))
					{
						this.selectedCopies.add(tsc);
					}
					if (this.markedConnectors.contains(tsc1))
					{
						this.markedCopies.add(tsc);
					}
				}
			}
		}
	}
}
