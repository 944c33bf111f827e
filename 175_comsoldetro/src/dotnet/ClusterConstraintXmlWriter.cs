/*
 * Writes constraints into XML DOM elements, extending the base writer with a type element and a
 * node list for NodeListConstraint. The numeric mode from GetMode is turned back into its name
 * through the ConstraintMappingTable singleton. Each node is written as a noderef holding its ID.
 * Constraint names come from the same table, looked up by the constraint's runtime class.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
	public class ClusterConstraintXmlWriter : com.soldetro.service.xml.TSConstraintXMLWriter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClusterConstraintXmlWriter()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void populateDOMElement(org.w3c.dom.Element e)
		{
			// The base content is written first, so type and nodeList follow it; constraints that
			// are not NodeListConstraint get only the base content.
			base.populateDOMElement(e);
			com.soldetro.service.TSConstraint constraint = this.getConstraint();
			if (constraint is NodeListConstraint)
			{
				NodeListConstraint nodeListConstraint = (NodeListConstraint)constraint;
				org.w3c.dom.Element typeElement = com.soldetro.util.xml.TSXMLUtilities.createElement("type", e);
				// GetMode yields a number that the "type" entry maps back to a name; for example,
				// 2 becomes differentClusters.
				com.soldetro.util.xml.TSXMLUtilities.writeValue(ConstraintMappingTable.GetInstance().getNameForValue("type", nodeListConstraint.GetMode()), typeElement);
				org.w3c.dom.Element nodeListElement = com.soldetro.util.xml.TSXMLUtilities.createElement("nodeList", e);
				java.util.Iterator iterator = nodeListConstraint.getNodeList().iterator();
				// Walks the node list in iterator order and adds one noderef per node under
				// nodeList; an empty list leaves nodeList with no noderef children.
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
					org.w3c.dom.Element nodeRefElement = com.soldetro.util.xml.TSXMLUtilities.createElement("noderef", nodeListElement);
					com.soldetro.util.xml.TSXMLUtilities.writeValue(java.lang.String.valueOf(this.getID(node)), nodeRefElement);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getNameForConstraint(com.soldetro.service.TSConstraint tsc)
		{
			// Uses the name registered for tsc's runtime class; for NodeListConstraint that name
			// is "clusteringConstraint".
			return ConstraintMappingTable.GetInstance().getNameForType(java.lang.Object.instancehelper_getClass(tsc));
		}
	}
}
