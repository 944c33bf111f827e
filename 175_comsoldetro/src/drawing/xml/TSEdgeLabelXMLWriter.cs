/*
 * Writes one "edgeLabel" element. After the base label content, it always adds constantOffset and
 * distanceFromSource children, which TSEdgeLabelXMLReader reads back.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.util.xml;

namespace com.soldetro.drawing.xml
{
    public class TSEdgeLabelXMLWriter : TSLabelXMLWriter
    {
        public TSEdgeLabelXMLWriter()
        {
            setTagName("edgeLabel");
        }

        public virtual TSEdgeLabel getEdgeLabel() => 
            ((TSEdgeLabel) getLabel());

        public override void populateDOMElement(org.w3c.dom.Element e)
        {
            base.populateDOMElement(e);
            org.w3c.dom.Element element = TSXMLUtilities.createElement("constantOffset", e);
            TSPoint.RunStaticInit();
            // The local offset's width and height are written as the point's X and Y.
            TSDXMLHelper.WritePointAttributes(new TSPoint(this.getEdgeLabel().getLocalOffset().getWidth(), this.getEdgeLabel().getLocalOffset().getHeight()), element);
            org.w3c.dom.Element element2 = TSXMLUtilities.createElement("distanceFromSource", e);
            // The distance is written as text from java.lang.String.valueOf; the reader parses it
            // with parseDoubleValue.
            TSXMLUtilities.writeValue(java.lang.String.valueOf(this.getEdgeLabel().getDistanceFromSource()), element2);
        }
    }
}
