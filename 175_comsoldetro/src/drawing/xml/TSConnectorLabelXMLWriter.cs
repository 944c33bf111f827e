using org.w3c.dom;

namespace com.soldetro.drawing.xml
{

/// <summary>
/// This class contains the methods needed to write the unique attributes of
/// <see cref="com.soldetro.drawing.TSConnectorLabel"/>
/// objects to an XML DOM.
/// 
/// <para>
/// The XML writer API encompasses three sets of classes, each focused
/// on different piece of graph objects. The one that has the
/// attributes, another for the collections, and this API. This API
/// adds the methods and fields required to write a specific label.
/// </para>
/// 
/// <para>
/// The XML reader and writer for a <see cref="com.soldetro.drawing.TSConnectorLabel"/> are intended to be attached
/// to an instance of the <see cref="TSEdgeXMLWriter"/> or <see cref="TSNestingEdgeXMLWriter"/>
/// class, using one or both of 
/// <code><see cref="TSEdgeXMLWriter.setStartConnectorLabelWriter"/></code>
/// or <code><see cref="TSEdgeXMLWriter.setEndConnectorLabelWriter"/></code>.
/// </para>
/// </summary>
/// <seealso cref="TSEdgeXMLReader"/>
/// <seealso cref="TSEdgeXMLWriter"/>
/// <seealso cref="TSNestingEdgeXMLReader"/>
/// <seealso cref="TSNestingEdgeXMLWriter"/>
/// <seealso cref="TSConnectorLabelXMLWriter"/>
/// 
public class TSConnectorLabelXMLWriter : TSLabelXMLWriter
{
    /// <summary>
    /// Returns the connector label to which this API is attached.
    /// </summary>
    public virtual TSConnectorLabel getConnectorLabel()
    {
        return (TSConnectorLabel)getLabel();
    }

    /// <summary>
    /// Default constructor sets the tag name
    /// for a <see cref="com.soldetro.drawing.TSConnectorLabel"/>
    /// which is: <i>connectorLabel</i>.
    /// </summary>
    public TSConnectorLabelXMLWriter() : base()
    {

        // The tag name set here is the child element name WriteLabels creates and ReadLabels looks
        // for inside the specific label container.
        setTagName("connectorLabel");
    }

    /// <summary>
    /// Populates the DOM element provided with the data from the
    /// <see cref="com.soldetro.drawing.TSConnectorLabel"/>.
    /// </summary>
    /// <param name="e"> the DOM element with which to populate the DOM. </param>
    public override void populateDOMElement(Element e)
    {

        // The base label data is written first and the offsets are appended after it in the same
        // element.
        base.populateDOMElement(e);

        // extra drawing data
        TSDXMLHelper.WriteLabelOffsets((TSRectangularObjectLabel)getConnectorLabel(), e);
    }
}
}
