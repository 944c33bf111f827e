/*
 * Reads a constraints XML element back into a constraint manager. Each child element's tag name is
 * looked up in the enumeration table of the service name held by the parent service-input reader.
 * A matching class is instantiated, filled by the one shared constraint reader, added to the
 * manager and then marked valid or invalid. Both the manager and the constraint reader must be set
 * before processDOMElement runs.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.service;
using com.soldetro.util.xml;
using org.w3c.dom;
using java.lang;

namespace com.soldetro.service.xml
{
	[Serializable]
	[SourceFile(null)]
	public class TSConstraintManagerXMLReader : TSXMLReader
	{
		private const long serialVersionUID = -5269538043923255825L;

		private TSConstraintManager cm;

		private TSConstraintXMLReader cr;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstraintManagerXMLReader()
		{
		}

		public virtual TSConstraintManager getConstraintManager()
		{
			return cm;
		}

		public virtual TSConstraintXMLReader getConstraintReader()
		{
			return cr;
		}

		public virtual void setConstraintManager(TSConstraintManager tscm)
		{
			this.cm = tscm;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setConstraintReader(TSConstraintXMLReader tscxmlr)
		{
			// Registers this reader as the constraint reader's parent. The same reader instance is
			// then reused for every child element.
			this.cr = tscxmlr;
			tscxmlr.setParent(this);
		}

		[Throws(new string[]
		{
			"com.soldetro.util.xml.TSObjectNotFoundException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void processDOMElement(Element e)
		{
			NodeList childNodes = ((Node)e).getChildNodes();
			int i = 0;
			while (true)
			{
				if (i < childNodes.getLength())
				{
					Node node = childNodes.item(i);
					string nodeName = node.getNodeName();
					// Text, comment and other non-element children are skipped.
					if (node.getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE)
					{
						Element element = (Element)node;
						try
						{
							// Assumes the parent reader is a TSServiceInputDataXMLReader. Without
							// a service name, no child becomes a constraint.
							TSServiceInputDataXMLReader tsserviceInputDataXMLReader = (TSServiceInputDataXMLReader)this.getParent();
							TSServiceName serviceName = tsserviceInputDataXMLReader.getServiceInputData().getServiceName();
							if (serviceName != null)
							{
								// Tags with no registered type are skipped silently. So are
								// classes whose creation throws IllegalAccessException or
								// InstantiationException.
								Class typeForName = serviceName.getEnumerationTable().getTypeForName(nodeName);
								if (typeForName != null)
								{
									TSConstraint constraint = (TSConstraint)typeForName.newInstance();
									// The new constraint is handed to the reader before
									// processDOMElement so that the reader fills this object.
									// Validity is checked last, after the constraint's fields have
									// been read and it has joined the manager.
									this.cr.setConstraint(constraint);
									this.cr.processDOMElement(element);
									this.cm.addConstraint(constraint);
									constraint.setValid(constraint.checkValidity());
								}
							}
						}
						catch (IllegalAccessException)
						{
						}
						catch (InstantiationException)
						{
						}
					}
					i++;
					continue;
				}
				break;
			}
		}

		[HideFromJava]
		protected TSConstraintManagerXMLReader(System.Runtime.Serialization.SerializationInfo e, System.Runtime.Serialization.StreamingContext f) : base(e, f)
		{
		}
	}
}
