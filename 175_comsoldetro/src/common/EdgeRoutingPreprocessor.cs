/*
 * Splits each given edge whose endpoints sit inside nested graphs into a chain of shorter edges
 * joined by 1x1 dummy nodes, and can later tear those chains down again. Initialize runs
 * SplitCurrentEdge on every edge. SplitCurrentEdge climbs from each endpoint's graph toward the
 * edge's transform graph. At each level it clips the edge's polyline to the enclosing node's
 * bounds and places a dummy node and a matching connector at the crossing point. The resulting
 * paths, dummy nodes, per-graph boundary edges and dummy-to-connector links are kept in maps that
 * the getters expose. Labels of each split edge are copied onto its pieces, and RemoveRoutedEdges
 * discards the pieces, added connectors and dummies.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Runtime;

using com.soldetro.util;

using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing.complexity;



namespace com.soldetro.common
{
	/// <summary>
	/// Holds the results of the last Initialize call. Before Initialize runs, the getters return
	/// empty or null results, and most maps are cleared again by the next call.
	/// </summary>
	public class EdgeRoutingPreprocessor : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRoutingPreprocessor()
		{
			this.edges = new NodeList();
			this.dummyNodes = new NodeSet();
			this.edgePaths = new TSHashMap();
			this.clippingFailed = false;
			this.dummyNodesByGraph = new TSHashMap();
			this.currentEdge = null;
			this.originalEdgeByDummy = new TSHashMap();
			this.connectorByDummy = new TSHashMap();
			this.outgoingEdgesByGraph = new TSHashMap();
			this.incomingEdgesByGraph = new TSHashMap();
			this.graphByEdge = new TSHashMap();
			this.newLabels = new NodeList();
			this.spareEdges = new NodeList();
			this.labelMap = new TSHashMap();
			this.dummyConnectors = new NodeSet();
		}

		/// <summary>
		/// Starts as the edges passed to Initialize; afterwards it holds only those that
		/// SplitCurrentEdge actually split.
		/// </summary>
		private java.util.List edges = null;

		private com.soldetro.service.layout.SynoFenInputTailor layoutTailor = null;

		private com.soldetro.service.layout.TSLabelingInputTailor labelingTailor = null;

		private com.soldetro.service.layout.TSHierarchicalLayoutInputTailor hierarchicalTailor = null;

		private com.soldetro.service.layout.TSRoutingInputTailor routingTailor = null;

		/// <summary>
		/// Every dummy created by AddDummyNode; IsDummyNode and RemoveRoutedEdges use it to tell
		/// dummies from real nodes.
		/// </summary>
		private java.util.Set dummyNodes = null;

		/// <summary>
		/// Maps each split original edge to its ordered pieces, from the piece at the original
		/// source to the piece at the original target.
		/// </summary>
		private java.util.Map edgePaths = null;

		/// <summary>
		/// Set by ClipPointsToRect when a clip cannot be made; while it is true, later clips return
		/// null and no further piece of the current edge is rerouted. Reset at the start of each
		/// SplitCurrentEdge.
		/// </summary>
		private bool clippingFailed;

		private java.util.Map dummyNodesByGraph = null;

		/// <summary>
		/// Edge being split; AddDummyNode records it as the original edge of each dummy it creates.
		/// </summary>
		private com.soldetro.drawing.TSDEdge currentEdge = null;

		private java.util.Map originalEdgeByDummy = null;

		/// <summary>
		/// Links each dummy to the connector on its enclosing node that sits at the same boundary
		/// point; filled by MapDummyConnectors.
		/// </summary>
		private java.util.Map connectorByDummy = null;

		/// <summary>
		/// Maps a graph to the pieces whose source is a dummy in that graph; incomingEdgesByGraph
		/// holds the pieces whose target is one.
		/// </summary>
		private java.util.Map outgoingEdgesByGraph = null;

		private java.util.Map incomingEdgesByGraph = null;

		private java.util.Map graphByEdge = null;

		private java.util.List newLabels = null;

		private java.util.List spareEdges = null;

		/// <summary>
		/// Two-way map from each original label to its copy, and from each copy back to its
		/// original.
		/// </summary>
		private java.util.Map labelMap = null;

		/// <summary>
		/// Filled from connectorByDummy at the end of Initialize so that ContainsConnector can
		/// answer with a set lookup.
		/// </summary>
		private java.util.Set dummyConnectors = null;

		/// <summary>
		/// Per-axis distance below which ArePointsClose treats two points as equal.
		/// </summary>
		private const double Tolerance = 0.001;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool ContainsConnector(com.soldetro.drawing.TSConnector tsc)
		{
			return this.dummyConnectors.contains(tsc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetEdgePaths(com.soldetro.drawing.TSDEdge tsde)
		{
			return (java.util.List)this.edgePaths.get(tsde);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetDummyNodes(com.soldetro.drawing.TSDGraph tsdg)
		{
			// A graph without dummies gets the shared immutable empty list, so callers must not
			// add to the result.
			java.util.List list = (java.util.List)this.dummyNodesByGraph.get(tsdg);

			if (list == null)
			{
				list = java.util.Collections.EMPTY_LIST;
			}

			return list;
		}

		/// <summary>
		/// Order matters here. The tailors are built before splitting because SplitCurrentEdge
		/// reads layout styles and attachment sides. AssignLabels runs only after every edge is
		/// split, since it needs each edge's path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Initialize(java.util.List l, com.soldetro.service.TSServiceInputData tssid)
		{
			this.edges = new NodeList(l);
			this.layoutTailor = new com.soldetro.service.layout.SynoFenInputTailor(tssid);
			this.routingTailor = new com.soldetro.service.layout.TSRoutingInputTailor(tssid);
			this.dummyNodes.clear();
			this.edgePaths.clear();
			this.dummyNodesByGraph.clear();
			this.connectorByDummy.clear();
			this.outgoingEdgesByGraph.clear();
			this.incomingEdgesByGraph.clear();
			this.graphByEdge.clear();
			// originalEdgeByDummy, newLabels and labelMap are not cleared here, so they keep
			// entries from earlier calls.
			this.dummyConnectors.clear();

			java.util.Iterator it = this.edges.iterator();

			while (it.hasNext())
			{
				this.currentEdge = (TSDEdge)it.next();

				// An edge that needed no split is dropped, so every edge left in the list has a
				// path in edgePaths.
				if (!this.SplitCurrentEdge())
				{
					it.remove();
				}
			}

			this.AssignLabels();
			this.dummyConnectors.addAll(this.connectorByDummy.values());
		}

		public virtual java.util.List GetEdges()
		{
			return this.edges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraph GetEdgeGraph(com.soldetro.drawing.TSDEdge tsde)
		{
			return (TSDGraph)this.graphByEdge.get(tsde);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetOutgoingEdges(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.List list = (java.util.List)this.outgoingEdgesByGraph.get(tsdg);

			if (list == null)
			{
				return java.util.Collections.EMPTY_LIST;
			}
			
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RemoveRoutedEdges()
		{
			java.util.Iterator it = this.edges.iterator();

			while (it.hasNext())
			{
				TSDEdge tsde = (TSDEdge)it.next();
				bool isFirstPiece = true;

				java.util.Iterator edgePathIterator = this.GetEdgePaths(tsde).iterator();

				while (edgePathIterator.hasNext())
				{
					TSDEdge tsde2 = (TSDEdge)edgePathIterator.next();
					TSDNode tsdn = (TSDNode)tsde2.getSourceNode();
					TSDNode tsdn2 = (TSDNode)tsde2.getTargetNode();
					TSConnector tsc = tsde2.getSourceConnector();
					TSConnector tsc2 = tsde2.getTargetConnector();

					// Skipped on the first piece, whose source connector is the original edge's.
					if (!isFirstPiece && tsc != null)
					{
						tsdn.discard(tsc);
					}

					// Skipped on the last piece, whose target connector is the original edge's.
					if (edgePathIterator.hasNext() && tsc2 != null)
					{
						tsdn2.discard(tsc2);
					}


					tsde2.getOwnerGraphManager().discard(tsde2);

					if (this.IsDummyNode(tsdn))
					{
						tsdn.getOwnerGraph().discard(tsdn);
					}

					if (this.IsDummyNode(tsdn2))
					{
						tsdn2.getOwnerGraph().discard(tsdn2);
					}

					isFirstPiece = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetIncomingEdges(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.List list = (java.util.List)this.incomingEdgesByGraph.get(tsdg);

			if (list == null)
			{
				return java.util.Collections.EMPTY_LIST;
			}
			
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.TSConnector GetConnectorOf(com.soldetro.drawing.TSDNode tsdn)
		{
			return (com.soldetro.drawing.TSConnector)this.connectorByDummy.get(tsdn);
		}

		public virtual java.util.List GetNewLabels()
		{
			return this.newLabels;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RemoveDummyNodes(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.Iterator it = this.GetDummyNodes(tsdg).iterator();
			
			while (it.hasNext())
			{
				tsdg.remove((com.soldetro.drawing.TSDNode)it.next());
			}
		}

		public virtual java.util.Map GetLabelMap()
		{
			return this.labelMap;
		}

		public virtual java.util.List GetSpareEdges()
		{
			return this.spareEdges;
		}

		/// <summary>
		/// Builds the labeling and hierarchical tailors from the layout tailor's input data, so
		/// layoutTailor must already be set by Initialize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AssignLabels()
		{
			this.labelingTailor = new com.soldetro.service.layout.TSLabelingInputTailor(this.layoutTailor.getInputData());
			this.hierarchicalTailor = new com.soldetro.service.layout.TSHierarchicalLayoutInputTailor(this.layoutTailor.getInputData());

			java.util.Iterator it = this.edges.iterator();

			while (it.hasNext())
			{
				TSDEdge tsde = (TSDEdge)it.next();
				this.DistributeLabels(tsde);
			}
		}

		/// <summary>
		/// Moves the leading points that lie inside the rectangle into a new list, then closes that
		/// list with the point where the polyline leaves the rectangle. That crossing point is also
		/// pushed back onto the front of the remaining polyline, so the next, outer clip starts
		/// exactly on the boundary. If no point or every point is inside, clippingFailed is set and
		/// null is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.util.List ClipPointsToRect(EdgeList linkedlist, TSConstRect tscrect)
		{
			java.util.List list = null;
			
			if (!this.clippingFailed)
			{
				list = new NodeList();

				while (!linkedlist.isEmpty() && tscrect.contains((TSConstPoint)linkedlist.getFirst()))
				{
					list.add(linkedlist.removeFirst());
				}

				if (linkedlist.isEmpty() || list.isEmpty())
				{
					list = null;
					this.clippingFailed = true;
				}
				else
				{
					TSConstPoint tscp = (TSConstPoint)list.get(list.size() - 1);
					TSConstPoint tscp2 = (TSConstPoint)linkedlist.getFirst();
					TSConstPoint tscp3 = tscrect.intersection(tscp, tscp2);

					linkedlist.addFirst(tscp3);

					// The crossing is appended when it differs from the last inside point, or when
					// the list holds only one point, so the piece always gets two ends.
					if (!tscp3.equals(tscp) || (list.size() < 2))
					{
						list.add(tscp3.clone());
					}
				}
			}

			return list;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CopyLabel(com.soldetro.drawing.TSDEdge tsde, com.soldetro.drawing.TSEdgeLabel tsel)
		{
			com.soldetro.drawing.TSEdgeLabel tsel2 = tsde.addLabel();
			
			this.labelMap.put(tsel, tsel2);
			this.labelMap.put(tsel2, tsel);
			this.newLabels.add(tsel2);
			tsel2.setBounds(tsel.getBounds());
			this.labelingTailor.setAssociation(tsel2, this.labelingTailor.getAssociation(tsel));
			this.labelingTailor.setFixed(tsel2, this.labelingTailor.getFixed(tsel));
			this.labelingTailor.setRegion(tsel2, this.labelingTailor.getRegion(tsel));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsDummyNode(com.soldetro.drawing.TSDNode tsdn)
		{
			return this.dummyNodes.contains(tsdn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.TSDEdge AddEdge(com.soldetro.drawing.TSDNode tsdn, com.soldetro.drawing.TSDNode tsdn2, com.soldetro.drawing.TSConnector tsc, com.soldetro.drawing.TSConnector tsc2)
		{
			// Made through the source node's graph manager; callers pass null for the connector at
			// a dummy end.
			TSDEdge tsde = (TSDEdge)tsdn.getOwnerGraphManager().addEdge(tsdn, tsdn2);

			tsde.setSourceConnector(tsc);
			tsde.setTargetConnector(tsc2);
			
			return tsde;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Boolean ArePointsClose(TSConstPoint tscp, TSConstPoint tscp2)
		{
			// Both axes must differ by less than Tolerance; for example, (0, 0) and (0.0005,
			// 0.002) are not close because y differs by 0.002.
			return (Math.Abs(tscp.getX() - tscp2.getX()) < Tolerance && Math.Abs(tscp.getY() - tscp2.getY()) < Tolerance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterBoundaryEdges(java.util.List list)
		{
			java.util.Iterator it = list.iterator();
			
			while (it.hasNext())
			{
				TSDEdge tsde = (TSDEdge)it.next();

				if (this.IsDummyNode((TSDNode)tsde.getSourceNode()))
				{
					TSDGraph sourceGraph = (TSDGraph)tsde.getSourceNode().getOwnerGraph();
					java.util.List outgoingEdges = (java.util.List)this.outgoingEdgesByGraph.get(sourceGraph);
					
					if (outgoingEdges == null)
					{
						outgoingEdges = new NodeList();
						this.outgoingEdgesByGraph.put(sourceGraph, outgoingEdges);
					}

					outgoingEdges.add(tsde);
				}
				
				if (!this.IsDummyNode((TSDNode)tsde.getTargetNode()))
				{
					continue;
				}
				
				TSDGraph targetGraph = (TSDGraph)tsde.getTargetNode().getOwnerGraph();
				java.util.List incomingEdges = (java.util.List)this.incomingEdgesByGraph.get(targetGraph);
					
				if (incomingEdges == null)
				{
					incomingEdges = new NodeList();
					this.incomingEdgesByGraph.put(targetGraph, incomingEdges);
				}
					
				incomingEdges.add(tsde);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MapDummyConnectors(java.util.List list)
		{
			TSDEdge tsde = null;
			java.util.Iterator it = list.iterator();
			
			while (it.hasNext())
			{
				TSDEdge tsde2 = (TSDEdge)it.next();
				
				if (this.IsDummyNode((TSDNode)tsde2.getSourceNode()))
				{
					this.connectorByDummy.put(tsde2.getSourceNode(), tsde.getTargetConnector());
				}
				
				if (tsde != null && this.IsDummyNode((TSDNode)tsde.getTargetNode()))
				{
					this.connectorByDummy.put(tsde.getTargetNode(), tsde2.getSourceConnector());
				}

				tsde = tsde2;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DistributeLabels(com.soldetro.drawing.TSDEdge tsde)
		{
			java.util.List list = this.GetEdgePaths(tsde);

			java.util.Iterator it = tsde.labels().iterator();

			while (it.hasNext())
			{
				TSEdgeLabel tsel = (TSEdgeLabel)it.next();
				int association = this.labelingTailor.getAssociation(tsel);
				TSDEdge tsde2;
				
				if (association == 0)
				{
					tsde2 = (TSDEdge)list.get(0);
				}
				else if (association == 2)
				{
					tsde2 = (TSDEdge)list.get(list.size() - 1);
				}
				else
				{
					tsde2 = (TSDEdge)list.get((list.size() - 1) / 2);
				}
				
				this.CopyLabel(tsde2, tsel);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RemoveDuplicatePoints(java.util.List list)
		{
			NodeList arrayList = new NodeList(list);

			TSConstPoint tscp = null;

			java.util.Iterator it = arrayList.iterator();

			while (it.hasNext())
			{
				TSConstPoint tscp2 = (TSConstPoint)it.next();
				
				if (tscp != null && it.hasNext() && this.ArePointsClose(tscp, tscp2))
				{
					it.remove();
					
					continue;
				}
				
				tscp = tscp2;
			}

			TSConstPoint tscp4 = null;

			java.util.ListIterator listIterator = arrayList.listIterator(arrayList.size());
			
			while (listIterator.hasPrevious())
			{
				TSConstPoint tscp3 = (TSConstPoint)listIterator.previous();
				
				if (tscp4 != null && listIterator.hasPrevious() && this.ArePointsClose(tscp4, tscp3))
				{
					listIterator.remove();
					
					continue;
				}
				
				tscp4 = tscp3;
			}

			list.clear();
			list.addAll(arrayList);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Boolean SplitCurrentEdge()
		{
			this.clippingFailed = false;

			NodeList arrayList = new NodeList();

			arrayList.add(this.currentEdge.getSourcePoint());
			arrayList.addAll(this.currentEdge.bendPoints());
			arrayList.add(this.currentEdge.getTargetPoint());

			TSDNode tsdn = (TSDNode)this.currentEdge.getSourceNode();
			TSConnector tsc = this.currentEdge.getSourceConnector();
			TSDNode tsdn2 = (TSDNode)this.currentEdge.getTargetNode();
			TSConnector tsc2 = this.currentEdge.getTargetConnector();
			TSDGraph tsdg = (TSDGraph)this.currentEdge.getTransformGraph();
			
			NodeList arrayList2 = new NodeList();

			TSDGraph tsdg2 = (TSDGraph)tsdn.getOwnerGraph();

			// A level gets no dummy only when both it and the graph it is nested in have layout
			// style 2.
			while (tsdg2 != tsdg)
			{
				TSDGraph tsdg3 = TSNestingManager.nestedWithinGraph(tsdg2);
				
				if (this.layoutTailor.getLayoutStyle(tsdg2) != 2 || this.layoutTailor.getLayoutStyle(tsdg3) != 2)
				{
					TSDNode tsdn3 = TSNestingManager.nestedWithinNode(tsdg2);
					// The new piece ends at the dummy inside the nested graph. The path then
					// continues from the node that owns that graph, through a fresh connector.
					TSDNode tsdn4 = this.AddDummyNode(tsdg2);
					
					TSDEdge tsde = this.AddEdge(tsdn, tsdn4, tsc, null);
					
					arrayList2.add(tsde);

					tsdn = tsdn3;
					tsc = tsdn.addConnector();

					// The part of the polyline inside the owning node becomes this piece's route.
					// Its last point, the boundary crossing, places both the dummy and the new
					// connector.
					java.util.List list = this.ClipPointsToRect(arrayList, tsdn3.getBounds());
					
					if (!this.clippingFailed)
					{
						this.RemoveDuplicatePoints(list);
						
						TSConstPoint tscp = (TSConstPoint)list.get(list.size() - 1);
						
						tsdn4.setCenter(tscp);
						tsc.setCenter(tscp);
						
						// Only the interior points become bends; the first and last points are the
						// piece's ends.
						tsde.reroute(list.subList(1, list.size() - 1));
					}
				}
				
				tsdg2 = tsdg3;
			}
			
			NodeList arrayList3 = new NodeList();

			tsdg2 = (TSDGraph)tsdn2.getOwnerGraph();

			// Reversed so that the target-side clips consume the polyline from the target end.
			java.util.Collections.reverse(arrayList);

			while (tsdg2 != tsdg)
			{
				TSDGraph tsdg4 = TSNestingManager.nestedWithinGraph(tsdg2);
				
				if (this.layoutTailor.getLayoutStyle(tsdg2) != 2 || this.layoutTailor.getLayoutStyle(tsdg4) != 2)
				{
					TSDNode tsdn6 = TSNestingManager.nestedWithinNode(tsdg2);
					TSDNode tsdn5 = this.AddDummyNode(tsdg2);
					
					TSDEdge tsde2 = this.AddEdge(tsdn5, tsdn2, null, tsc2);
						
					arrayList3.add(tsde2);

					tsdn2 = tsdn6;
					tsc2 = tsdn2.addConnector();

					java.util.List clippedPoints = this.ClipPointsToRect(arrayList, tsdn6.getBounds());
					
					if (!this.clippingFailed)
					{
						// Turned back to run from the boundary toward the target, so the crossing
						// becomes the first point.
						java.util.Collections.reverse(clippedPoints);
						this.RemoveDuplicatePoints(clippedPoints);
						
						TSConstPoint tscp2 = (TSConstPoint)clippedPoints.get(0);
						
						tsdn5.setCenter(tscp2);
						tsc2.setCenter(tscp2);
						
						tsde2.reroute(clippedPoints.subList(1, clippedPoints.size() - 1));
					}
				}
				
				tsdg2 = tsdg4;
			}
			
			// Both are restored to source-to-target order: the polyline left over for the middle
			// piece, and the target-side pieces, which were collected innermost first.
			java.util.Collections.reverse(arrayList);
			java.util.Collections.reverse(arrayList3);
			
			int split = 0;
			
			// An endpoint that moved means at least one dummy was added on that side.
			if (tsdn != this.currentEdge.getSourceNode() || tsdn2 != this.currentEdge.getTargetNode())
			{
				// The middle piece joins the outermost nodes reached on each side and carries
				// whatever polyline the clips left.
				TSDEdge tsde3 = this.AddEdge(tsdn, tsdn2, tsc, tsc2);
						
				if (!this.clippingFailed)
				{
					this.RemoveDuplicatePoints(arrayList);
					tsde3.reroute(arrayList.subList(1, arrayList.size() - 1));
				}

				com.soldetro.util.TSArrayList arrayList4 = new TSArrayList(arrayList2);
				
				arrayList4.add(tsde3);
				arrayList4.addAll(arrayList3);
				
				TSDEdge tsde4 = (TSDEdge)arrayList4.get(0);
				TSDEdge tsde5 = (TSDEdge)arrayList4.get(arrayList4.size() - 1);
				
				// The original end clipping and attachment sides go to the outermost pieces, which
				// hold the original endpoints.
				tsde4.setSourceClipping(this.currentEdge.getSourceClipping());
				tsde5.setTargetClipping(this.currentEdge.getTargetClipping());

				this.routingTailor.setSourceAttachmentSide(tsde4, this.routingTailor.getSourceAttachmentSide(this.currentEdge));
				this.routingTailor.setTargetAttachmentSide(tsde5, this.routingTailor.getTargetAttachmentSide(this.currentEdge));
				
				this.edgePaths.put(this.currentEdge, arrayList4);
				
				this.MapDummyConnectors(arrayList4);
				this.RegisterBoundaryEdges(arrayList4);
				
				this.currentEdge.discardAllPathNodes();
				
				java.util.Iterator it = arrayList4.iterator();

				while (it.hasNext())
				{
					TSDEdge tsde6 = (TSDEdge)it.next();
					
					this.graphByEdge.put(tsde6, tsde6.getTransformGraph());
				}

				split = 1;
			}
			
			return split != 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.TSDNode AddDummyNode(com.soldetro.drawing.TSDGraph tsdg)
		{
			TSDNode tsdn = (TSDNode)tsdg.addNode();

			tsdn.setSize(1f, 1f);
			
			this.dummyNodes.add(tsdn);
			
			java.util.List list = (java.util.List)this.dummyNodesByGraph.get(tsdg);
			
			if (list == null)
			{
				list = new NodeList();
				this.dummyNodesByGraph.put(tsdg, list);
			}

			list.add(tsdn);
			
			this.originalEdgeByDummy.put(tsdn, this.currentEdge);

			return tsdn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.TSDEdge GetOriginalEdge(com.soldetro.drawing.TSDNode tsdn)
		{
			return (com.soldetro.drawing.TSDEdge)this.originalEdgeByDummy.get(tsdn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void InsertDummyNodes(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.Iterator it = this.GetDummyNodes(tsdg).iterator();
			
			while (it.hasNext())
			{
				tsdg.insert((TSDNode)it.next());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Boolean IsOrthogonallyRouted(com.soldetro.drawing.TSDGraph tsdg)
		{
			return (int)this.layoutTailor.getLayoutStyle(tsdg) == 2 || ((int)this.layoutTailor.getLayoutStyle(tsdg) == 1 && this.hierarchicalTailor.getOrthogonalRouting());
		}
	}
}
