/*
 * Writes the drawing-specific part of an edge into an XML element after the base edge writer,
 * producing the structure that TSDEdgeXMLReader reads back. Connector IDs are written only when
 * this writer has a parent. Both clipping elements are always created but get point attributes
 * only for calculated offsets. A "bends" group is added only when the edge has path nodes. Labels
 * are delegated to an edge label writer that the constructor installs, with this writer set as its
 * parent.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.graph.xml;
using com.soldetro.util.xml;

namespace com.soldetro.drawing.xml
{
    public class TSDEdgeXMLWriter : TSEdgeXMLWriter
    {
        internal TSLabelXMLWriter EdgeLabelWriter;

        private void WriteBends(org.w3c.dom.Element bendsElement)
        {
            // Each bend's local center is written as a "point" child, in bendIterator order. The
            // reader adds the points back in the order it reads them.
            java.util.Iterator enumerator = ((TSDEdge) getEdge()).bendIterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                TSConstPoint point = ((TSPNode) enumerator.next()).getLocalCenter();
                org.w3c.dom.Element elem = TSXMLUtilities.createElement("point", bendsElement);
                TSDXMLHelper.WritePointAttributes(point, elem);
            }
        }

        public virtual TSLabelXMLWriter getEdgeLabelWriter() => 
            this.EdgeLabelWriter;

        protected internal virtual TSEdgeLabelXMLWriter newEdgeLabelXMLWriter() => 
            new TSEdgeLabelXMLWriter();

        public virtual void setEdgeLabelWriter(TSLabelXMLWriter tslxmlw)
        {
            this.EdgeLabelWriter = tslxmlw;
            this.EdgeLabelWriter.setParent(this);
        }

        public TSDEdgeXMLWriter()
        {
            this.setEdgeLabelWriter(this.newEdgeLabelXMLWriter());
        }

        public override void populateDOMElement(org.w3c.dom.Element e)
        {
            base.populateDOMElement(e);
            if (this.getEdge() is TSDEdge)
            {
                TSDEdge edge = (TSDEdge) this.getEdge();
                // Without a parent, neither connector element is emitted, so on reading the
                // connectors are left unset.
                if (this.getParent() != null)
                {
                    // Only connectors that are set are written, each as the string form of the ID
                    // returned by getID.
                    if (edge.getSourceConnector() != null)
                    {
                        org.w3c.dom.Element element = TSXMLUtilities.createElement("sourceConnector", e);
                        TSXMLUtilities.writeValue(java.lang.String.valueOf(this.getID(edge.getSourceConnector())), element);
                    }
                    if (edge.getTargetConnector() != null)
                    {
                        org.w3c.dom.Element element2 = TSXMLUtilities.createElement("targetConnector", e);
                        TSXMLUtilities.writeValue(java.lang.String.valueOf(this.getID(edge.getTargetConnector())), element2);
                    }
                }
                TSClippingOffset sourceClipping = edge.getSourceClipping();
                // The element is created even when the offset is not calculated. It then has no
                // attributes, and the reader skips it.
                org.w3c.dom.Element element3 = TSXMLUtilities.createElement("sourceClipping", e);
                if (sourceClipping.isCalculated())
                {
                    TSPoint.RunStaticInit();
                    TSDXMLHelper.WritePointAttributes(new TSPoint(sourceClipping.getXOffset(), sourceClipping.getYOffset()), element3);
                }
                TSClippingOffset targetClipping = edge.getTargetClipping();
                org.w3c.dom.Element element4 = TSXMLUtilities.createElement("targetClipping", e);
                if (targetClipping.isCalculated())
                {
                    TSPoint.RunStaticInit();
                    TSDXMLHelper.WritePointAttributes(new TSPoint(targetClipping.getXOffset(), targetClipping.getYOffset()), element4);
                }
                // With zero path nodes the "bends" element is omitted entirely; the reader accepts
                // its absence.
                if (edge.numberOfPathNodes() > 0)
                {
                    org.w3c.dom.Element element5 = TSXMLUtilities.createElement("bends", e);
                    this.WriteBends(element5);
                }
                // Labels are grouped under "edgeLabels", the same name the reader looks for.
                TSDXMLHelper.WriteLabels(((TSDEdge) this.getEdge()).labels(), this.getEdgeLabelWriter(), e, "edgeLabels");
            }
        }
    }
}
