/*
 * Reads a constraint back from a DOM element. The target must first be assigned with
 * setConstraint; processDOMElement then registers its ID and copies the optional name and
 * fulfilled children onto it, using the element names TSConstraintXMLWriter produces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service.xml
{

	[Serializable]
	[SourceFile(null)]
	public class TSConstraintXMLReader : com.soldetro.util.xml.TSXMLReader
	{
		private TSConstraint constraint;
		private const long serialVersionUID = -5891475305204753241L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
		public override void processDOMElement(org.w3c.dom.Element element)
		{
			// Registers the parsed ID against the current constraint before any field is read, so
			// getConstraint must already be non-null.
			this.setID(com.soldetro.graph.xml.TSXMLHelper.parseID(element), this.getConstraint());
			org.w3c.dom.Element nameElement = com.soldetro.util.xml.TSXMLUtilities.findElement(element, "name");
			// A missing child leaves the constraint's existing name or fulfilled value unchanged.
			if (nameElement != null)
			{
				this.getConstraint().setName(com.soldetro.util.xml.TSXMLUtilities.parseStringValue(nameElement));
			}
			org.w3c.dom.Element fulfilledElement = com.soldetro.util.xml.TSXMLUtilities.findElement(element, "fulfilled");
			if (fulfilledElement != null)
			{
				this.constraint.setFulfilled(com.soldetro.util.xml.TSXMLUtilities.parseBooleanValue(fulfilledElement));
			}
		}

		public virtual void setConstraint(TSConstraint constraint)
		{
			this.constraint = constraint;
		}

		public virtual TSConstraint getConstraint()
		{
			return this.constraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstraintXMLReader()
		{
		}

		[HideFromJava]
		protected TSConstraintXMLReader(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}
	}

}
