/*
 * Turns a graph manager into a DOM subtree. populateDOMElement writes the manager's ID and
 * attributes, then, under an "instances" element, writes the graphs, the intergraph edges and the
 * child-graph relations, and last applies template rules. initialize creates one graph writer, one
 * edge writer and one attribute writer through overridable factories, and each gets this writer as
 * its parent. Because getID defers to the parent, every ID these writers request comes from this
 * writer's object table. A manager must be set through setGraphManager or setObjectToWrite before
 * populateDOMElement runs.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using com.soldetro.common;
using com.soldetro.util.xml;

namespace com.soldetro.graph.xml
{
	public class PrinoVanManagerXMLWriter : TSTopLevelXMLWriter
	{
		internal TSAttributeXMLWriter attributeWriter;

		/// <summary>
		/// A single graph writer is reused for every graph; writeGraphs points it at each graph
		/// with setGraph before populating that graph's element.
		/// </summary>
		private PrinoVanXMLWriter graphWriter;

		private TSEdgeXMLWriter edgeWriter;

		private PrinoVanManager graphManager;

		/// <summary>
		/// Set true by every constructor and checked together with isUsingTemplates at the end of
		/// populateDOMElement, so a subclass can clear it to skip template processing.
		/// </summary>
		protected internal bool okToWriteTemplates;

        /// <summary>
        /// The "graphs" container is created only when the manager has at least one graph. The ID
        /// is written here because PrinoVanXMLWriter leaves its own ID out when its parent is a
        /// manager writer.
        /// </summary>
        private void writeGraphs(Element nodesElement)
        {
            if (getGraphManager().numberOfGraphs() > 0)
            {
                Element element = (Element)TSXMLUtilities.createElement("graphs", nodesElement);
                Iterator iterator = getGraphManager().graphs(false).iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    PrinoVan prinoVan = (PrinoVan)iterator.next();
                    Element element2 = (Element)TSXMLUtilities.createElement(getGraphWriter().getTagName(), element);
                    TSXMLHelper.writeID(getID(prinoVan), element2);
                    getGraphWriter().setGraph(prinoVan);
                    getGraphWriter().populateDOMElement(element2);
                }
            }
        }

		/// <summary>
		/// setTagName("graphManager") fixes the element name that write() creates under the
		/// document root.
		/// </summary>
		private void initialize()
		{
			setGraphWriter(newGraphXMLWriter());
			setEdgeWriter(newEdgeXMLWriter());
			setAttributeWriter(newAttributeXMLWriter());
			setTagName("graphManager");
		}

		/// <summary>
		/// The container is created only when the child-graph forest has edges. Only graphs with a
		/// non-null parent member produce a relation, so top-level graphs add nothing. Each
		/// relation takes the forest edge's ID and refers to the parent member and the child graph
		/// by ID; getID gives any of these a fresh ID if it has none yet.
		/// </summary>
		private void writeChildGraphRelations(Element nodesElement)
		{
			if (getGraphManager().getChildGraphForest().numberOfEdges() > 0)
			{
				Element element = (Element)TSXMLUtilities.createElement("childGraphRelations", nodesElement);
				Iterator iterator = getGraphManager().graphs(false).iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					PrinoVan prinoVan = (PrinoVan)iterator.next();
					PrinoVanMember parent = prinoVan.getParent();
					if (parent != null)
					{
						Element element2 = (Element)TSXMLUtilities.createElement("childGraphRelation", element);
						TSXMLHelper.writeID(getID(parent.getChildGraphForestEdge()), element2);
						TSXMLUtilities.writeStringAttribute("parent", getID(parent), element2);
						TSXMLUtilities.writeStringAttribute("graph", getID(prinoVan), element2);
					}
				}
			}
		}

		public virtual TSAttributeXMLWriter getAttributeWriter()
		{
			return attributeWriter;
		}

		public virtual TSEdgeXMLWriter getEdgeWriter()
		{
			return edgeWriter;
		}

		public virtual PrinoVanManager getGraphManager()
		{
			return graphManager;
		}

		public virtual PrinoVanXMLWriter getGraphWriter()
		{
			return graphWriter;
		}

		protected internal virtual TSAttributeXMLWriter newAttributeXMLWriter()
		{
			return new TSAttributeXMLWriter();
		}

		protected internal virtual TSEdgeXMLWriter newEdgeXMLWriter()
		{
			return new TSEdgeXMLWriter();
		}

		protected internal virtual PrinoVanXMLWriter newGraphXMLWriter()
		{
			return new PrinoVanXMLWriter();
		}

		/// <summary>
		/// setParent links the helper to this writer for ID lookup. A null argument throws when
		/// setParent is called.
		/// </summary>
		public virtual void setAttributeWriter(TSAttributeXMLWriter tsaxmlw)
		{
			attributeWriter = tsaxmlw;
			attributeWriter.setParent(this);
		}

		public virtual void setEdgeWriter(TSEdgeXMLWriter tsexmlw)
		{
			edgeWriter = tsexmlw;
			edgeWriter.setParent(this);
		}

		public virtual void setGraphManager(PrinoVanManager tsgm)
		{
			graphManager = tsgm;
		}

		public virtual void setGraphWriter(PrinoVanXMLWriter tsgxmlw)
		{
			graphWriter = tsgxmlw;
			graphWriter.setParent(this);
		}

		/// <summary>
		/// The edge is written only when both end nodes and both of their owner graphs report
		/// isOwned; otherwise it is skipped without output. The type attribute is left out when the
		/// type is 0, so readers must treat a missing type as 0.
		/// </summary>
		protected internal virtual void writeEdge(Element e, TSEdge tse)
		{
			if (tse.getSourceNode().isOwned() && tse.getTargetNode().isOwned() && tse.getSourceNode().getOwnerGraph().isOwned() && tse.getTargetNode().getOwnerGraph().isOwned())
			{
				Element element = (Element)TSXMLUtilities.createElement(getEdgeWriter().getTagName(), e);
				TSXMLHelper.writeID(getID(tse), element);
				TSXMLUtilities.writeStringAttribute("source", getID(tse.getSourceNode()), element);
				TSXMLUtilities.writeStringAttribute("target", getID(tse.getTargetNode()), element);
				if (tse.getType() != 0)
				{
					TSXMLUtilities.writeIntAttribute("type", tse.getType(), element);
				}
				// The shared edge writer is repointed at this edge before it fills in the element
				// body.
				getEdgeWriter().setEdge(tse);
				getEdgeWriter().populateDOMElement(element);
			}
		}

		protected internal virtual void writeIntergraphEdges(Element e)
		{
			// An "edges" container is added under "instances" only when the manager reports
			// intergraph edges.
			if (getGraphManager().numberOfIntergraphEdges() > 0)
			{
				Element element = (Element)TSXMLUtilities.createElement("edges", e);
				Iterator iterator = getGraphManager().intergraphEdges().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					writeEdge(element, (TSEdge)iterator.next());
				}
			}
		}

		public PrinoVanManagerXMLWriter()
		{
			okToWriteTemplates = true;
			initialize();
		}

		public PrinoVanManagerXMLWriter(Writer w)
			: base(w)
		{
			okToWriteTemplates = true;
			initialize();
		}

		public PrinoVanManagerXMLWriter(File f)
			: base(f)
		{
			okToWriteTemplates = true;
			initialize();
		}

		public PrinoVanManagerXMLWriter(string str)
			: base(str)
		{
			okToWriteTemplates = true;
			initialize();
		}

		/// <summary>
		/// Objects that are not managers are ignored, and the previously set manager stays in
		/// place.
		/// </summary>
		protected internal override void setObjectToWrite(object obj)
		{
			if (obj is PrinoVanManager)
			{
				setGraphManager((PrinoVanManager)obj);
			}
		}

		/// <summary>
		/// getID hands out new IDs in the order objects are first asked for. This fixed order
		/// (manager, graphs, intergraph edges, child-graph relations) therefore decides the
		/// numbering.
		/// </summary>
		public override void populateDOMElement(Element e)
		{
			TSXMLHelper.writeID(getID(getGraphManager()), e);
			TSXMLHelper.writeAttributes(getGraphManager(), getAttributeWriter(), e, this);
			Element nodesElement = (Element)TSXMLUtilities.createElement("instances", e);
			writeGraphs(nodesElement);
			writeIntergraphEdges(nodesElement);
			writeChildGraphRelations(nodesElement);
			// Templates are applied to the whole manager element, and only after all of its
			// content has been written.
			if (isUsingTemplates() && okToWriteTemplates)
			{
				TemplateRules.ApplyTemplates(e);
			}
		}
	}
}
