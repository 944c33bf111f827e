using com.soldetro.drawing.geometry;
using com.soldetro.graph.xml;
using com.soldetro.util;
using com.soldetro.util.xml;

using org.w3c.dom;


namespace com.soldetro.drawing.xml
{
/// <summary>
/// This class contains the methods needed to write the unique attributes of
/// <see cref="TSConnector"/> objects
/// to an XML DOM.
/// 
/// <para>
/// The XML writer API encompasses three sets of classes, each focused
/// on different piece of graph objects. The one that has the
/// attributes, another for the collections, and this API. This API
/// adds the methods and fields required to write a specific graph object.
/// </para>
/// 
/// <para>
/// The XML reader and writer for a <see cref="TSConnector"/> are intended
/// to be attached to an instance of the <see cref="TSEdgeXMLWriter"/> or
/// <seealso cref="TSNestingEdgeXMLWriter"/> class, using <code><see cref="TSEdgeXMLWriter.setStartConnectorWriter"/></code>
/// or <code><see cref="TSEdgeXMLWriter.setEndConnectorLabelWriter"/></code>, or
/// both. 
/// </para>
/// </summary>
/// <seealso cref="TSEdgeXMLReader"/>
/// <seealso cref="TSEdgeXMLWriter"/>
/// <seealso cref="TSNestingEdgeXMLReader"/>
/// <seealso cref="TSNestingEdgeXMLWriter"/>
/// <seealso cref="TSConnectorXMLReader"/>
/// 
public class TSConnectorXMLWriter : TSXMLWriter
{
    /// <summary>
    /// The connector for which this API was written. </summary>
    internal TSConnector connector;

    /// <summary>
    /// The connector label writer for writing connector labels on the
    /// parent connector. </summary>
    internal TSConnectorLabelXMLWriter connectorLabelWriter;

    /// <summary>
    /// The attribute writer. This instance is used to write the various
    /// generically stored attribute types in the connector attribute map.
    /// </summary>
    internal TSAttributeXMLWriter attributeWriter;

    /// <summary>
    /// Returns the attribute writer being used by this API.
    /// </summary>
    public virtual TSAttributeXMLWriter getAttributeWriter()
    {
        return attributeWriter;
    }

    /// <summary>
    /// Returns the connector being written by this API.
    /// </summary>
    public virtual TSConnector getConnector()
    {
        return connector;
    }

    /// <summary>
    /// Returns the connector label writer being used by this API.
    /// </summary>
    public virtual TSConnectorLabelXMLWriter getConnectorLabelWriter()
    {
        return connectorLabelWriter;
    }

    /// <summary>
    /// Instantiate a new attribute writer to be used for writing
    /// attribute information specific to
    /// <see cref="TSConnector"/> objects.
    /// </summary>
    protected internal virtual TSAttributeXMLWriter newAttributeXMLWriter()
    {
        return new TSAttributeXMLWriter();
    }

    /// <summary>
    /// Instantiate a new connector label writer to be used for writing
    /// connector labels that may be part of this connector.
    /// </summary>
    protected internal virtual TSConnectorLabelXMLWriter newConnectorLabelXMLWriter()
    {
        return new TSConnectorLabelXMLWriter();
    }

    /// <summary>
    /// Sets a specific attribute writer to be used for writing the
    /// attributes while writing <see cref="TSConnector"/> objects.
    /// </summary>
    /// <param name="tsaxmlw"> the attribute writer to use for writing the
    /// connector attributes. </param>
    public virtual void setAttributeWriter(TSAttributeXMLWriter tsaxmlw)
    {
        this.attributeWriter = tsaxmlw;
        tsaxmlw.setParent(this);
    }

    /// <summary>
    /// Sets a specific connector label writer to be used for
    /// writing the label for a connector.
    /// </summary>
    /// <param name="tsclxmlw"> the writer to use for writing the
    /// connector label. </param>
    public virtual void setConnectorLabelWriter(TSConnectorLabelXMLWriter tsclxmlw)
    {
        this.connectorLabelWriter = tsclxmlw;
        tsclxmlw.setParent(this);
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TSConnectorXMLWriter()
    {

        setConnectorLabelWriter(newConnectorLabelXMLWriter());
        setTagName("connector");
        setAttributeWriter(newAttributeXMLWriter());
    }

    /// <summary>
    /// Sets the connector whose attributes this writer will store
    /// as it writes an XML document.
    /// </summary>
    /// <param name="tsc"> the connector to configure this writer to write. </param>
    public virtual void setConnector(TSConnector tsc)
    {
        this.connector = tsc;
    }

    /// <summary>
    /// Populates the DOM element with the attributes of the
    /// <see cref="TSConnector"/>.
    /// </summary>
    /// <param name="e"> the DOM element with which to populate the DOM. </param>
    public override void populateDOMElement(Element e)
    {

        TSConnector tsc = getConnector();

        // name (if specified)
        TSXMLHelper.writeName(tsc, e, this);

        // attributes
        TSXMLHelper.writeAttributes(tsc, getAttributeWriter(), e, this);

        // drawing attributes
        TSDXMLHelper.WriteSize(tsc, e);

        // Both offset elements are always written, so the reader always finds values to restore;
        // the constant offset goes through a size so it is stored with x and y attributes.
        Element proportionalElement = TSXMLUtilities.createElement("proportionalOffset", e);
        TSPoint tspPropOffs = new TSPoint(tsc.getProportionalXOffset(),tsc.getProportionalYOffset());
        TSDXMLHelper.WritePointAttributes(tspPropOffs, proportionalElement);
        Element constantElement = TSXMLUtilities.createElement("constantOffset", e);
        TSSize tssConsOffs = new TSSize(tsc.getConstantXOffset(),tsc.getConstantYOffset());
        TSDXMLHelper.WriteSizeAsPoint(tssConsOffs, constantElement);

        // The shape is written after the offsets; a shape already given an id is written only as a
        // reference.
        TSDXMLHelper.WriteShapeReference(tsc, this, e);

        // labels
        TSDXMLHelper.WriteLabels(tsc.labels(), getConnectorLabelWriter(), e, "connectorLabels");
    }
}
}
