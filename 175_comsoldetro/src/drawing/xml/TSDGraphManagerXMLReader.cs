/*
 * Reads a drawing graph manager from an XML DOM, adding drawing-specific steps around the generic
 * reading done by the base class. processDOMElement first checks feature licenses against the
 * document and loads shape resources. It then lets the base class build and register all objects,
 * and after that applies the "complexity" section in a fixed order: hidden objects, nesting
 * relations, meta edges, folders, then a label refresh. Finally it sets the anchor graph and
 * recomputes graph bounds and label positions. All of this happens only when the manager is a
 * TSDGraphManager; otherwise reading falls through to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.licensing;
using com.soldetro.service.layout;
using com.soldetro.util;
using com.soldetro.util.xml;

using org.w3c.dom;

using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.drawing.xml
{
	
	[Serializable]
    [SourceFile(null)]
    public class TSDGraphManagerXMLReader : PrinoVanManagerXMLReader
	{
		
		private const long serialVersionUID = 1L;

        /// <summary>
        /// Gives each label of every intergraph edge its own current local offset again, so
        /// whatever setLocalOffset does runs once more after hiding, nesting and folding have
        /// changed the graphs; edges without labels are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshIntergraphEdgeLabels()
		{
			java.util.Iterator iterator = getGraphManager().intergraphEdges().iterator();
			while (iterator.hasNext())
			{
				TSDEdge tSDEdge = (TSDEdge) iterator.next();
				if (tSDEdge.numberOfLabels() > 0)
				{
                    java.util.Iterator iterator2 = tSDEdge.labels().iterator();
					while (iterator2.hasNext())
					{
						TSEdgeLabel tSEdgeLabel = (TSEdgeLabel) iterator2.next();
						tSEdgeLabel.setLocalOffset(tSEdgeLabel.getLocalOffset());
					}
				}
			}
		}

        /// <summary>
        /// Returns true as soon as any node directly in the given graph has a child graph forest
        /// edge still in the pending list; nodes of deeper graphs are not inspected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasPendingNestingRelation(PrinoVan prinoVan, java.util.List list)
		{
			int num = 0;
            java.util.Iterator iterator = prinoVan.nodes().iterator();
			while (iterator.hasNext())
			{
				TSNode tSNode = (TSNode) iterator.next();
				if (list.contains(((PrinoVanMember) tSNode).getChildGraphForestEdge()))
				{
					num = 1;
					break;
				}
			}
			return num != 0;
		}

        /// <summary>
        /// Makes one pass over the pending relations and handles only those whose child graph holds
        /// no node with a relation of its own still pending, so inner graphs are settled before the
        /// graphs that contain them. For example, if node A's child graph contains node B, and B
        /// also has a pending relation, a pass skips A and handles B. A is then handled on a later
        /// pass, or later in the same pass if it comes after B in the list. Handled relations are
        /// removed from both the list and the map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessReadyNestingRelations(java.util.List list, java.util.Map map)
		{
			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
                TSDChildGraphForestEdge tSDChildGraphForestEdge = (TSDChildGraphForestEdge) iterator.next();
                TSDNode tSDNode = (TSDNode) tSDChildGraphForestEdge.getGraphMember();
				if (((PrinoVanMember) tSDNode).getChildGraph() != null && !HasPendingNestingRelation(((PrinoVanMember) tSDNode).getChildGraph(), list))
				{
					iterator.remove();
					Element element = (Element) map.get(tSDChildGraphForestEdge);
					map.remove(tSDChildGraphForestEdge);
					((TSDGraph) ((PrinoVanMember) tSDNode).getChildGraph()).updateBounds();
					Element element2 = base.findElement(element, "expanded");
					// A missing "expanded" element counts as collapsed.
					bool expanded = element2 != null && TSXMLUtilities.parseBooleanValue(element2);
					// Nesting margins are written both before and after the expand step, so the
					// values read from the file are the last ones set once processNestingRelation
					// has run.
					processNestingMargins(element, tSDNode);
					processNestingRelation(element, tSDNode);
					processNestingMargins(element, tSDNode);
					// Collapsed relations are still expanded first, so their calculated margins
					// get applied, and only then collapsed again.
					if (!expanded)
					{
						TSNestingManager.collapse(tSDNode);
					}
				}
				else if (((PrinoVanMember) tSDNode).getChildGraph() == null)
				{
					// A relation whose node has no child graph cannot be processed and is dropped.
					iterator.remove();
					map.remove(tSDChildGraphForestEdge);
				}
			}
		}

        /// <summary>
        /// Walks the direct children of the shapes element. Node type 1 is the DOM element node
        /// type, and only polygon, oval and rectangle shape elements are passed on. A null element
        /// does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessShapes(Element element)
		{
			if (element != null)
			{
				NodeList childNodes = element.getChildNodes();
				int i = 0;
				while (i < childNodes.getLength())
				{
					Node item = childNodes.item(i);
					if (item.getNodeType() == 1 && (item.getNodeName().Equals("polygonShape") || item.getNodeName().Equals("ovalShape") || item.getNodeName().Equals("rectangleShape")))
					{
						Element element2 = (Element) item;
						TSDXMLHelper.processShape(element2, this);
					}
					i++;
				}
			}
		}

        /// <summary>
        /// The complexity steps depend on each other's order, and the label refresh comes last.
        /// When there is no complexity element, none of this runs, including the refresh.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessComplexity(Element element)
		{
			if (element != null)
			{
				ProcessHiddenObjects(element);
				ProcessNestingRelations(element);
				ProcessMetaEdges(element);
				ProcessFolders(element);
				RefreshIntergraphEdgeLabels();
			}
		}

        /// <summary>
        /// Marks each node listed under "folders" as a folder node. An ID that does not resolve to
        /// an object aborts reading with TSObjectNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessFolders(Element element)
		{
			if (getGraphManager() is TSDGraphManager)
			{
				Element element2 = TSXMLUtilities.findElement(element, "folders");
				if (element2 != null)
				{
					java.util.Iterator iterator = TSXMLUtilities.getChildrenByName("folder", element2).iterator();
					while (iterator.hasNext())
					{
						Element element3 = (Element) iterator.next();
						string text = TSXMLHelper.parseID(element3);
						TSDNode tSDNode = (TSDNode) ((TSTopLevelXMLReader) this).getObject(text);
						if (tSDNode == null)
						{
							throw new TSObjectNotFoundException(text);
						}
						tSDNode.setFolderNode(true);
					}
				}
			}
		}

        /// <summary>
        /// Each failed feature license check is rethrown only if the document actually uses that
        /// feature. Hiding fails when hiddenObjects has children, and folding fails when folders
        /// has children. Nesting fails only when some nestingRelation is marked expanded, so a file
        /// whose nesting relations are all collapsed still loads without the nesting license.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws("com.soldetro.licensing.TSLicenseRuntimeException")]
        protected internal override void checkLicense(Element element)
		{
			base.checkLicense(element);
			Element element2 = TSXMLUtilities.findElement(element, "instances");
			if (element2 != null)
			{
				Element element3 = TSXMLUtilities.findElement(element2, "complexity");
				if (element3 != null && element3.hasChildNodes())
				{
					try
					{
						TSILicenseManager.checkLicenseException(TSInternalFeatures.HIDING);
					}
					catch (TSLicenseRuntimeException)
                    {
						Element element4 = TSXMLUtilities.findElement(element3, "hiddenObjects");
						if (element4 != null && element4.hasChildNodes())
						{
							// A bare throw rethrows the original license exception with its stack
							// trace intact.
							throw;
						}
                    }
					try
					{
						TSILicenseManager.checkLicenseException(TSInternalFeatures.FOLDING);
					}
					catch (TSLicenseRuntimeException)
                    {
						Element element4 = TSXMLUtilities.findElement(element3, "folders");
						if (element4 != null && element4.hasChildNodes())
						{
							throw;
						}
                    }
					try
					{
						TSILicenseManager.checkLicenseException(TSInternalFeatures.NESTING);
					}
					catch (TSLicenseRuntimeException)
                    {
						Element element4 = TSXMLUtilities.findElement(element3, "nestingRelations");
						if (element4 != null && element4.hasChildNodes())
						{
							java.util.Iterator iterator = TSXMLUtilities.getChildrenByName("nestingRelation", element4).iterator();
							while (iterator.hasNext())
							{
								Element element5 = (Element) iterator.next();
								bool flag = false;
								Element element6 = base.findElement(element5, "expanded");
								if (element6 != null)
								{
									flag = TSXMLUtilities.parseBooleanValue(element6);
								}
								if (flag)
								{
									throw;
								}
							}
						}
                    }
				}
			}
		}

        /// <summary>
        /// Groups the hidden objects by owner graph, keeping nodes and edges in separate maps, and
        /// then calls hide once per graph. Listed objects that are neither nodes nor edges are
        /// ignored, while IDs that do not resolve throw TSObjectNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessHiddenObjects(Element element)
		{
			java.util.Map hiddenNodesByGraph = new com.soldetro.util.TSHashMap(256);
			java.util.Map hiddenEdgesByGraph = new com.soldetro.util.TSHashMap(256);
			if (getGraphManager() is TSDGraphManager)
			{
				Element element2 = TSXMLUtilities.findElement(element, "hiddenObjects");
				java.util.Iterator iterator;
				if (element2 != null)
				{
					iterator = TSXMLUtilities.getChildrenByName("hidden", element2).iterator();
					while (iterator.hasNext())
					{
						Element element3 = (Element) iterator.next();
						string id = TSXMLHelper.parseID(element3);
						object obj = ((TSTopLevelXMLReader) this).getObject(id);
						if (obj == null)
						{
							throw new TSObjectNotFoundException(id);
						}
						PrinoVan prinoVan;
						java.util.Map targetMap;
						if (obj is TSDNode)
						{
							TSDNode tSDNode = (TSDNode) obj;
							prinoVan = tSDNode.getOwnerGraph();
							targetMap = hiddenNodesByGraph;
						}
						else if (obj is TSDEdge)
						{
							TSDEdge tSDEdge = (TSDEdge) obj;
							prinoVan = tSDEdge.getOwnerGraph();
							targetMap = hiddenEdgesByGraph;
						}
						else
						{
							prinoVan = null;
							targetMap = null;
						}
						if (targetMap != null && prinoVan != null)
						{
							java.util.List list = (java.util.List) targetMap.get(prinoVan);
							if (list == null)
							{
								list = new com.soldetro.common.NodeList();
								targetMap.put(prinoVan, list);
							}
							list.add(obj);
						}
					}
				}
				// For each graph with hidden nodes, that graph's hidden edges (possibly null) are
				// passed in the same call and then removed from the edge map. This means the next
				// loop covers only graphs that have hidden edges but no hidden nodes.
				iterator = hiddenNodesByGraph.keySet().iterator();
				while (iterator.hasNext())
				{
					TSDGraph tSDGraph = (TSDGraph) iterator.next();
					java.util.List l = (java.util.List) hiddenNodesByGraph.get(tSDGraph);
					java.util.List hiddenEdges = (java.util.List) hiddenEdgesByGraph.get(tSDGraph);
					hide(tSDGraph, l, hiddenEdges);
					hiddenEdgesByGraph.remove(tSDGraph);
				}
				iterator = hiddenEdgesByGraph.keySet().iterator();
				while (iterator.hasNext())
				{
					TSDGraph edgeGraph = (TSDGraph) iterator.next();
					java.util.List edgesOnly = (java.util.List) hiddenEdgesByGraph.get(edgeGraph);
					hide(edgeGraph, null, edgesOnly);
				}
			}
		}

        /// <summary>
        /// Sets the meta-edge flag on every edge listed under "metaEdges". An unresolved ID throws,
        /// as it does for folders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessMetaEdges(Element element)
		{
			if (getGraphManager() is TSDGraphManager)
			{
				Element element2 = TSXMLUtilities.findElement(element, "metaEdges");
				if (element2 != null)
				{
					java.util.Iterator iterator = TSXMLUtilities.getChildrenByName("metaEdge", element2).iterator();
					while (iterator.hasNext())
					{
						Element element3 = (Element) iterator.next();
						string text = TSXMLHelper.parseID(element3);
						TSDEdge tSDEdge = (TSDEdge) ((TSTopLevelXMLReader) this).getObject(text);
						if (tSDEdge == null)
						{
							throw new TSObjectNotFoundException(text);
						}
						tSDEdge.setMetaEdge(true);
					}
				}
			}
		}

        /// <summary>
        /// Without the nesting license, every nesting relation is skipped silently; checkLicense
        /// has already rejected any files that need expansion. Relations whose ID does not resolve,
        /// or whose member is not a TSDNode, are left out without an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessNestingRelations(Element element)
		{
			if (getGraphManager() is TSDGraphManager)
			{
				bool nestingLicensed = true;
				try
				{
					TSILicenseManager.checkLicenseException(TSInternalFeatures.NESTING);
				}
				catch (TSLicenseRuntimeException)
                {
					nestingLicensed = false;
				}
				Element element3 = TSXMLUtilities.findElement(element, "nestingRelations");
				if (element3 != null && nestingLicensed)
				{
					java.util.Iterator iterator = TSXMLUtilities.getChildrenByName("nestingRelation", element3).iterator();
					java.util.List arrayList = new com.soldetro.common.NodeList();
					java.util.Map tSHashMap = new com.soldetro.util.TSHashMap();
					while (iterator.hasNext())
					{
						Element element4 = (Element) iterator.next();
						string text = TSXMLUtilities.parseStringAttribute("childGraphRelation", element4);
						TSDChildGraphForestEdge tSDChildGraphForestEdge = (TSDChildGraphForestEdge) ((TSTopLevelXMLReader) this).getObject(text);
						if (tSDChildGraphForestEdge != null && tSDChildGraphForestEdge.getGraphMember() is TSDNode)
						{
							arrayList.add(tSDChildGraphForestEdge);
							tSHashMap.put(tSDChildGraphForestEdge, element4);
						}
					}
					// Repeats passes until every collected relation has been handled, each pass
					// settling the relations that are ready at that point.
					while (arrayList.size() > 0)
					{
						ProcessReadyNestingRelations(arrayList, tSHashMap);
					}
				}
			}
		}

        /// <summary>
        /// Hands one graph's hidden node and edge lists to the graph manager's hiding manager. The
        /// node list is null for graphs that have only hidden edges, and the edge list can be null
        /// for graphs that have only hidden nodes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void hide(TSDGraph tsdg, java.util.List l1, java.util.List l2)
		{
			TSHidingManager.getManager((TSDGraphManager) getGraphManager()).hide(l1, l2);
		}

        /// <summary>
        /// Applies the current margins from "calculatedMargins" to the child graph's tailor. The
        /// original margins and the node's local center are read first and written back afterward,
        /// so in the end only the current margins have changed. Without that element, nothing is
        /// changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void processCalculatedMargins(TSDNode tsdn, Element element)
		{
			TSDGraph tSDGraph = (TSDGraph) ((PrinoVanMember) tsdn).getChildGraph();
			PrinoVanTailor tailor = tSDGraph.getTailor();
			Element element2 = base.findElement(element, "calculatedMargins");
			if (element2 != null)
			{
				TSConstPoint localCenter = tsdn.getLocalCenter();
				double originalLeft = tailor.getOriginalLeftMargin();
				double originalRight = tailor.getOriginalRightMargin();
				double originalTop = tailor.getOriginalTopMargin();
				double originalBottom = tailor.getOriginalBottomMargin();
				tailor.setLeftMargin(TSXMLUtilities.parseDoubleAttribute("left", element2));
				tailor.setRightMargin(TSXMLUtilities.parseDoubleAttribute("right", element2));
				tailor.setTopMargin(TSXMLUtilities.parseDoubleAttribute("top", element2));
				tailor.setBottomMargin(TSXMLUtilities.parseDoubleAttribute("bottom", element2));
				tailor.setOriginalLeftMargin(originalLeft);
				tailor.setOriginalRightMargin(originalRight);
				tailor.setOriginalTopMargin(originalTop);
				tailor.setOriginalBottomMargin(originalBottom);
				tsdn.setLocalCenter(localCenter);
			}
		}

        /// <summary>
        /// The "constant" values set the current nested view spacing through the internal setters,
        /// and the "original" values set the stored originals. Either element may be absent on its
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void processNestingMargins(Element element, TSDNode tsdn)
		{
			TSDGraph tSDGraph = (TSDGraph) ((PrinoVanMember) tsdn).getChildGraph();
			PrinoVanTailor tailor = tSDGraph.getTailor();
			Element element2 = base.findElement(element, "nestedMargins");
			if (element2 != null)
			{
				Element element3 = base.findElement(element2, "constant");
				if (element3 != null)
				{
					tailor.setLeftNestedViewSpacingInternal(TSXMLUtilities.parseDoubleAttribute("left", element3));
					tailor.setRightNestedViewSpacingInternal(TSXMLUtilities.parseDoubleAttribute("right", element3));
					tailor.setTopNestedViewSpacingInternal(TSXMLUtilities.parseDoubleAttribute("top", element3));
					tailor.setBottomNestedViewSpacingInternal(TSXMLUtilities.parseDoubleAttribute("bottom", element3));
				}
				Element element4 = base.findElement(element2, "original");
				if (element4 != null)
				{
					tailor.setOriginalLeftNestedViewSpacing(TSXMLUtilities.parseDoubleAttribute("left", element4));
					tailor.setOriginalRightNestedViewSpacing(TSXMLUtilities.parseDoubleAttribute("right", element4));
					tailor.setOriginalTopNestedViewSpacing(TSXMLUtilities.parseDoubleAttribute("top", element4));
					tailor.setOriginalBottomNestedViewSpacing(TSXMLUtilities.parseDoubleAttribute("bottom", element4));
				}
			}
		}

        /// <summary>
        /// A TSLicenseRuntimeException thrown by expand or by the margin step is swallowed, so
        /// reading continues with the node as it was left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void processNestingRelation(Element element, TSDNode tsdn)
		{
			try
			{
				TSNestingManager.expand(tsdn);
				processCalculatedMargins(tsdn, element);
			}
			catch (TSLicenseRuntimeException)
			{
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void processResources(Element element)
		{
			if (element != null)
			{
				Element element2 = TSXMLUtilities.findElement(element, "shapes");
				ProcessShapes(element2);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphManagerXMLReader()
            : base()
		{
		}

        /// <summary>
        /// Each constructor only passes its input source on to the base reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphManagerXMLReader(java.io.Reader r)
            : base(r)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphManagerXMLReader(java.io.File f)
            : base(f)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphManagerXMLReader(string str)
            : base(str)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphManagerXMLReader(java.net.URL url)
            : base(url)
		{
		}

        /// <summary>
        /// These factory overrides make the base reader create drawing-level readers for graphs and
        /// edges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override PrinoVanXMLReader newGraphXMLReader()
		{
			return new TSDGraphXMLReader();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override TSEdgeXMLReader newEdgeXMLReader()
		{
			return new TSDEdgeXMLReader();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws("com.soldetro.util.xml.TSObjectNotFoundException")]
        public override void processDOMElement(Element element)
		{
			// Licenses are checked before any object is built, so a rejected file leaves the
			// manager unchanged by this reader.
			checkLicense(element);
			if (getGraphManager() is TSDGraphManager)
			{
				Element element2 = TSXMLUtilities.findElement(element, "resources");
				processResources(element2);
				TSDGraphManager tSDGraphManager = (TSDGraphManager) getGraphManager();
				// The earlier reading flag is saved so that a read nested inside another file read
				// does not clear the outer flag when it finishes.
				int num = (tSDGraphManager.isFileReadingInProgress())?1:0;
				if (num == 0)
				{
					tSDGraphManager.setReadingInProgress(true);
				}
				// The base class builds the objects and registers their IDs, and every later
				// getObject lookup depends on that.
				base.processDOMElement(element);
				Element element3 = TSXMLUtilities.findElement(element, "instances");
				if (element3 != null)
				{
					Element element4 = TSXMLUtilities.findElement(element3, "complexity");
					ProcessComplexity(element4);
					// The rootGraph element's text is an object ID; if it does not resolve,
					// reading aborts with TSObjectNotFoundException.
					Element element5 = base.findElement(element3, "rootGraph");
					if (element5 != null)
					{
						string text = TSXMLUtilities.parseStringValue(element5);
						TSDGraph tSDGraph = (TSDGraph) ((TSTopLevelXMLReader) this).getObject(text);
						if (tSDGraph == null)
						{
							throw new TSObjectNotFoundException(text);
						}
						tSDGraphManager.setAnchorGraph(tSDGraph);
					}
					java.util.Iterator iterator = getGraphManager().graphs(false).iterator();
					while (iterator.hasNext())
					{
						TSDGraph graph = (TSDGraph) iterator.next();
						// For a visible graph owned by a node, the node's center is saved and
						// restored around updateBounds, so recomputing the bounds does not move
						// the node.
						if (graph.getParent() is TSDNode && ((PrinoVanObject) graph).isVisible())
						{
							TSDNode tSDNode = (TSDNode) graph.getParent();
							TSConstPoint center = tSDNode.getCenter();
							graph.updateBounds();
							tSDNode.setCenter(center);
						}
						else
						{
							graph.updateBounds();
						}
					}
					TSCommonGraphLayoutHelper.updateGraphManagerLabelsPosition(tSDGraphManager);
				}
				// Puts the reading flag back to the value it had on entry.
				tSDGraphManager.setReadingInProgress(num != 0);
			}
			else
			{
				base.processDOMElement(element);
			}
		}

        [IKVM.Attributes.HideFromJavaAttribute]
        protected TSDGraphManagerXMLReader(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
		{
		}
	}
}
