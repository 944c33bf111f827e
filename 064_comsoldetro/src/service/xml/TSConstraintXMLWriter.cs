/*
 * Writes a constraint into a DOM element as its ID plus name and fulfilled children, the inverse
 * of TSConstraintXMLReader. The constraint to write must be set with setConstraint first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.service.xml
{

	[SourceFile(null)]
	public abstract class TSConstraintXMLWriter : com.soldetro.util.xml.TSXMLWriter
	{
		private TSConstraint constraint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void populateDOMElement(org.w3c.dom.Element element)
		{
			com.soldetro.graph.xml.TSXMLHelper.writeID(this.getID(this.getConstraint()), element);
			// The name element is always created; with a null name it is simply left without a
			// value.
			org.w3c.dom.Element nameElement = com.soldetro.util.xml.TSXMLUtilities.createElement("name", element);
			if (this.getConstraint().getName() != null)
			{
				com.soldetro.util.xml.TSXMLUtilities.writeValue(this.getConstraint().getName(), nameElement);
			}
			org.w3c.dom.Element fulfilledElement = com.soldetro.util.xml.TSXMLUtilities.createElement("fulfilled", element);
			// String.valueOf on a boolean gives "true" or "false", the text the reader turns back
			// with parseBooleanValue.
			com.soldetro.util.xml.TSXMLUtilities.writeValue(java.lang.String.valueOf(this.getConstraint().isFulfilled()), fulfilledElement);
		}

		public virtual void setConstraint(TSConstraint constraint)
		{
			this.constraint = constraint;
		}

		public virtual TSConstraint getConstraint()
		{
			return this.constraint;
		}

		public abstract string getNameForConstraint(TSConstraint constraint);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstraintXMLWriter()
		{
		}
	}

}
