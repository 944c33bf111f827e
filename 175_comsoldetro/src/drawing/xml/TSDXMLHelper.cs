using System;
using System.Collections.Generic;

using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.util;
using com.soldetro.util.xml;

using org.w3c.dom;


namespace com.soldetro.drawing.xml
{
/// <summary>
/// This class contains the methods needed (in addition to those inherited
/// from the base class) to read the drawing attributes of a graph
/// object from its XML representation.
/// 
/// <para>
/// Some methods of this class are, by default, dependent on method
/// implementations in the other XML support classes, specifically
/// <see cref="PrinoVanXMLReader"/>, <see cref="TSNodeXMLReader"/>,
/// <see cref="TSEdgeXMLReader"/>, and <see cref="TSNestingEdgeXMLReader"/>.
/// The so-called main XML reader classes call these methods
/// only to read the individual objects or to implement highly polymorphic
/// functionality required to read the entire XML document.
/// </para>
/// 
/// <para>
/// Further details are beyond the scope of this introductory discussion.
/// However, you can see the relationship between these classes by looking at 
/// the interactions of the methods:
/// <br></br>
/// <ul>
/// <li>
/// <dd>
/// <code>
/// <see cref="PrinoVanXMLReader.processDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="TSNodeXMLReader.processDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="TSEdgeXMLReader.processDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="TSNestingEdgeXMLReader.processDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="processShape"/>
/// </code>
/// </dd>
/// </li>
/// </ul>
/// </para>
/// 
/// <para>
/// This class contains the methods needed (in addition to those inherited
/// from the base class) write the drawing attributes of a graph object
/// to its XML representation.
/// </para>
/// 
/// <para>
/// Some methods of this class are, by default, dependent on method
/// implementations in the other XML support classes, specifically
/// <see cref="PrinoVanXMLWriter"/>, <see cref="TSNodeXMLWriter"/>,
/// <see cref="TSEdgeXMLWriter"/>, and <see cref="TSNestingEdgeXMLWriter"/>.
/// The so-called main XML writer classes call these methods
/// only to write the individual objects or to implement highly polymorphic
/// functionality required to produce the entire XML document.
/// </para>
/// 
/// <para>
/// Further details are beyond the scope of this introductory discussion.
/// However, you can see the relationship between these classes by looking at 
/// the interactions of the methods:
/// <br></br>
/// <ul>
/// <li>
/// <dd>
/// <code>
/// <see cref="PrinoVanXMLWriter.populateDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="TSNodeXMLWriter.populateDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="TSEdgeXMLWriter.populateDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="TSNestingEdgeXMLWriter.populateDOMElement"/>
/// </code>
/// </dd>
/// <dd>
/// <code>
/// <see cref="writeShape"/>
/// </code>
/// </dd>
/// </li>
/// </ul>
/// </para>
/// </summary>
public class TSDXMLHelper : TSXMLHelper
{

    /// <summary>
    /// Parses the size attribute stored in the DOM element provided and sets
    /// it on the provided solid geometric object.
    /// </summary>
    /// <param name="tssgo"> the object on which to set the size. </param>
    /// <param name="e"> the element to parse. </param>
    /// <param name="tsxmlr"> the XML reader doing the parsing. </param>
    internal static void ReadSize(TSSolidGeometricObject tssgo, Element e, TSXMLReader tsxmlr)
    {
         // A missing size element leaves the object's current size untouched, so a file without
         // sizes keeps whatever size the object was created with.
         Element size = tsxmlr.findElement(e, "size");

        if (size != null)
        {
            // Nodes get their size through setLocalSizeInternal rather than setLocalSize; every
            // other solid object goes through the public setter.
            if (tssgo is TSDNode)
            {
                TSDNode node = (TSDNode)tssgo;
                node.setLocalSizeInternal((TSConstSize)ParseSize(size));
            }
            else
            {
                tssgo.setLocalSize((TSConstSize)ParseSize(size));
            }
        }
    }

    /// <summary>
    /// Parses the offsets for the provided label from the DOM element
    /// provided and sets them in the label.
    /// </summary>
    /// <param name="tsrol"> the object on which to set the offsets. </param>
    /// <param name="e"> the element to parse. </param>
    /// <param name="tsxmlr"> the XML reader doing the parsing. </param>
    internal static void ReadLabelOffsets(TSRectangularObjectLabel tsrol, Element e, TSXMLReader tsxmlr)
    {
        Element proportionalOffset = tsxmlr.findElement(e, "proportionalOffset");
        Element constantOffset = tsxmlr.findElement(e, "constantOffset");

        // Start from the label's current offsets so that a missing element keeps the existing
        // value instead of resetting it to zero.
        TSPoint proportional = new TSPoint(tsrol.getProportionalOffsetX(),tsrol.getProportionalOffsetY());
        if (proportionalOffset != null)
        {
         proportional = ParsePoint(proportionalOffset);
        }

        TSPoint constant = new TSPoint(tsrol.getConstantOffsetX(),tsrol.getConstantOffsetY());
        if (constantOffset != null)
        {
         constant = ParsePoint(constantOffset);
        }

        // Both offset pairs are applied in one call, so a file that holds only one of the two
        // elements still writes back the other pair unchanged.
        tsrol.setLocalOffset(proportional.getX(),proportional.getY(),constant.getX(),constant.getY());
    }

    /// <summary>
    /// Creates a DOM Element representing the output of size of the
    /// provided solid geometric object and attaches it to the provided element.
    /// </summary>
    /// <param name="tssgo"> the object whose sizes will be output. </param>
    /// <param name="e"> the parent element. </param>
    internal static void WriteSize(TSSolidGeometricObject tssgo, Element e)
    {
        // The size is always written, even when it is zero, so ReadSize on the same element always
        // finds a size to restore.
        Element sizeElement = TSXMLUtilities.createElement("size", e);

        WriteSizeAttributes(tssgo.getLocalSize(), sizeElement);
    }

    /// <summary>
    /// Populates the DOM element to represent detailed label information
    /// if for the provided label.
    /// </summary>
    /// <param name="tsrol"> the object whose label parts are getting stored. </param>
    /// <param name="e"> the parent element. </param>
    internal static void WriteLabelOffsets(TSRectangularObjectLabel tsrol, Element e)
    {
        Element proportionalElement = TSXMLUtilities.createElement("proportionalOffset", e);
        WritePointAttributes(tsrol.getProportionalOffset(), proportionalElement);

        Element constantElement = TSXMLUtilities.createElement("constantOffset", e);
        // The constant offset is held as a size but stored with x and y attributes, the same
        // layout as the proportional offset, so ReadLabelOffsets can parse both with ParsePoint.
        WriteSizeAsPoint(tsrol.getConstantOffset(), constantElement);
    }

    /// <summary>
    /// Parses the point values in the DOM element provided.
    /// </summary>
    /// <param name="pointElement"> the element containing the point data. </param>
    /// <returns> a new point created from the data in the element. </returns>
    internal static TSPoint ParsePoint(Element pointElement)
    {
        return new TSPoint(TSXMLUtilities.parseDoubleAttribute("x",pointElement), TSXMLUtilities.parseDoubleAttribute("y",pointElement));
    }

    /// <summary>
    /// Parses the shape from the element provided and sets it to the provided
    /// shape provider.
    /// </summary>
    /// <param name="e"> the element to parse the shape from. </param>
    /// <param name="tshs"> the object on which to set the shape. </param>
    /// <param name="tsxmlr"> the XML reader doing the parsing. </param>
    internal static void ReadShape(Element e, TSHasShape tshs, TSXMLReader tsxmlr)
    {
        tshs.setShape(parseShape(e, tsxmlr));
    }

    /// <summary>
    /// Parses all of the labels for the given element.
    /// </summary>
    /// <param name="e"> the element to parse the labels from. </param>
    /// <param name="tslxmlr"> XML reader for instantiating labels to set on the graph object. </param>
    /// <param name="go"> the object on which to set the label. </param>
    /// <param name="containerTag"> the name of the tag holding all labels. </param>
    internal static void ReadLabels(Element e, TSLabelXMLReader tslxmlr, PrinoVanObject go, string containerTag)
    {
        // The caller's specific container tag is tried first; only when it is absent is the
        // generic "labels" container used.
        Element labelsElement = TSXMLUtilities.findElement(e, containerTag);
        bool oldStyleContainer = false;
        if (labelsElement == null)
        {
            // earlier version of the file format used a generic containing element
            labelsElement = TSXMLUtilities.findElement(e, "labels");
            oldStyleContainer = true;
        }
        if (labelsElement != null)
        {
            java.util.List labelList;
            // In the generic container every child is named "label"; in the specific container the
            // children carry the reader's own tag name, so the child name has to match the
            // container that was found.
            if (oldStyleContainer)
            {
                // label tags
                labelList = TSXMLUtilities.getChildrenByName("label", labelsElement);
            }
            else
            {
                // tags are the main label type
                labelList = TSXMLUtilities.getChildrenByName(tslxmlr.getTagName(), labelsElement);
            }

            java.util.Iterator labelIterator = labelList.iterator();
            while (labelIterator.hasNext())
            {
                Element labelElement = (Element)labelIterator.next();
                // Label ids can be resolved against objects the reader already knows, so the same
                // label is updated in place rather than added to the object a second time.
                string labelID = parseID(labelElement);
                // look to see if we already know this label
                TSLabel tsl = (TSLabel)tslxmlr.getObject(labelID);
                if (tsl == null)
                {
                    // create new label from factory
                    tsl = tslxmlr.addLabel(go);
                    // reference it
                    tslxmlr.setID(labelID, tsl);
                }
                // The reader must be pointed at the label before processDOMElement, because
                // processing writes into whatever label is currently set.
                tslxmlr.setLabel(tsl);

                tslxmlr.processDOMElement(labelElement);
            }
        }
    }

    /// <summary>
    /// Writes the shape of the provided shape provider to the element provided.
    /// </summary>
    /// <param name="tshs"> the object whose shape we need to write. </param>
    /// <param name="tsxmlw"> the XML writer doing the writing. </param>
    /// <param name="e"> the element we're writing the shape to. </param>
    internal static void WriteShapeReference(TSHasShape tshs, TSXMLWriter tsxmlw, Element e)
    {
        // The shared rectangle instance is the fallback when the object's shape is not a
        // TSAbstractShape.
        object shapeObject = TSRectShape.getInstance();

        // special handling for expanded nodes since they hold
        // onto more shapes than normal
        if (tshs is TSDNode && ((TSDNode)tshs).isExpanded())
        {
            // An expanded node writes its pre-expand shape, so reloading restores the shape the
            // node had before it was expanded.
            shapeObject = ((TSDNode)tshs).expandedNodeExtension().getPreExpandShape();
        }
        else if (tshs.getShape() is TSAbstractShape)
        {
            shapeObject = tshs.getShape();
        }

        // if we've already written this reference it
        if (tsxmlw.getID(shapeObject) != null)
        {
            Element shapeRef = TSXMLUtilities.createElement("shape", e);
            TSXMLUtilities.writeStringAttribute("resource", tsxmlw.getID(shapeObject), shapeRef);
        }
        else
        {
            writeShape((TSShape)shapeObject, tsxmlw, e);
        }
    }

    /// <summary>
    /// Writes the provided size to the provided element.
    /// </summary>
    /// <param name="ts"> the size object to write. </param>
    /// <param name="e"> the element in which to attach the size. </param>
    internal static void WriteSizeAttributes(TSConstSize ts, Element e)
    {
        TSXMLUtilities.writeDoubleAttribute("width",ts.getWidth(),e);
        TSXMLUtilities.writeDoubleAttribute("height",ts.getHeight(),e);
    }

    /// <summary>
    /// Writes the provided size to the provided element as x and y
    /// coordinates.
    /// </summary>
    /// <param name="ts"> the size object to write. </param>
    /// <param name="e"> the element in which to attach the size. </param>
    internal static void WriteSizeAsPoint(TSConstSize ts, Element e)
    {
        TSXMLUtilities.writeDoubleAttribute("x",ts.getWidth(),e);
        TSXMLUtilities.writeDoubleAttribute("y",ts.getHeight(),e);
    }

    /// <summary>
    /// Writes all of the labels from the list provided.
    /// </summary>
    /// <param name="tslList"> all of the labels to write. </param>
    /// <param name="tslxmlw"> the XML writer with which to do the writing. </param>
    /// <param name="e"> the object that will contain the written labels. </param>
    /// <param name="containerTag"> the name of the tag holding all labels. </param>
    internal static void WriteLabels(java.util.List tslList, TSLabelXMLWriter tslxmlw, Element e, string containerTag)
    {
        // An empty list writes no container element at all; ReadLabels then finds no container and
        // adds no labels.
        if (!tslList.isEmpty())
        {
            Element containerElement = TSXMLUtilities.createElement(containerTag,e);

            java.util.Iterator labelIterator = tslList.iterator();
            while (labelIterator.hasNext())
            {
                TSLabel tsl = (TSLabel)labelIterator.next();

                Element labelElement = TSXMLUtilities.createElement(tslxmlw.getTagName(),containerElement);

                string id = tslxmlw.getID(tsl);
                if (id != null)
                {
                    // The id element is written only when the writer has one for the label, so
                    // labels without an id are written without one.
                    writeID(id,labelElement);
                }

                // The writer must be pointed at the label before populateDOMElement, since
                // population reads whatever label is currently set.
                tslxmlw.setLabel(tsl);
                tslxmlw.populateDOMElement(labelElement);
            }
        }
    }

    /// <summary>
    /// Writes the point provided into the element provided.
    /// </summary>
    /// <param name="tspoint"> the point object to write. </param>
    /// <param name="e"> the element in which to attach the point. </param>
    internal static void WritePointAttributes(TSConstPoint tspoint, Element e)
    {
        TSXMLUtilities.writeDoubleAttribute("x", tspoint.getX(), e);
        TSXMLUtilities.writeDoubleAttribute("y", tspoint.getY(), e);
    }

    /// <summary>
    /// Parses the size values in the DOM element provided.
    /// </summary>
    /// <param name="sizeElement"> the element containing the size data. </param>
    /// <returns> a new size created from the data in the element. </returns>
    internal static TSSize ParseSize(Element sizeElement)
    {
        return new TSSize(TSXMLUtilities.parseDoubleAttribute("width",sizeElement), TSXMLUtilities.parseDoubleAttribute("height",sizeElement));
    }

    /// <summary>
    /// Parses a shape from the DOM element provided. First looks and sees
    /// if the shape is pulled in by reference.  Otherwise attempts to read
    /// the shape from the element provided.  The shape could be common
    /// like a rect which the API recognizes the same
    /// way it writes it out or it could be a custom shape. This shape would
    /// be a list of points defining a shape.
    /// 
    /// <br></br>
    /// <b>Note</b>: A shape that is not the <i>default</i> one for a
    /// particular type is recognized. For example, setting an <see cref="TSExpandedNodeLabel"/>
    /// to be an oval yields the following: 
    /// <pre>
    /// &lt;shape resource="ID" &gt;
    ///    <code>
    ///    &lt;ovalShape&gt;
    ///      <code>
    ///      &lt;innerRect left="0" bottom="0" right="100" top="100" /&gt;
    ///      </code>
    ///      &lt;id&gt;1&lt;/id&gt;
    ///    &lt;/ovalShape&gt;
    ///    </code>
    ///  &lt;/shape&gt;
    /// </pre>
    /// </summary>
    /// <param name="e"> the element from which to parse the shape information. </param>
    /// <param name="tsxmlr"> the main XML reader calling this function. </param>
    /// <returns> a shape parsed from the element provided. Null if we don't
    /// recognize the shape. </returns>
    public static TSAbstractShape parseShape(Element e, TSXMLReader tsxmlr)
    {
        // A "shape" element is treated as a reference to a shape already read; the resource id is
        // looked up among objects registered earlier, so the referenced shape must appear before
        // it in the document.
        Element shapeElement = tsxmlr.findElement(e, "shape");
        TSAbstractShape tss = null;

        if (shapeElement != null)
        {
            string shapeid = TSXMLUtilities.parseStringAttribute("resource", shapeElement);
            tss = (TSAbstractShape)tsxmlr.getObject(shapeid);
        }
        else
        {
            // Without a reference, the inline shape kinds are tried in a fixed order: rectangle,
            // oval, polygon. If none is present the result stays null.
            shapeElement = TSXMLUtilities.findElement(e, "rectangleShape");
            if (shapeElement == null)
            {
                shapeElement = TSXMLUtilities.findElement(e, "ovalShape");
                if (shapeElement == null)
                {
                    shapeElement = TSXMLUtilities.findElement(e, "polygonShape");
                }
            }

            if (shapeElement != null)
            {
                tss = (TSAbstractShape)processShape(shapeElement, tsxmlr);
            }
        }

        return tss;
    }

    /// <summary>
    /// Reads the shape from the element provided.  The shape could be
    /// common like a rect which the API recognizes the same
    /// way it writes it out or it could be a custom shape. This shape would
    /// be a list of points defining a shape.    The exception to this
    /// is the <see cref="TSRectShape"/>, <see cref="TSOvalShape"/>, and the <see cref="TSPolygonShape"/>. As they are shared shapes, a reference is used to represent
    /// them in the XML.
    /// </summary>
    /// <param name="e"> the element from which to read the shape. </param>
    /// <param name="tsxmlr"> the main reader calling this method. </param>
    /// <returns> a new shape created from the element. </returns>
    public static TSShape processShape(Element e, TSXMLReader tsxmlr)
    {
        // The id is read before the shape is built and registered at the end, so later "shape"
        // references with this id resolve to this instance.
        string resourceid = TSXMLHelper.parseID(e);

        TSAbstractShape shape;
        if (e.getNodeName().Equals("rectangleShape"))
        {
            shape = new TSRectShape();
        }
        else if (e.getNodeName().Equals("ovalShape"))
        {
            shape = new TSOvalShape();
        }
        else
        {
            // special case because we're dealing with a polygon
            java.util.List points = new com.soldetro.common.NodeList();
            java.util.Iterator pointIterator = TSXMLUtilities.getChildrenByName("point", e).iterator();
            while (pointIterator.hasNext())
            {
                Element pointElement = (Element)pointIterator.next();
                TSPoint pt = ParsePoint(pointElement);
                // Stored point coordinates are scaled up by 100, the reverse of writeShape
                // dividing by 100; for example a stored x of 0.5 becomes 50.
                pt.setX(pt.getX() * 100);
                pt.setY(pt.getY() * 100);
                points.add(pt);
            }
            // A polygon element with no point children falls back to the default polygon rather
            // than an empty point list.
            if (points.size() == 0)
            {
                shape = new TSPolygonShape();
            }
            else
            {
                shape = new TSPolygonShape(points);
            }
        }

        Element name = tsxmlr.findElement(e, "name");
        if (name != null)
        {

            shape.setName(TSXMLUtilities.parseStringValue(name));
        }

        Element innerRect = tsxmlr.findElement(e, "innerRect");

        if (innerRect != null)
        {
            // The inner rectangle is scaled by 100 the same way as the points; for example
            // right="1" becomes 100.
            TSConstRect ir = new TSConstRect(TSXMLUtilities.parseDoubleAttribute("left",innerRect) * 100,TSXMLUtilities.parseDoubleAttribute("bottom",innerRect) * 100,TSXMLUtilities.parseDoubleAttribute("right",innerRect) * 100,TSXMLUtilities.parseDoubleAttribute("top",innerRect) * 100);
            shape.setInnerRect(ir);
        }

        tsxmlr.setID(resourceid, shape);

        return shape;
    }

    /// <summary>
    /// Writes the shape provided to the element provided.  The shape could be
    /// common like a rect which the API recognizes the same
    /// way it writes it out or it could be a custom shape. This shape would
    /// be a list of points defining a shape.
    /// 
    /// <br></br>
    /// <b>Note</b>: A shape that is not the <i>default</i> one for a particular
    /// type is recognized. For example, setting an <see cref="com.soldetro.drawing.TSExpandedNodeLabel"/>
    /// to be an oval yields the following: 
    /// <pre>
    /// <code>
    /// &lt;shape resource="ID" &gt;
    ///   <code>
    ///   &lt;ovalShape&gt;
    ///     <code>
    ///     &lt;innerRect left="0" bottom="0" right="100" top="100" /&gt;
    ///     </code>
    ///     &lt;id&gt;1&lt;/id&gt;
    ///   &lt;/ovalShape&gt;
    ///   </code>
    /// &lt;/shape&gt;
    /// </code>
    /// </pre>
    /// </summary>
    /// <param name="tss"> the shape that needs to be written out. </param>
    /// <param name="tsxmlw"> the main writer calling this method. </param>
    /// <param name="e"> the element in which the shape will be stored. </param>
    public static void writeShape(TSShape tss, TSXMLWriter tsxmlw, Element e)
    {
        Element shapeElement;
        if (tss is TSRectShape)
        {
            shapeElement = TSXMLUtilities.createElement("rectangleShape", e);
        }
        else if (tss is TSOvalShape)
        {
            shapeElement = TSXMLUtilities.createElement("ovalShape", e);
        }
        else
        {
            shapeElement = TSXMLUtilities.createElement("polygonShape", e);
            java.util.Iterator points = ((TSPolygonShape)tss).points().iterator();
            while (points.hasNext())
            {
                TSConstPoint point = (TSConstPoint)points.next();
                Element pointElement = TSXMLUtilities.createElement("point", shapeElement);
                // Points are divided by 100 when written, so the file holds values at one
                // hundredth of the in-memory scale; for example x = 50 is stored as 0.5.
                TSPoint p = new TSPoint(point.getX() / 100, point.getY() / 100);
                WritePointAttributes(p, pointElement);
            }
        }

        // output a standard id element for resource mapping
        TSXMLHelper.writeID(tsxmlw.getID(tss), shapeElement);

        // output name too
        if (tss.getName() != null)
        {
            Element nameElement = TSXMLUtilities.createElement("name", shapeElement);
            TSXMLUtilities.writeValue(tss.getName(),nameElement);
        }
        // The inner rectangle is always written, divided by 100 like the points, and is multiplied
        // back by 100 on read.
        Element innerRectElement = TSXMLUtilities.createElement("innerRect", shapeElement);
        TSXMLUtilities.writeDoubleAttribute("left",tss.getInnerRect().getLeft() / 100,innerRectElement);
        TSXMLUtilities.writeDoubleAttribute("bottom",tss.getInnerRect().getBottom() / 100,innerRectElement);
        TSXMLUtilities.writeDoubleAttribute("right",tss.getInnerRect().getRight() / 100,innerRectElement);
        TSXMLUtilities.writeDoubleAttribute("top",tss.getInnerRect().getTop() / 100,innerRectElement);
    }
}
}
