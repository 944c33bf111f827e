/*
 * Writes a drawing node into XML on top of the base node writer, adding center, size and original
 * size, a shape reference, connectors and labels, in that order. An expanded node writes its
 * pre-expansion size and original size from its expanded node extension instead of its current
 * size. Connectors and labels are written by sub-writers that the constructor builds through
 * overridable factories; each setter also makes this writer their parent.
 */
namespace com.soldetro.drawing.xml
{
	using com.soldetro.drawing;
	using com.soldetro.drawing.complexity;
	using com.soldetro.drawing.geometry;
	using com.soldetro.graph;
	using com.soldetro.graph.xml;
	using com.soldetro.util.xml;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;
	using java.util;
	using org.w3c.dom;

	/// <summary>
	/// Writer for the drawing component's TSDNode class.
	/// </summary>
	public class TSDNodeXMLWriter : TSNodeXMLWriter
	{
		/// <summary>
		/// Sub-writers set by the constructor and replaceable through the setters.
		/// </summary>
		internal TSLabelXMLWriter nodeLabelWriter;
		internal TSConnectorXMLWriter connectorWriter;

		private void createConnectors(Element eDrawing)
		{
			TSDNode tsdn = (TSDNode)getNode();
			// "connectors" is created only when the node has at least one connector.
			if (tsdn.numberOfConnectors() > 0)
			{
				Element eConnectors = TSXMLUtilities.createElement("connectors", eDrawing);

				for (Iterator iter = ((TSDNode)getNode()).connectors().iterator(); iter.hasNext();)
				{
					TSConnector tscon = (TSConnector)iter.next();

					// Create a connector element.
					Element eConnector = TSXMLUtilities.createElement(connectorWriter.getTagName(), eConnectors);

					// Connector IDs are written only when this writer has a parent; a node writer
					// used on its own emits connectors without IDs.
					if (null != getParent())
					{
						TSXMLHelper.writeID(getID(tscon), eConnector);
					}

					// Create the connector drawing element.
					connectorWriter.setConnector(tscon);
					connectorWriter.populateDOMElement(eConnector);
				}
			}
		}

		public virtual TSLabelXMLWriter getNodeLabelWriter()
		{
			return nodeLabelWriter;
		}

		protected internal virtual TSConnectorXMLWriter newConnectorXMLWriter()
		{
			return new TSConnectorXMLWriter();
		}

		protected internal virtual TSNodeLabelXMLWriter newNodeLabelXMLWriter()
		{
			return new TSNodeLabelXMLWriter();
		}

		/// <summary>
		/// The factories are virtual, so an override runs before the body of a subclass
		/// constructor.
		/// </summary>
		public TSDNodeXMLWriter() : base()
		{
			setNodeLabelWriter(newNodeLabelXMLWriter());
			setConnectorWriter(newConnectorXMLWriter());
		}

		public virtual void setConnectorWriter(TSConnectorXMLWriter tscxmlw)
		{
			this.connectorWriter = tscxmlw;
			// Setting the parent is part of replacing the writer; a null writer makes this call
			// throw.
			connectorWriter.setParent(this);
		}

		public virtual void setNodeLabelWriter(TSLabelXMLWriter tslxmlw)
		{
			this.nodeLabelWriter = tslxmlw;
			nodeLabelWriter.setParent(this);
		}

		public override void populateDOMElement(Element e)
		{
			base.populateDOMElement(e);

			// Node's ChildGraphForestEdge created/written in each graph (nested/not nested).
			// -Node label.
			// -Node shape
			if (getNode() is TSDNode)
			{

				TSDNode node = (TSDNode)getNode();

				Element eCenter = TSXMLUtilities.createElement("center", e);
				TSDXMLHelper.WritePointAttributes(node.getLocalCenter(), eCenter);

				// Example: a collapsed node writes its current size and original size; an expanded
				// node writes the sizes saved before it expanded, under the same element names.
				if (!node.isExpanded())
				{
					// Drawing node at current size.
					TSDXMLHelper.WriteSize(node, e);

					Element eOrglSize = TSXMLUtilities.createElement("originalSize", e);
					TSDXMLHelper.WriteSizeAttributes(node.getLocalOriginalSize(), eOrglSize);
				}
				else
				{
					// if expanded, set size to shape size before expanding.
					TSExpandedNodeExtension ex = ((TSDChildGraphForestEdge)node.getChildGraphForestEdge()).getExpandedNodeExtension();

					Element eSize = TSXMLUtilities.createElement("size", e);
					TSDXMLHelper.WriteSizeAttributes(ex.getPreExpandSize(), eSize);

					Element eOrglSize = TSXMLUtilities.createElement("originalSize", e);
					TSDXMLHelper.WriteSizeAttributes(ex.getPreExpandOriginalSize(), eOrglSize);
				}

				// Write the shape reference.
				TSDXMLHelper.WriteShapeReference(node, this, e);


				// Write connectors.
				createConnectors(e);

				// Write node label.
				TSDXMLHelper.WriteLabels(node.labels(), getNodeLabelWriter(), e, "nodeLabels");
			}
		}

		public virtual TSConnectorXMLWriter getConnectorWriter()
		{
			return connectorWriter;
		}
	}

}
