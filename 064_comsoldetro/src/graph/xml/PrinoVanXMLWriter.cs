/*
 * Turns one graph into a DOM element holding its ID, name, attributes, a "nodes" container and an
 * "edges" container. Each node or edge body is filled in by a helper writer after that writer is
 * pointed at the object. When this writer sits under a manager writer, it skips its ID, which the
 * manager writes, and uses the manager's edge writer. Templates are turned off in initialize, but
 * isUsingTemplates defers to the parent, so the flag matters only when the writer is used on its
 * own.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using com.soldetro.util.xml;

namespace com.soldetro.graph.xml
{
	public class PrinoVanXMLWriter : TSTopLevelXMLWriter
	{
		internal TSAttributeXMLWriter attributeWriter;

		private TSNodeXMLWriter nodeWriter;

		private TSEdgeXMLWriter edgeWriter;

		private PrinoVan graph;

		public PrinoVanXMLWriter()
		{
			initialize();
		}

		public override void populateDOMElement(Element e)
		{
			// Under a manager writer the caller has already written the ID on this element, so
			// writing it again here is skipped.
			if (!(getParent() is PrinoVanManagerXMLWriter))
			{
				TSXMLHelper.writeID(getID(getGraph()), e);
			}
			TSXMLHelper.writeName(getGraph(), e, this);
			TSXMLHelper.writeAttributes(getGraph(), getAttributeWriter(), e, this);
			Element element = TSXMLUtilities.createElement("nodes", e);
			writeNodes(element, getGraph());
			// Containers are always created and then removed if they stayed empty. A graph with no
			// nodes therefore gets no "nodes" element at all.
			if (element.getChildNodes().getLength() == 0)
			{
				e.removeChild(element);
			}
			Element element2 = TSXMLUtilities.createElement("edges", e);
			writeEdges(element2, getGraph(), getGraph().edges());
			if (element2.getChildNodes().getLength() == 0)
			{
				e.removeChild(element2);
			}
		}

		public virtual void setGraph(PrinoVan tsg)
		{
			graph = tsg;
		}

		private void initialize()
		{
			setNodeWriter(newNodeXMLWriter());
			setEdgeWriter(newEdgeXMLWriter());
			setAttributeWriter(newAttributeXMLWriter());
			setTagName("graph");
			setUsingTemplates(false);
		}

		public virtual TSAttributeXMLWriter getAttributeWriter()
		{
			return attributeWriter;
		}

		/// <summary>
		/// When nested under a manager writer, the manager's edge writer is returned and this
		/// writer's own edgeWriter is not used. Edges inside graphs and intergraph edges are then
		/// written by the same helper.
		/// </summary>
		public virtual TSEdgeXMLWriter getEdgeWriter()
		{
			TSEdgeXMLWriter result = edgeWriter;
			if (getParent() != null && getParent() is PrinoVanManagerXMLWriter)
			{
				result = ((PrinoVanManagerXMLWriter)getParent()).getEdgeWriter();
			}
			return result;
		}

		public virtual PrinoVan getGraph()
		{
			return graph;
		}

		public virtual TSNodeXMLWriter getNodeWriter()
		{
			return nodeWriter;
		}

		protected internal virtual TSAttributeXMLWriter newAttributeXMLWriter()
		{
			return new TSAttributeXMLWriter();
		}

		protected internal virtual TSEdgeXMLWriter newEdgeXMLWriter()
		{
			return new TSEdgeXMLWriter();
		}

		protected internal virtual TSNodeXMLWriter newNodeXMLWriter()
		{
			return new TSNodeXMLWriter();
		}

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

		public virtual void setNodeWriter(TSNodeXMLWriter tsnxmlw)
		{
			nodeWriter = tsnxmlw;
			nodeWriter.setParent(this);
		}

		/// <summary>
		/// An edge is written only when both end nodes report isOwned. Unlike the manager's
		/// writeEdge, the owner graphs are not checked. As there, a type of 0 leaves out the type
		/// attribute.
		/// </summary>
		protected internal virtual void writeEdges(Element e, PrinoVan tsg, List list)
		{
			Iterator iterator = list.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSEdge tSEdge = (TSEdge)iterator.next();
				if (tSEdge.getSourceNode().isOwned() && tSEdge.getTargetNode().isOwned())
				{
					Element element = TSXMLUtilities.createElement(getEdgeWriter().getTagName(), e);
					TSXMLHelper.writeID(getID(tSEdge), element);
					TSXMLUtilities.writeStringAttribute("source", getID(tSEdge.getSourceNode()), element);
					TSXMLUtilities.writeStringAttribute("target", getID(tSEdge.getTargetNode()), element);
					if (tSEdge.getType() != 0)
					{
						TSXMLUtilities.writeIntAttribute("type", tSEdge.getType(), element);
					}
					getEdgeWriter().setEdge(tSEdge);
					getEdgeWriter().populateDOMElement(element);
				}
			}
		}

		/// <summary>
		/// Every node is written with no ownership filter. As with edges, the type attribute
		/// appears only when it is non-zero.
		/// </summary>
		protected internal virtual void writeNodes(Element e, PrinoVan tsg)
		{
			Iterator iterator = tsg.nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSNode tSNode = (TSNode)iterator.next();
				Element element = TSXMLUtilities.createElement(getNodeWriter().getTagName(), e);
				TSXMLHelper.writeID(getID(tSNode), element);
				if (tSNode.getType() != 0)
				{
					TSXMLUtilities.writeIntAttribute("type", tSNode.getType(), element);
				}
				getNodeWriter().setNode(tSNode);
				getNodeWriter().populateDOMElement(element);
			}
		}

		public PrinoVanXMLWriter(Writer w)
			: base(w)
		{
			initialize();
		}

		public PrinoVanXMLWriter(File f)
			: base(f)
		{
			initialize();
		}

		public PrinoVanXMLWriter(string str)
			: base(str)
		{
			initialize();
		}

		/// <summary>
		/// Sets the field directly instead of calling setGraph. Any object that is not a PrinoVan
		/// is ignored.
		/// </summary>
		protected internal override void setObjectToWrite(object obj)
		{
			if (obj is PrinoVan)
			{
				graph = (PrinoVan)obj;
			}
		}

		/// <summary>
		/// getObjectTable calls this lazily on first use. The graph must be set before the first
		/// getID call for the table to be sized by its object count; otherwise the default table is
		/// created.
		/// </summary>
		protected internal override TSObjectTable createObjectTable()
		{
			TSObjectTable result;
			if (getGraph() != null)
			{
				result = new TSObjectTable(getGraph().numberOfObjects());
			}
			else
			{
				result = base.createObjectTable();
			}
			return result;
		}
	}
}
