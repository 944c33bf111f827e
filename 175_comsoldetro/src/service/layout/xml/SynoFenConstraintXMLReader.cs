/*
 * Rebuilds a layout constraint from its XML DOM element by reading child elements and applying
 * them to the constraint returned by getConstraint. processDOMElement runs the base reader first
 * and sets the priority. Then, for SynoFenConstraint instances only, it tests the constraint
 * against each capability interface and calls the matching private process method. Node and edge
 * references are stored as id strings and resolved through getObject, and an unresolved id throws
 * TSObjectNotFoundException. Every child element is optional: when one is absent the matching
 * setter is not called, so the constraint keeps whatever value it already held.
 */
#nullable disable

namespace com.soldetro.service.layout.xml
{
    using com.soldetro.drawing;
    using com.soldetro.graph;
    using com.soldetro.service.xml;
    using com.soldetro.util.xml;
    using IKVM.Attributes;
    using java.util;
    using org.w3c.dom;
    using static com.soldetro.util.xml.TSXMLUtilities;


	/// <summary>
	/// Reading side of the format written by SynoFenConstraintXMLWriter: the element names read
	/// here (noderef, edgeList, firstNodeList, location, spacing and so on) match the ones that
	/// writer creates.
	/// </summary>
	[System.Serializable]
	[SourceFile("SynoFenConstraintXMLReader.java")]
	public class SynoFenConstraintXMLReader : TSConstraintXMLReader
	{
		/// <summary>
		/// Version number for Java-style serialization of this reader.
		/// </summary>
		private const long serialVersionUID = 1L;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SynoFenConstraintXMLReader() : base()
		{
		}

		/// <summary>
		/// Reads the edgeref children of the edgeList element in document order and adds each
		/// resolved edge to the constraint. If edgeList is missing nothing is added, and if it has
		/// no edgeref children the loop does not run.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processEdgeList(Element root, TSHasEdgeListConstraint constraint)
		{

                List edgeList;
                var edgeListElement = findElement(root, "edgeList");

                if (edgeListElement != null)
                {
                    edgeList = getChildrenByName("edgeref", edgeListElement);

                    var iterator = edgeList.iterator();
                    while (iterator.hasNext())
                    {
                        var childElement = (Element)iterator.next();

                        var id = parseStringValue(childElement);

                        // The cast comes before the null check, which works because a null
                        // reference casts to TSDEdge without error; an id that resolves to a
                        // non-edge object throws InvalidCastException instead.
                        var edge = (TSDEdge)getObject(id);

                        if (edge == null)
                        {
                            // Throwing here leaves the edges added in earlier iterations on the
                            // constraint, so a failed read can leave it partly filled.
                            throw new TSObjectNotFoundException(id);
                        }

                        constraint.addEdge(edge);
                    }
                }
            }

		/// <summary>
		/// Same pattern as processEdgeList, but for the nodeList element and its noderef children,
		/// adding each resolved TSDNode through addNode in document order.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processNodeList(Element root, TSHasNodeListConstraint constraint)
		{

                List nodeList;
                var nodeListElement = findElement(root, "nodeList");

                if (nodeListElement != null)
                {
                    nodeList = getChildrenByName("noderef", nodeListElement);

                    var iterator = nodeList.iterator();
                    while (iterator.hasNext())
                    {
                        var childElement = (Element)iterator.next();

                        var id = parseStringValue(childElement);

                        var node = (TSDNode)getObject(id);

                        if (node == null)
                        {
                            // As with edges, nodes added before the unresolved id stay on the
                            // constraint.
                            throw new TSObjectNotFoundException(id);
                        }

                        constraint.addNode(node);
                    }
                }
            }

		/// <summary>
		/// Resolves the noderef that findElement locates under root and sets it as the constraint's
		/// node; without a noderef the node is left unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processNodeReference(Element root, TSHasSingleNodeConstraint constraint)
		{
			Element @ref = findElement(root, "noderef");

                if (@ref != null)
                {
                    var id = parseStringValue(@ref);
                    var node = (TSDNode)getObject(id);
                    if (node == null)
                    {
                        throw new TSObjectNotFoundException(id);
                    }
                    constraint.setNode(node);
                }
            }

		/// <summary>
		/// Fills the two node lists from firstNodeList and secondNodeList independently, so either
		/// list may be missing from the XML without affecting the other. An unresolved id in the
		/// first list throws before the second list is read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processTwoNodeLists(Element root, TSHasTwoNodeListsConstraint constraint)
		{
			List nodeList;
			Element nodeListElement = findElement(root, "firstNodeList");

                if (nodeListElement != null)
                {
                    nodeList = getChildrenByName("noderef", nodeListElement);

                    var iterator = nodeList.iterator();
                    while (iterator.hasNext())
                    {
                        Element childElement = (Element)iterator.next();

                        string id = parseStringValue(childElement);

                        TSDNode node = (TSDNode)getObject(id);

                        if (node == null)
                        {
                            TSObjectNotFoundException tempVar = new TSObjectNotFoundException(id);
					throw tempVar;
                        }

                        constraint.addNodeToFirstList(node);
                    }
                }

                // The element variable is reused for the second list; the first list's nodes have
                // already been added at this point.
                nodeListElement = findElement(root, "secondNodeList");

                if (nodeListElement != null)
                {
                    nodeList = getChildrenByName("noderef", nodeListElement);

                    var iterator = nodeList.iterator();
                    while (iterator.hasNext())
                    {
                        Element childElement = (Element)iterator.next();

                        string id = parseStringValue(childElement);

                        TSDNode node = (TSDNode)getObject(id);

                        if (node == null)
                        {
                            TSObjectNotFoundException tempVar2 = new TSObjectNotFoundException(id);
					throw tempVar2;
                        }

                        constraint.addNodeToSecondList(node);
                    }
                }
            }

		/// <summary>
		/// Location x and y come from attributes of the location element, while the radius comes
		/// from the text value of the radius element. Each part is optional and applied separately.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processCircleFixedRegion(Element root, TSCircleFixedRegionConstraint constraint)
		{
			Element location = findElement(root, "location");

                if (location != null)
                {
                    constraint.setX(parseDoubleAttribute("x", location));
                    constraint.setY(parseDoubleAttribute("y", location));
                }

                Element radiusElement = findElement(root, "radius");

                if (radiusElement != null)
                {
                    constraint.setRadius(parseDoubleValue(radiusElement));
                }
            }

		/// <summary>
		/// The alignment text is a name, mapped to its numeric value through the enumeration
		/// table's alignment category, so the XML holds names rather than numbers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processAlignment(Element root, TSHasAlignmentConstraint constraint)
		{
			Element align = findElement(root, "alignment");

                if (align != null)
                {
                    constraint.setAlignment(TSConstraintEnumerationTable.getTable().getValueForName("alignment", parseStringValue(align)));
                }
            }

		/// <summary>
		/// Same name-to-value mapping as processAlignment, using the direction category.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processDirection(Element root, TSHasDirectionConstraint constraint)
		{
			Element direction = findElement(root, "direction");

                if (direction != null)
                {
                    constraint.setDirection(TSConstraintEnumerationTable.getTable().getValueForName("direction", parseStringValue(direction)));
                }
            }

		/// <summary>
		/// Used for any constraint implementing TSHasDistanceConstraint. The distance is the
		/// element's text parsed as a double, with no range check here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processDistance(Element root, TSHasDistanceConstraint constraint)
		{
			Element distance = findElement(root, "distance");

                if (distance != null)
                {
                    constraint.setDistance(parseDoubleValue(distance));
                }
            }

		/// <summary>
		/// Maps the orientation name to its numeric value; processDOMElement may invert the result
		/// afterwards for withinRangeConstraint elements.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processOrientation(Element root, TSHasOrientationConstraint constraint)
		{
			Element orient = findElement(root, "orientation");

                if (orient != null)
                {
                    constraint.setOrientation(TSConstraintEnumerationTable.getTable().getValueForName("orientation", parseStringValue(orient)));
                }
            }

		/// <summary>
		/// Spacing, like distance, is a plain double in the element text rather than a named value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processSpacing(Element root, TSHasSpacingConstraint constraint)
		{
			Element space = findElement(root, "spacing");

                if (space != null)
                {
                    constraint.setSpacing(parseDoubleValue(space));
                }
            }

		/// <summary>
		/// Reads only the location; unlike processCircleFixedRegion there is no radius.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processPointFixedRegion(Element root, TSPointFixedRegionConstraint constraint)
		{
			Element location = findElement(root, "location");

                if (location != null)
                {
                    constraint.setX(parseDoubleAttribute("x", location));
                    constraint.setY(parseDoubleAttribute("y", location));
                }
            }

		/// <summary>
		/// Resolves a single edgeref to the route constraint's edge. A missing edgeref leaves the
		/// edge unset, and an unresolved id throws TSObjectNotFoundException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void processRouteConstraint(Element root, TSRouteConstraint constraint)
		{
			Element @ref = findElement(root, "edgeref");

                if (@ref != null)
                {
                    var id = parseStringValue(@ref);
                    var edge = (TSDEdge)getObject(id);
                    if (edge == null)
                    {
                        throw new TSObjectNotFoundException(id);
                    }
                    constraint.setEdge(edge);
                }
            }

		/// <summary>
		/// Declared to throw TSObjectNotFoundException for Java callers, which is what the
		/// reference resolvers raise when an id does not resolve.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {"com.soldetro.util.xml.TSObjectNotFoundException"})]
		public override void processDOMElement(Element e)
		{

                base.processDOMElement(e);

                /*
                 * iterate through the child elements and reconstruct the constraint
                 */

                Element elem = findElement(e, "priority");

    if (elem != null)
    {
        // Priority is set for any constraint before the SynoFenConstraint type test, so
        // non-SynoFen constraints still get it.
        getConstraint().setPriority(parseIntValue(elem));
    }

    // Everything below applies only to SynoFenConstraint; other constraints stop after priority.
    if (getConstraint() is SynoFenConstraint)
    {
        SynoFenConstraint tslc = (SynoFenConstraint)getConstraint();

        Element styleElem = findElement(e, "layoutStyle");

                    if (styleElem != null)
                    {
                        // layoutStyle is stored as a plain integer, not mapped through the
                        // enumeration table.
                        tslc.setStyle(parseIntValue(styleElem));
                    }

                    // These are separate if statements rather than an else-if chain, so a
                    // constraint implementing several interfaces has every matching part read, in
                    // the order listed here.
                    if (tslc is TSHasSingleNodeConstraint)
                    {
                        TSHasSingleNodeConstraint c = (TSHasSingleNodeConstraint)tslc;

                        processNodeReference(e, c);
                    }

                    if (tslc is TSHasNodeListConstraint)
                    {
                        TSHasNodeListConstraint c = (TSHasNodeListConstraint)tslc;

                        processNodeList(e, c);
                    }

                    if (tslc is TSHasTwoNodeListsConstraint)
                    {
                        TSHasTwoNodeListsConstraint c = (TSHasTwoNodeListsConstraint)tslc;

                        processTwoNodeLists(e, c);
                    }

                    if (tslc is TSHasEdgeListConstraint)
                    {
                        TSHasEdgeListConstraint c = (TSHasEdgeListConstraint)tslc;

                        processEdgeList(e, c);
                    }

                    if (tslc is TSHasAlignmentConstraint)
                    {
                        TSHasAlignmentConstraint c = (TSHasAlignmentConstraint)tslc;

                        processAlignment(e, c);
                    }

                    if (tslc is TSHasDirectionConstraint)
                    {
                        TSHasDirectionConstraint c = (TSHasDirectionConstraint)tslc;

                        processDirection(e, c);
                    }

                    if (tslc is TSHasOrientationConstraint)
                    {
                        TSHasOrientationConstraint c = (TSHasOrientationConstraint)tslc;

                        processOrientation(e, c);
                        // For a withinRangeConstraint element the orientation read above is
                        // inverted: 1 becomes 0 and any other value becomes 1, so a stored 0 gives
                        // 1 and a stored 1 gives 0. This also runs when no orientation element was
                        // present, in which case the constraint's existing value is the one
                        // inverted.
                        if (e.getNodeName() == "withinRangeConstraint")
                        {
                            if (c.getOrientation() == 1)
                            {
                                c.setOrientation(0);
                            }
                            else
                            {
                                c.setOrientation(1);
                            }
                        }
                    }

                    if (tslc is TSPointFixedRegionConstraint)
                    {
                        TSPointFixedRegionConstraint c = (TSPointFixedRegionConstraint)tslc;

                        processPointFixedRegion(e, c);
                    }

                    if (tslc is TSHasSpacingConstraint)
                    {
                        TSHasSpacingConstraint c = (TSHasSpacingConstraint)tslc;
                        processSpacing(e, c);
                    }

                    if (tslc is TSHasDistanceConstraint)
                    {
                        TSHasDistanceConstraint c = (TSHasDistanceConstraint)tslc;
                        processDistance(e, c);
                    }

                    // A route constraint gets its edge from edgeref, separate from any edgeList
                    // read above.
                    if (tslc is TSRouteConstraint)
                    {
                        TSRouteConstraint c = (TSRouteConstraint)tslc;
                        processRouteConstraint(e, c);
                    }

                    if (tslc is TSCircleFixedRegionConstraint)
                    {
                        TSCircleFixedRegionConstraint c = (TSCircleFixedRegionConstraint)tslc;
                        processCircleFixedRegion(e, c);
                    }
                }
            }
		/// <summary>
		/// Deserialization constructor for .NET serialization; it only forwards to the base class.
		/// </summary>
		[HideFromJava]
		protected SynoFenConstraintXMLReader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
