using System;
using System.Runtime.Serialization;

using com.soldetro.drawing.geometry;
using com.soldetro.graph.xml;
using com.soldetro.util.xml;

using org.w3c.dom;


namespace com.soldetro.drawing.xml
{

/// <summary>
/// This class contains the methods needed to read the unique attributes of
/// <see cref="com.soldetro.drawing.TSConnector"/> objects
/// from an XML DOM.
/// 
/// <para>
/// The XML Reader API encompasses three sets of classes, each focused
/// on different piece of graph objects. The one that has the
/// attributes, another for the collections, and this API. This API
/// adds the methods and fields required to read a specific graph object.
/// </para>
/// 
/// <para>
/// The XML reader and writer for a <see cref="com.soldetro.drawing.TSConnector"/> are intended to be
/// attached to an instance of the <see cref="TSEdgeXMLReader"/> or <seealso cref="TSNestingEdgeXMLReader"/>
/// class, using <code><see cref="TSEdgeXMLReader.setStartConnectorReader"/></code>
/// or <code><see cref="TSEdgeXMLReader.setEndConnectorReader"/></code> or both. 
/// </para>
/// </summary>
/// <seealso cref="TSEdgeXMLReader"/>
/// <seealso cref="TSEdgeXMLWriter"/>
/// <seealso cref="TSNestingEdgeXMLReader"/>
/// <seealso cref="TSNestingEdgeXMLWriter"/>
/// <seealso cref="TSConnectorXMLWriter"/>
/// 
[Serializable]
public class TSConnectorXMLReader : TSXMLReader
{
    /// <summary>
    /// The connector for which this API was parsed. </summary>
    internal TSConnector connector;

    /// <summary>
    /// The connector label reader for parsing the labels of the parent
    /// connector. </summary>
    internal TSConnectorLabelXMLReader connectorLabelReader;

    /// <summary>
    /// The attribute reader. This instance is used to parse the various
    /// generically stored attribute types in the connector attribute map.
    /// </summary>
    internal TSAttributeXMLReader attributeReader;

    private const long serialVersionUID = 1L;

    /// <summary>
    /// Returns the attribute reader being used by this API.
    /// </summary>
    public virtual TSAttributeXMLReader getAttributeReader()
    {
        return attributeReader;
    }

    /// <summary>
    /// Returns the connector being parsed by this API.
    /// </summary>
    public virtual TSConnector getConnector()
    {
        return connector;
    }

    /// <summary>
    /// Returns the connector label reader being used by this API.
    /// </summary>
    public virtual TSConnectorLabelXMLReader getConnectorLabelReader()
    {
        return connectorLabelReader;
    }

    /// <summary>
    /// Instantiate a new attribute reader to be used for parsing
    /// attribute information specific to
    /// <see cref="TSConnector"/> objects.
    /// </summary>
    protected internal virtual TSAttributeXMLReader newAttributeXMLReader()
    {
        return new TSAttributeXMLReader();
    }

    /// <summary>
    /// Instantiate a new connector label reader to be used for parsing
    /// connector labels that may be part of this connector.
    /// </summary>
    protected internal virtual TSConnectorLabelXMLReader newConnectorLabelReader()
    {
        return new TSConnectorLabelXMLReader();
    }

    /// <summary>
    /// Sets a specific attribute reader to be used for parsing the
    /// attributes while parsing <see cref="TSConnector"/> objects.
    /// </summary>
    /// <param name="tsaxmlr"> the attribute reader to use for parsing the
    /// connector attributes. </param>
    public virtual void setAttributeReader(TSAttributeXMLReader tsaxmlr)
    {
        this.attributeReader = tsaxmlr;
        tsaxmlr.setParent(this);
    }

    /// <summary>
    /// Sets a specific connector label reader to be used for
    /// parsing the label for a connector.
    /// </summary>
    /// <param name="tsclxmlr"> the reader to use for parsing the
    /// connector label. </param>
    public virtual void setConnectorLabelReader(TSConnectorLabelXMLReader tsclxmlr)
    {
        this.connectorLabelReader = tsclxmlr;
        tsclxmlr.setParent(this);
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TSConnectorXMLReader()
    {

        // The label reader and attribute reader are created through overridable factories, and
        // each gets this reader as its parent.
        setConnectorLabelReader(newConnectorLabelReader());
        setAttributeReader(newAttributeXMLReader());
        setTagName("connector");
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    protected TSConnectorXMLReader(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Sets the connector to which this reader will store new
    /// attributes as it parses an XML document.
    /// </summary>
    /// <param name="tsc"> the connector to configure this parser to populate. </param>
    public virtual void setConnector(TSConnector tsc)
    {
        this.connector = tsc;
    }

    /// <summary>
    /// Processes a new connector element (a DOM element) from the
    /// XML document.
    /// </summary>
    /// <param name="e"> the element to parse. </param>
    public override void processDOMElement(Element e)
    {

        TSConnector tsc = getConnector();

        // name (if specified)
        TSXMLHelper.parseName(tsc, e, this);

        // attributes
        TSXMLHelper.parseAttributes(tsc, getAttributeReader(), e, this);

        // drawing attributes
        TSDXMLHelper.ReadSize(tsc, e, this);
        // The shape is read after the size; if no shape element is found the connector's shape is
        // set to null.
        TSDXMLHelper.ReadShape(e, tsc, this);

        // Each offset pair is applied only when its element is present; otherwise the connector
        // keeps its current offsets.
        Element proportionalOffset = findElement(e, "proportionalOffset");
        if (proportionalOffset != null)
        {
            TSPoint tspRatio = TSDXMLHelper.ParsePoint(proportionalOffset);
            tsc.setProportionalXOffset(tspRatio.getX());
            tsc.setProportionalYOffset(tspRatio.getY());
        }

        Element constantOffset = findElement(e, "constantOffset");
        if (constantOffset != null)
        {
            TSPoint tspConstant = TSDXMLHelper.ParsePoint(constantOffset);
            tsc.setConstantXOffset(tspConstant.getX());
            tsc.setConstantYOffset(tspConstant.getY());
        }

        // labels
        TSDXMLHelper.ReadLabels(e, getConnectorLabelReader(), getConnector(), "connectorLabels");
    }
}
}
