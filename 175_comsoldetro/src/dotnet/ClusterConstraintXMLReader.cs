/*
 * Reads a constraint from its XML element and, when the constraint is a node-list constraint, also
 * fills it with the nodes named in a nodeList child and sets its mode from a type child. Node ids
 * are resolved through the reader's object lookup, so each referenced node must already be known
 * to the reader when this element is processed.
 */
using System;
namespace com.soldetro.dotnet
{
	using System.Runtime.Serialization;
	using Node = com.soldetro.graph.TSNode;
	using TSConstraintXMLReader = com.soldetro.service.xml.TSConstraintXMLReader;
	using TSObjectNotFoundException = com.soldetro.util.xml.TSObjectNotFoundException;
	using TSXMLUtilities = com.soldetro.util.xml.TSXMLUtilities;
	
    [Serializable]
    public class ClusterConstraintXMLReader : TSConstraintXMLReader
    {
        private const long SerialVersionUid = 3571768867864260716L;
        
        public ClusterConstraintXMLReader()
        {
        }
		
        public override void processDOMElement(org.w3c.dom.Element e)
        {
            base.processDOMElement(e);
            // Other constraint types get only the base processing above.
            if (this.getConstraint() as NodeListConstraint != null)
            {
                NodeListConstraint constraint = (NodeListConstraint)this.getConstraint();
                org.w3c.dom.Element element2 = TSXMLUtilities.findElement(e, "nodeList");
                if (element2 != null)
                {
                    java.util.List elements = TSXMLUtilities.getChildrenByName("noderef", element2);
                    for (java.util.Iterator iterator = elements.iterator(); iterator.hasNext(); )
                    {
                        org.w3c.dom.Element element3 = (org.w3c.dom.Element)iterator.next();
                        string id = TSXMLUtilities.parseStringValue(element3);
                        Node node = (Node)this.getObject(id);
                        // A missing node aborts the read with the unresolved id; nodes inserted
                        // before it stay in the constraint.
                        if (node == null)
                        {
                            throw new TSObjectNotFoundException(id);
                        }
                        constraint.onNodeInserted(node);
                    }
                }
                org.w3c.dom.Element element4 = TSXMLUtilities.findElement(e, "type");
                if (element4 != null)
                {
                    // The text of the type element is translated to a mode value through the
                    // shared mapping table, looked up under the name type.
                    constraint.SetMode(ConstraintMappingTable.GetInstance().getValueForName("type", TSXMLUtilities.parseStringValue(element4)));
                }
            }
        }
        
        /// <summary>
        /// Serialization constructor that passes the stored state to the base reader.
        /// </summary>
        protected ClusterConstraintXMLReader(SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
		}
    }
}
