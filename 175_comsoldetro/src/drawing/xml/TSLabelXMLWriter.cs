using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.util;
using com.soldetro.util.xml;

using org.w3c.dom;


namespace com.soldetro.drawing.xml
{
/// <summary>
/// Abstract base class that all label XML writers should inherit
/// from.
/// 
/// <para>
/// The XML writer API encompasses three sets of classes, each focused
/// on different piece of graph objects. The one that has the
/// attributes, another for the collections, and this API. This API
/// is used to attach all the methods and fields necessary to write
/// the label to the XML.
/// </para>
/// </summary>
public abstract class TSLabelXMLWriter : TSXMLWriter
{
    /// <summary>
    /// The label to which this writer is attached. </summary>
    internal TSLabel label;

    /// <summary>
    /// The attribute writer. This instance is used to iterate through
    /// and output all the different types of known attributes for the
    /// label.
    /// </summary>
    internal TSAttributeXMLWriter attributeWriter;

    /// <summary>
    /// Returns the attribute XML writer being used by this API (if set).
    /// </summary>
    public virtual TSAttributeXMLWriter getAttributeWriter()
    {
        return attributeWriter;
    }

    /// <summary>
    /// Returns the reference to the label this writer is currently
    /// setup to write.
    /// </summary>
    public virtual TSLabel getLabel()
    {
        return label;
    }

    /// <summary>
    /// Instantiate a new attribute writer to be used for parsing
    /// attribute information specific to
    /// <see cref="com.soldetro.drawing.TSLabel"/> objects.
    /// </summary>
    protected internal virtual TSAttributeXMLWriter newAttributeXMLWriter()
    {
        return new TSAttributeXMLWriter();
    }

    /// <summary>
    /// Sets a specific attribute writer to be used for parsing the
    /// attributes while writing
    /// <see cref="com.soldetro.drawing.TSLabel"/> objects.
    /// </summary>
    /// <param name="tsaxmlw"> the attribute writer to use for parsing the
    /// node label attributes. </param>
    public virtual void setAttributeWriter(TSAttributeXMLWriter tsaxmlw)
    {
        this.attributeWriter = tsaxmlw;
        // The attribute writer is given this label writer as its parent when it is assigned.
        tsaxmlw.setParent(this);
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TSLabelXMLWriter()
    {

        // The attribute writer is created through the overridable factory, so subclasses can
        // supply their own writer.
        setAttributeWriter(newAttributeXMLWriter());
    }

    /// <summary>
    /// Sets the label to be written.
    /// </summary>
    /// <param name="tsl"> the label to write. </param>
    public virtual void setLabel(TSLabel tsl)
    {
        this.label = tsl;
    }

    /// <summary>
    /// Populates the DOM element provided with the basic set of all objects
    /// of type <see cref="TSLabel"/>.
    /// </summary>
    /// <param name="e"> the DOM element with which to populate the DOM. </param>
    public override void populateDOMElement(Element e)
    {

        // name (if specified)
        TSXMLHelper.writeName(getLabel(), e, this);

        // attributes
        TSXMLHelper.writeAttributes(getLabel(), getAttributeWriter(), e, this);

        // drawing attributes
        TSDXMLHelper.WriteSize(getLabel(), e);
    }
}
}
