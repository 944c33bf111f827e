/*
 * Reads one "edgeLabel" element. The base label reader runs first, then the optional
 * distanceFromSource and constantOffset values are applied to the label. New labels are created
 * through addLabel on the owning object, which must be a TSDEdge.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util.xml;
using IKVM.Attributes;

namespace com.soldetro.drawing.xml
{
    [Serializable]
    public class TSEdgeLabelXMLReader : TSLabelXMLReader
    {
        private const long serialVersionUID = 1L;

        public TSEdgeLabelXMLReader()
        {
            setTagName("edgeLabel");
        }

        public virtual TSEdgeLabel getEdgeLabel() => 
            ((TSEdgeLabel) getLabel());

        /// <summary>
        /// The cast requires the owning object to be a TSDEdge. The label is created by the edge's
        /// own addLabel.
        /// </summary>
        protected internal override TSLabel addLabel(PrinoVanObject tsgo) => 
            ((TSDEdge) tsgo).addLabel();

        [Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
        public override void processDOMElement(org.w3c.dom.Element e)
        {
            base.processDOMElement(e);
            // Both children are optional; when one is absent, that property of the label keeps its
            // current value.
            org.w3c.dom.Element element = this.findElement(e, "distanceFromSource");
            if (element != null)
            {
                this.getEdgeLabel().setDistanceFromSource(TSXMLUtilities.parseDoubleValue(element));
            }
            org.w3c.dom.Element element2 = this.findElement(e, "constantOffset");
            if (element2 != null)
            {
                TSPoint point = TSDXMLHelper.ParsePoint(element2);
                // The point's X and Y become the label's local offset. The writer produces them
                // from the offset's width and height.
                this.getEdgeLabel().setLocalOffset(point.getX(), point.getY());
            }
        }

        [HideFromJava]
        protected TSEdgeLabelXMLReader(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
        {
        }
    }
}
