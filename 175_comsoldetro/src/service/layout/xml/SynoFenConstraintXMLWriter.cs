/*
 * Builds the XML DOM element for a layout constraint, the writing side of the format
 * SynoFenConstraintXMLReader reads. populateDOMElement runs the base writer, then for a
 * SynoFenConstraint writes priority and layoutStyle and picks one branch by the first capability
 * interface the constraint implements. That branch writes node or edge references as id strings
 * from getID. It then hands off to a type-specific writer chosen by the concrete constraint class,
 * which adds orientation, alignment, direction, spacing, distance or location children. Named
 * values are converted to text through TSConstraintEnumerationTable.
 */
#nullable disable

namespace com.soldetro.service.layout.xml
{
    using com.soldetro.drawing;
    using com.soldetro.graph;
    using com.soldetro.service.xml;
    using com.soldetro.util.xml;
    using IKVM.Attributes;
    using java.lang;
    using java.util;
    using org.w3c.dom;
    using static com.soldetro.util.xml.TSXMLUtilities;


	/// <summary>
	/// Writes children under the element it is given; getNameForConstraint supplies the name
	/// registered for a constraint's class.
	/// </summary>
	[SourceFile("SynoFenConstraintXMLWriter.java")]
	public class SynoFenConstraintXMLWriter : TSConstraintXMLWriter
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SynoFenConstraintXMLWriter() : base()
		{
		}

		/// <summary>
		/// The edgeList element is created even when the constraint has no edges, so an empty list
		/// is written as an empty element rather than omitted.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeEdgeList(TSHasEdgeListConstraint constraint, Element root)
		{
			Element edgeListElement = createElement("edgeList", root);

			var iterator = constraint.getEdgeList().iterator();

			while (iterator.hasNext())
			{
				var edge = (TSDEdge)iterator.next();

				Element edgeRefElement = createElement("edgeref", edgeListElement);

				// Each edge becomes an edgeref whose text is its id as a string, in the iteration
				// order of getEdgeList.
				writeValue(String.valueOf(getID(edge)), edgeRefElement);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeNodeList(TSHasNodeListConstraint constraint, Element root)
		{
			Element nodeListElement = createElement("nodeList", root);

			var iterator = constraint.getNodeList().iterator();

			while (iterator.hasNext())
			{
				var node = (TSDNode)iterator.next();

				Element nodeRefElement = createElement("noderef", nodeListElement);

				writeValue(String.valueOf(getID(node)), nodeRefElement);
			}

			// After the node list, the concrete constraint class selects one extra writer. The
			// checks are an else-if chain, so only the first matching type writes its fields.
			if (constraint is TSBandFloatingRegionConstraint)
			{
				writeBandFloatingRegion((TSBandFloatingRegionConstraint)constraint, root);
			}
			else if (constraint is TSSequenceConstraint)
			{
				writeSequenceConstraint((TSSequenceConstraint)constraint, root);
			}
			else if (constraint is TSAlignmentConstraint)
			{
				writeAlignmentConstraint((TSAlignmentConstraint)constraint, root);
			}
			else if (constraint is TSRouteConstraint)
			{
				writeRouteConstraint((TSRouteConstraint)constraint, root);
			}
			else if (constraint is TSCircleFixedRegionConstraint)
			{
				writeCircleFixedRegion((TSCircleFixedRegionConstraint)constraint, root);
			}
		}

		/// <summary>
		/// Writes the noderef only when a node is set, so a constraint with no node produces no
		/// noderef; the point-location step below runs either way.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeNodeReference(TSHasSingleNodeConstraint constraint, Element root)
		{
			var node = constraint.getNode();
			if (node != null)
			{
				Element nodeReferenceElement = createElement("noderef", root);

				writeValue(getID(node), nodeReferenceElement);
			}

			if (constraint is TSPointFixedRegionConstraint)
			{
				writePointFixedRegion((TSPointFixedRegionConstraint)constraint, root);
			}
		}

		/// <summary>
		/// Both list elements are always created, even when empty, and each node becomes a noderef
		/// holding its id. The separation fields are appended afterwards only for
		/// TSSeparationConstraint.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeTwoNodeLists(TSHasTwoNodeListsConstraint constraint, Element root)
		{
			var firstList = constraint.getFirstNodeList();

			Element firstNodeListElement = createElement("firstNodeList", root);

			var iterator = firstList.iterator();

			while (iterator.hasNext())
			{
				var node = (TSDNode)iterator.next();

				Element nodeRefElement = createElement("noderef", firstNodeListElement);

				writeValue(String.valueOf(getID(node)), nodeRefElement);
			}


			var secondList = constraint.getSecondNodeList();

			Element secondNodeListElement = createElement("secondNodeList", root);

			iterator = secondList.iterator();

			while (iterator.hasNext())
			{
				var node = (TSDNode)iterator.next();

				Element nodeRefElement = createElement("noderef", secondNodeListElement);

				writeValue(String.valueOf(getID(node)), nodeRefElement);
			}

			if (constraint is TSSeparationConstraint)
			{
				writeSeparationConstraint((TSSeparationConstraint)constraint, root);
			}
		}

		/// <summary>
		/// Writes orientation and alignment as names looked up in the enumeration table, matching
		/// the name-based parsing on the reading side.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeAlignmentConstraint(TSAlignmentConstraint constraint, Element root)
		{
			Element orientationElement = createElement("orientation", root);

			writeValue(TSConstraintEnumerationTable.getTable().getNameForValue("orientation", constraint.getOrientation()), orientationElement);

			Element alignmentElement = createElement("alignment", root);

			writeValue(TSConstraintEnumerationTable.getTable().getNameForValue("alignment", constraint.getAlignment()), alignmentElement);
		}

		/// <summary>
		/// A band floating region stores orientation by name and distance as the double's string
		/// form.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeBandFloatingRegion(TSBandFloatingRegionConstraint constraint, Element root)
		{
			Element orientationElement = createElement("orientation", root);

			writeValue(TSConstraintEnumerationTable.getTable().getNameForValue("orientation", constraint.getOrientation()), orientationElement);

			Element distanceElement = createElement("distance", root);

			writeValue(String.valueOf(constraint.getDistance()), distanceElement);
		}

		/// <summary>
		/// Location is written as x and y attributes, while the radius is written as an attribute
		/// named value on the radius element rather than as element text.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeCircleFixedRegion(TSCircleFixedRegionConstraint constraint, Element root)
		{
			Element locationElement = createElement("location", root);

			writeDoubleAttribute("x", constraint.getX(), locationElement);

			writeDoubleAttribute("y", constraint.getY(), locationElement);

			Element radiusElement = createElement("radius", root);

			// String.valueOf on a string literal yields that same text, so the attribute name is
			// value.
			writeDoubleAttribute(String.valueOf("value"), constraint.getRadius(), radiusElement);
		}

		/// <summary>
		/// Same location element as the circle region, without a radius.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writePointFixedRegion(TSPointFixedRegionConstraint constraint, Element root)
		{
			Element locationElement = createElement("location", root);

			writeDoubleAttribute("x", constraint.getX(), locationElement);

			writeDoubleAttribute("y", constraint.getY(), locationElement);
		}

		/// <summary>
		/// The edgeref is omitted when no edge is set.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeRouteConstraint(TSRouteConstraint constraint, Element root)
		{
			var edge = constraint.getEdge();

			if (edge != null)
			{
				Element edgeRefElement = createElement("edgeref", root);

				writeValue(getID(edge), edgeRefElement);
			}
		}

		/// <summary>
		/// Separation and sequence constraints share this shape: direction by enumeration name,
		/// then spacing as the double's string form.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeSeparationConstraint(TSSeparationConstraint constraint, Element root)
		{
			Element directionElement = createElement("direction", root);

			writeValue(TSConstraintEnumerationTable.getTable().getNameForValue("direction", constraint.getDirection()), directionElement);

			Element spacingElement = createElement("spacing", root);

			writeValue(String.valueOf(constraint.getSpacing()), spacingElement);
		}

		/// <summary>
		/// Produces the same two children as writeSeparationConstraint, for TSSequenceConstraint.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeSequenceConstraint(TSSequenceConstraint constraint, Element root)
		{
			Element directionElement = createElement("direction", root);

			writeValue(TSConstraintEnumerationTable.getTable().getNameForValue("direction", constraint.getDirection()), directionElement);

			Element spacingElement = createElement("spacing", root);

			writeValue(String.valueOf(constraint.getSpacing()), spacingElement);
		}

		// Populate the DOM.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void populateDOMElement(Element e)
		{

                // Priority and layoutStyle are written only for SynoFenConstraint, though the
                // reader accepts priority for any constraint.
                base.populateDOMElement(e);

                // Non-SynoFen constraints get only the base writer's output.
                if (getConstraint() is SynoFenConstraint)
                {
                    SynoFenConstraint tslc = (SynoFenConstraint)getConstraint();

                    // Priority and layoutStyle are written as integers in text form, before any
                    // reference children.
                    Element priorityElem = createElement("priority", e);
                    writeValue(String.valueOf(getConstraint().getPriority()), priorityElem);

                    Element styleElem = createElement("layoutStyle", e);
                    writeValue(String.valueOf(tslc.getStyle()), styleElem);

                    // Unlike the reader, this is an else-if chain. A constraint implementing more
                    // than one of these interfaces has only the first matching branch written, in
                    // the order single node, node list, two node lists, edge list.
                    if (tslc is TSHasSingleNodeConstraint)
                    {
                        TSHasSingleNodeConstraint c = (TSHasSingleNodeConstraint)tslc;

                        writeNodeReference(c, e);
                    }
                    else if (tslc is TSHasNodeListConstraint)
                    {
                        TSHasNodeListConstraint c = (TSHasNodeListConstraint)tslc;

                        writeNodeList(c, e);
                    }
                    else if (tslc is TSHasTwoNodeListsConstraint)
                    {
                        TSHasTwoNodeListsConstraint c = (TSHasTwoNodeListsConstraint)tslc;

                        writeTwoNodeLists(c, e);
                    }
                    else if (tslc is TSHasEdgeListConstraint)
                    {
                        TSHasEdgeListConstraint c = (TSHasEdgeListConstraint)tslc;

                        writeEdgeList(c, e);
                    }
                }
            }

		/// <summary>
		/// Looks up the name registered in the enumeration table for the constraint's runtime
		/// class, which is obtained through IKVM's getClass helper.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string getNameForConstraint(TSConstraint tsc)
		{
			var name =
			    TSConstraintEnumerationTable.getTable().getNameForType(java.lang.Object.instancehelper_getClass(tsc));
            return name;
        }
	}
}
