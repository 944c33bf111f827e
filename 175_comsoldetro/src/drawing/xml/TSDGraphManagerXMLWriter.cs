/*
 * Writes a drawing graph manager into an XML DOM on top of the base graph manager writer.
 * populateDOMElement first writes a "resources" element listing each distinct shape used by nodes,
 * by the pre-expansion state of expanded nodes and by connectors. It then runs the base writer
 * with okToWriteTemplates turned off and back on. If the base output holds an "instances" element,
 * it appends a "complexity" element (nesting relations, meta edges, hidden objects, folder nodes)
 * and a "rootGraph" element, then applies templates when enabled. Every section that ends up with
 * no children is removed again. Graphs and edges go through the drawing writers returned by the
 * factory overrides.
 */
namespace com.soldetro.drawing.xml
{
	using com.soldetro.common;
	using com.soldetro.drawing;
	using com.soldetro.drawing.complexity;
	using com.soldetro.drawing.geometry;
	using com.soldetro.graph;
	using com.soldetro.graph.xml;
	using com.soldetro.util.xml;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;
	using java.io;
	using java.util;
	using org.w3c.dom;

	/// <summary>
	/// A writer for the drawing component's TSDGraphManager class.
	/// </summary>
	public class TSDGraphManagerXMLWriter : PrinoVanManagerXMLWriter
	{
		/// <summary>
		/// Adds the shape only when contains finds no equal entry, so the list keeps each shape
		/// once, in the order it was first met. Each call scans the whole list, so collecting n
		/// shapes costs up to n squared comparisons.
		/// </summary>
		private void shapesCollectionNode(TSShape shape, java.util.List shapes)
		{
			if (!shapes.contains(shape))
			{
				shapes.add(shape);
			}
		}

		private void writeShapeResources(Element e)
		{
			TSDGraphManager tsdGraphMan = (TSDGraphManager)getGraphManager();
			// Fully qualified because org.w3c.dom also declares a NodeList; this one is passed
			// where a java.util.List is expected.
			com.soldetro.common.NodeList shapes = new com.soldetro.common.NodeList();

			// The drawing component reader is mapping these IDs back
			// to a shape object. Building a list of all the shapes
			// in each node.

			for (Iterator nodeIter = tsdGraphMan.buildNodes(0, true).iterator(); nodeIter.hasNext();)
			{
				TSDNode mynode = (TSDNode)nodeIter.next();
				shapesCollectionNode(mynode.getShape(), shapes);
				// For an expanded node, the shape it had before expansion is also collected, so
				// that shape is written in the resources along with the current one.
				if (mynode.isExpanded())
				{
					// The cast assumes an expanded node's forest edge is a
					// TSDChildGraphForestEdge; a null extension or a null pre-expand shape just
					// adds nothing.
					TSDChildGraphForestEdge cgfe = (TSDChildGraphForestEdge)mynode.getChildGraphForestEdge();

					TSExpandedNodeExtension extension = cgfe.getExpandedNodeExtension();
					if (extension != null)
					{
						if (extension.getPreExpandShape() != null)
						{
							shapesCollectionNode(extension.getPreExpandShape(), shapes);
						}
					}
				}

				if (mynode.numberOfConnectors() > 0)
				{
					for (Iterator con = mynode.connectors().iterator(); con.hasNext();)
					{
						TSConnector connector = (TSConnector)con.next();
						shapesCollectionNode(connector.getShape(), shapes);
					}
				}
			}

			// "shapes" is created only when something was collected; otherwise "resources" stays
			// empty and populateDOMElement removes it.
			if (!shapes.isEmpty())
			{
				Element shapesElmt = TSXMLUtilities.createElement("shapes", e);

				// Write out the shape list.
				for (Iterator iter = shapes.iterator(); iter.hasNext();)
				{
					TSShape shape = (TSShape)iter.next();
					// Shapes are written in collection order: node shape, then pre-expand shape,
					// then connector shapes, node by node.
					TSDXMLHelper.writeShape(shape, this, shapesElmt);
				}
			}
		}

		/// <summary>
		/// The call order fixes the child order inside "complexity". If all four folders come out
		/// empty, the caller removes "complexity" itself.
		/// </summary>
		private void populateComplexityInfo(Element eComplexity)
		{
			// Write list of graphs with nesting relation to parent.
			createNestingRelationFolder(eComplexity);

			// Write list of meta edges.
			createChildGraphForestEdgeFolder(eComplexity);

			// Write list of hidden nodes and edges.
			createHiddenFolder(eComplexity);

			// Write list of folder nodes.
			createFolderFolder(eComplexity);
		}

		private void createNestingRelationFolder(Element eComplexity)
		{
			TSDGraphManager tsdGraphMan = (TSDGraphManager)getGraphManager();
			// The folder is created first and removed at the end if no graph qualified.
			Element eRelationFolder = TSXMLUtilities.createElement("nestingRelations", eComplexity);
			for (Iterator iter = tsdGraphMan.graphs(false).iterator(); iter.hasNext();)
			{
				TSDGraph g = (TSDGraph)iter.next();
				PrinoVanMember parent = g.getParent();
				// Only graphs nested in a TSDNode that has a child graph forest edge produce a
				// relation; a graph with a null parent or a non-node parent is skipped.
				if (null != parent && parent is TSDNode && null != parent.getChildGraphForestEdge())
				{
					TSDNode parentNode = (TSDNode)parent;
					Element eRelation = TSXMLUtilities.createElement("nestingRelation", eRelationFolder);
					createNestingRelation(eRelation, parentNode);
				}
			}
			if (eRelationFolder.getChildNodes().getLength() == 0)
			{
				eComplexity.removeChild(eRelationFolder);
			}
		}

		/// <summary>
		/// For one nesting node, writes the ID of its forest edge, whether it is expanded, the
		/// calculated margins of its child graph, and three sets of nested-view margins. Subclasses
		/// can override it to change what one "nestingRelation" holds.
		/// </summary>
		protected internal virtual void createNestingRelation(Element e, TSDNode tsdn)
		{
			TSDChildGraphForestEdge tsdcgfedge = (TSDChildGraphForestEdge)tsdn.getChildGraphForestEdge();

			// Edge
			TSXMLUtilities.writeStringAttribute("childGraphRelation", this.getID(tsdcgfedge), e);

			// Whether node is expanded.
			Element eExpanded = TSXMLUtilities.createElement("expanded", e);
			// String.valueOf on a bool gives "true" or "false" as the element text.
			TSXMLUtilities.writeValue(java.lang.String.valueOf(tsdn.isExpanded()), eExpanded);

			// Margins
			TSDGraph relGraph = (TSDGraph)tsdn.getChildGraph();
			// All margins below come from the child graph's tailor, not from the node.
			PrinoVanTailor tailor = relGraph.getTailor();

			// Calculated margins
			Element eCalculatedMargins = TSXMLUtilities.createElement("calculatedMargins", e);
			TSXMLUtilities.writeDoubleAttribute("left", tailor.getLeftMargin(), eCalculatedMargins);
			TSXMLUtilities.writeDoubleAttribute("right", tailor.getRightMargin(), eCalculatedMargins);
			TSXMLUtilities.writeDoubleAttribute("top", tailor.getTopMargin(), eCalculatedMargins);
			TSXMLUtilities.writeDoubleAttribute("bottom", tailor.getBottomMargin(), eCalculatedMargins);

			// Nested view margins
			Element eNestedViewMargins = TSXMLUtilities.createElement("nestedMargins", e);

			// Constant
			Element eConstantNestedMargins = TSXMLUtilities.createElement("constant", eNestedViewMargins);
			TSXMLUtilities.writeDoubleAttribute("left", tailor.getLeftNestedViewSpacing(), eConstantNestedMargins);
			TSXMLUtilities.writeDoubleAttribute("right", tailor.getRightNestedViewSpacing(), eConstantNestedMargins);
			TSXMLUtilities.writeDoubleAttribute("top", tailor.getTopNestedViewSpacing(), eConstantNestedMargins);
			TSXMLUtilities.writeDoubleAttribute("bottom", tailor.getBottomNestedViewSpacing(), eConstantNestedMargins);

			// Original
			Element eOriginalNestedMargins = TSXMLUtilities.createElement("original", eNestedViewMargins);
			TSXMLUtilities.writeDoubleAttribute("left", tailor.getOriginalLeftNestedViewSpacing(), eOriginalNestedMargins);
			TSXMLUtilities.writeDoubleAttribute("right", tailor.getOriginalRightNestedViewSpacing(), eOriginalNestedMargins);
			TSXMLUtilities.writeDoubleAttribute("top", tailor.getOriginalTopNestedViewSpacing(), eOriginalNestedMargins);
			TSXMLUtilities.writeDoubleAttribute("bottom",tailor.getOriginalBottomNestedViewSpacing(), eOriginalNestedMargins);

			// Proportional
			Element eProportionalMargins = TSXMLUtilities.createElement("proportional", eNestedViewMargins);

			// Proportional margins are not read from the tailor; all four sides are always written
			// as 0.0.
			double TemporaryProportionalNestedFit = 0.0D;
			TSXMLUtilities.writeDoubleAttribute("left", TemporaryProportionalNestedFit, eProportionalMargins);
			TSXMLUtilities.writeDoubleAttribute("right", TemporaryProportionalNestedFit, eProportionalMargins);
			TSXMLUtilities.writeDoubleAttribute("top", TemporaryProportionalNestedFit, eProportionalMargins);
			TSXMLUtilities.writeDoubleAttribute("bottom", TemporaryProportionalNestedFit, eProportionalMargins);
		}

		/// <summary>
		/// Hook for the contents of "resources"; by default it writes only the shape list. Anything
		/// an override adds keeps "resources" from being removed.
		/// </summary>
		protected internal virtual void createResources(Element e)
		{
			writeShapeResources(e);
		}

		private void createChildGraphForestEdgeFolder(Element eComplexity)
		{
			TSDGraphManager tsdGraphMan = (TSDGraphManager)getGraphManager();
			// Unlike the other folders, "metaEdges" is created only when the list is non-empty, so
			// it never needs removal.
			List edges = tsdGraphMan.buildEdges(4);
			if (!edges.isEmpty())
			{
				Element eChildGraphForestEdgeMap = TSXMLUtilities.createElement("metaEdges", eComplexity);
				for (Iterator iter = edges.iterator(); iter.hasNext();)
				{
					TSDEdge tsdEdge = (TSDEdge)iter.next();
					Element eEntry = TSXMLUtilities.createElement("metaEdge", eChildGraphForestEdgeMap);
					// Each entry holds only the edge ID.
					TSXMLHelper.writeID(this.getID(tsdEdge), eEntry);
				}
			}
		}

		private void createHiddenFolder(Element eComplexity)
		{
			TSDGraphManager tsdGraphMan = (TSDGraphManager)getGraphManager();
			TSHidingManager hidingMan = TSHidingManager.getManager(tsdGraphMan);
			Iterator iter = tsdGraphMan.graphs(true).iterator();

			Element eHiddenFolder = TSXMLUtilities.createElement("hiddenObjects", eComplexity);
			while (iter.hasNext())
			{
				TSDGraph g = (TSDGraph)iter.next();
				// This call fills the manager's result lists, which are read just after, so
				// results are taken per graph before the next graph is queried.
				hidingMan.getHiddenObjects(g);
				List hiddenObjects = hidingMan.getResultNodeList();
				// Edges are appended after nodes, so each graph's hidden nodes are listed before
				// its hidden edges.
				hiddenObjects.addAll(hidingMan.getResultEdgeList());
				for (Iterator iter2 = hiddenObjects.iterator(); iter2.hasNext();)
				{
					PrinoVanObject obj = (PrinoVanObject)iter2.next();

					if (obj is TSDEdge)
					{
						TSDEdge edge = (TSDEdge)obj;

						// A hidden edge is listed only when both its source and target nodes are
						// owned; hidden nodes are always listed.
						if (!edge.getSourceNode().isOwned())
						{
							continue;
						}

						if (!edge.getTargetNode().isOwned())
						{
							continue;
						}
					}
				Element eEntry = TSXMLUtilities.createElement("hidden", eHiddenFolder);
				TSXMLHelper.writeID(this.getID(obj), eEntry);
				}
			}

			// Removed when no graph had a hidden object to list.
			if (eHiddenFolder.getChildNodes().getLength() == 0)
			{
				eComplexity.removeChild(eHiddenFolder);
			}
		}

		private void createFolderFolder(Element eComplexity)
		{
			TSDGraphManager tsdGraphMan = (TSDGraphManager)getGraphManager();
			Element eFolderFolder = TSXMLUtilities.createElement("folders", eComplexity);
			for (Iterator iter = tsdGraphMan.buildNodes(0, true).iterator(); iter.hasNext();)
			{
				TSDNode myNode = (TSDNode)iter.next();
				// Every node returned by buildNodes(0, true) is checked; only folder nodes are
				// listed, by ID.
				if (myNode.isFolderNode())
				{
					Element eFolder = TSXMLUtilities.createElement("folder", eFolderFolder);
					TSXMLHelper.writeID(this.getID(myNode), eFolder);
				}
			}
			if (eFolderFolder.getChildNodes().getLength() == 0)
			{
				eComplexity.removeChild(eFolderFolder);
			}
		}

		/// <summary>
		/// The no-argument form sets no destination; the other three pass a Writer, File or string
		/// straight to the base writer.
		/// </summary>
		public TSDGraphManagerXMLWriter()
		{
		}

		public TSDGraphManagerXMLWriter(Writer w) : base(w)
		{
		}

		public TSDGraphManagerXMLWriter(File f) : base(f)
		{
		}

		public TSDGraphManagerXMLWriter(string str) : base(str)
		{
		}

		/// <summary>
		/// Graphs are written by TSDGraphXMLWriter, which adds margins and the contents of hide
		/// graphs.
		/// </summary>
		protected internal override PrinoVanXMLWriter newGraphXMLWriter()
		{
			return new TSDGraphXMLWriter();
		}

		protected internal override TSEdgeXMLWriter newEdgeXMLWriter()
		{
			return new TSDEdgeXMLWriter();
		}

		public override void populateDOMElement(Element e)
		{
			// Write the TSDShapes.
			if (getGraphManager() is TSDGraphManager)
			{
				// "resources" is appended before the base content, so it comes first among the
				// children of e.
				Element eGraphComponents = TSXMLUtilities.createElement("resources", e);
				createResources(eGraphComponents);
				if (eGraphComponents.getChildNodes().getLength() == 0)
				{
					e.removeChild(eGraphComponents);
				}

				// The base writer runs with okToWriteTemplates false; the flag is set back to true
				// after it returns.
				okToWriteTemplates = false;
				base.populateDOMElement(e);
				okToWriteTemplates = true;

				// The complexity and rootGraph sections are added only when the base output has an
				// "instances" element.
				Element ebInstances = TSXMLUtilities.findElement(e, "instances");
				if (ebInstances != null)
				{
					// Create the complexity element.
					Element eComplexity = TSXMLUtilities.createElement("complexity", ebInstances);

					// Populate DOM of complexity structures.
					populateComplexityInfo(eComplexity);
					if (eComplexity.getChildNodes().getLength() == 0)
					{
						ebInstances.removeChild(eComplexity);
					}

					// Root
					Element eRootGraph = TSXMLUtilities.createElement("rootGraph", ebInstances);
					// The value is the ID of the manager's anchor graph.
					TSXMLUtilities.writeValue(getID(((TSDGraphManager)getGraphManager()).getAnchorGraph()), eRootGraph);

					// Templates run on the whole element only after every section above has been
					// added.
					if (isUsingTemplates())
					{
						// Templates are applied last, after every element has been added.
						TemplateRules.ApplyTemplates(e);
					}
				}
			}
			else
			{
				base.populateDOMElement(e);
			}
		}

		/// <summary>
		/// After the base intergraph edges, the disconnected edges of the intergraph's hide graph
		/// are written too, when it has hidden edges.
		/// </summary>
		protected internal override void writeIntergraphEdges(Element e)
		{
			base.writeIntergraphEdges(e);

			// Hidden intergraph edges.
			if (null != getGraphManager().queryIntergraph() && TSHidingManager.hasHiddenEdges((TSDGraph)getGraphManager().intergraph()))
			{
				// If the last child is already an "edges" element, hidden edges join that list;
				// otherwise a new "edges" element is created for them.
				Element edgesElmt = (Element)e.getLastChild();

				if (null == edgesElmt || !edgesElmt.getNodeName().Equals("edges"))
				{
					edgesElmt = TSXMLUtilities.createElement("edges", e);
				}

				TSDGraph intergraph = (TSDGraph)getGraphManager().intergraph();
				PrinoVan disconnectedEdgeGraph = intergraph.hideGraph();

				for (Iterator it = disconnectedEdgeGraph.disconnectedEdges().iterator(); it.hasNext();)
				{
					TSEdge disconnEdge = (TSEdge)it.next();

					writeEdge(edgesElmt, disconnEdge);
				}
			}
		}
	}
}
