/*
 * Reads the drawing-specific part of an edge from an XML element, after the base edge reader has
 * handled the generic part. It resolves source and target connectors by ID, applies source and
 * target clipping offsets, adds bend points to the edge's path, and hands the "edgeLabels" group
 * to a separate label reader. The constructor installs that label reader through
 * setEdgeLabelReader, which also makes this reader its parent. All of this happens only when the
 * edge being read is a TSDEdge. A connector ID that cannot be resolved stops the read with a
 * TSObjectNotFoundException.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.util.xml;
using IKVM.Attributes;

namespace com.soldetro.drawing.xml
{
    [Serializable]
    public class TSDEdgeXMLReader : TSEdgeXMLReader
    {
        /// <summary>
        /// Label reader used for the "edgeLabels" group. It is set through setEdgeLabelReader so
        /// that its parent link back to this reader is kept.
        /// </summary>
        internal TSEdgeLabelXMLReader EdgeLabelReader;
        private const long serialVersionUID = 1L;

        private void ReadBends(org.w3c.dom.Element bendsElement)
        {
            // A missing "bends" element means the edge has no bends to add, so nothing happens.
            if (bendsElement != null)
            {
                // Every "point" child of the bends element is passed to ReadBend, in the order the
                // returned list iterates them.
                java.util.Iterator enumerator = TSXMLUtilities.getChildrenByName("point", bendsElement).iterator();
                while (true)
                {
                    if (!enumerator.hasNext())
                    {
                        break;
                    }
                    org.w3c.dom.Element elem = (org.w3c.dom.Element) enumerator.next();
                    ReadBend(elem);
                }
            }
        }

        private void ReadBend(org.w3c.dom.Element pointElement)
        {
            // The cast relies on ReadBends being called only from the branch of processDOMElement
            // that has already checked the edge is a TSDEdge.
            TSDEdge edge = (TSDEdge) getEdge();
            TSPoint point = TSDXMLHelper.ParsePoint(pointElement);
            // Each parsed point becomes a local path node, added against the edge returned by
            // getTargetEdge().
            edge.addLocalPathNode(edge.getTargetEdge(), point);
        }

        public virtual TSEdgeLabelXMLReader getEdgeLabelReader() => 
            this.EdgeLabelReader;

        protected internal virtual TSEdgeLabelXMLReader newEdgeLabelReader() => 
            new TSEdgeLabelXMLReader();

        public virtual void setEdgeLabelReader(TSEdgeLabelXMLReader tselxmlr)
        {
            // Assigning the field directly would skip the setParent link, so replacements should
            // go through this method.
            this.EdgeLabelReader = tselxmlr;
            this.EdgeLabelReader.setParent(this);
        }

        public TSDEdgeXMLReader()
        {
            // The label reader comes from the virtual newEdgeLabelReader, so a subclass can supply
            // a different label reader type.
            this.setEdgeLabelReader(this.newEdgeLabelReader());
        }

        [Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
        public override void processDOMElement(org.w3c.dom.Element e)
        {
            // The base reader handles the generic edge content first. For an edge that is not a
            // TSDEdge, everything below is skipped and the edge stays as the base reader left it.
            base.processDOMElement(e);
            if (this.getEdge() is TSDEdge)
            {
                TSDEdge edge = (TSDEdge) this.getEdge();
                // The connector element holds an ID that is looked up with getObject. If the
                // element is absent, the connector is left unchanged. If the ID is present but
                // resolves to null, a TSObjectNotFoundException carrying that ID is thrown.
                org.w3c.dom.Element element = TSXMLUtilities.findElement(e, "sourceConnector");
                if (element != null)
                {
                    string str = TSXMLUtilities.parseStringValue(element);
                    TSConnector obj = (TSConnector) this.getObject(str);
                    if (obj != null)
                    {
                        edge.setSourceConnector(obj);
                    }
                    else
                    {
                        throw new TSObjectNotFoundException(str);
                    }
                }
                org.w3c.dom.Element element2 = TSXMLUtilities.findElement(e, "targetConnector");
                if (element2 != null)
                {
                    string str2 = TSXMLUtilities.parseStringValue(element2);
                    TSConnector connector2 = (TSConnector) this.getObject(str2);
                    if (connector2 != null)
                    {
                        edge.setTargetConnector(connector2);
                    }
                    else
                    {
                        throw new TSObjectNotFoundException(str2);
                    }
                }
                // An attribute-less clipping element is skipped and the clipping is not changed.
                // The writer emits exactly this form when the offset is not calculated.
                org.w3c.dom.Element element3 = this.findElement(e, "sourceClipping");
                if ((element3 != null) && element3.hasAttributes())
                {
                    TSPoint point = TSDXMLHelper.ParsePoint(element3);
                    edge.setSourceClipping(point.getX(), point.getY(), true);
                }
                org.w3c.dom.Element element4 = this.findElement(e, "targetClipping");
                if ((element4 != null) && element4.hasAttributes())
                {
                    TSPoint point2 = TSDXMLHelper.ParsePoint(element4);
                    edge.setTargetClipping(point2.getX(), point2.getY(), true);
                }
                // The bends element may be absent; ReadBends treats null as no bends.
                org.w3c.dom.Element element5 = TSXMLUtilities.findElement(e, "bends");
                this.ReadBends(element5);
                // Labels are read from the "edgeLabels" group, using the edge label reader, onto
                // this edge.
                TSDXMLHelper.ReadLabels(e, (TSLabelXMLReader) this.getEdgeLabelReader(), (PrinoVanObject) edge, "edgeLabels");
            }
        }

        /// <summary>
        /// Serialization constructor that only forwards to the base class.
        /// </summary>
        [HideFromJava]
        protected TSDEdgeXMLReader(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
        {
        }
    }
}
