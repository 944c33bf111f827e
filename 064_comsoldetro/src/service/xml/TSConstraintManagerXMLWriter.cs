/*
 * Writes every constraint of a constraint manager as child elements of a given element. Each
 * constraint's content is delegated to one shared constraint writer, which is pointed at each
 * constraint in turn. The manager and the constraint writer must both be set before
 * populateDOMElement runs.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.service;
using com.soldetro.util;
using com.soldetro.util.xml;
using java.util;
using org.w3c.dom;

namespace com.soldetro.service.xml
{
	[SourceFile(null)]
	public class TSConstraintManagerXMLWriter : TSXMLWriter
	{
		private TSConstraintManager constraintManager;
		private TSConstraintXMLWriter constraintWriter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstraintManagerXMLWriter()
		{
		}

		public virtual TSConstraintManager getConstraintManager()
		{
			return constraintManager;
		}

		public virtual TSConstraintXMLWriter getConstraintWriter()
		{
			return constraintWriter;
		}

		public virtual void setConstraintManager(TSConstraintManager tscm)
		{
			constraintManager = tscm;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setConstraintWriter(TSConstraintXMLWriter tscxmlw)
		{
			constraintWriter = tscxmlw;
			// Makes this writer the constraint writer's parent.
			constraintWriter.setParent(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void populateDOMElement(Element e)
		{
			Iterator iterator = constraintManager.getConstraints().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSConstraint tsconstraint = (TSConstraint)iterator.next();
				// The element tag comes from the constraint writer. A constraint with no name
				// there is not written; a warning carrying its getName value is printed instead.
				string nameForConstraint = constraintWriter.getNameForConstraint(tsconstraint);
				if (nameForConstraint != null)
				{
					Element element = TSXMLUtilities.createElement(nameForConstraint, e);
					// Set before populateDOMElement so that the shared writer emits this
					// constraint and not the previous one.
					constraintWriter.setConstraint(tsconstraint);
					constraintWriter.populateDOMElement(element);
				}
				else
				{
					TSSystem.print("Warning: null name for constraint ");
					TSSystem.println((object)tsconstraint.getName());
				}
			}
		}
	}
}
