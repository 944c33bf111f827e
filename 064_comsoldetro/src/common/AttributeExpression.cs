using System;
using IKVM.Attributes;
using ikvm.runtime;
using ikvm.@internal;

namespace com.soldetro.common
{
	using TSAttributedObject = com.soldetro.util.TSAttributedObject;
	using TSContext = com.soldetro.util.TSContext;
	using TSEvaluationException = com.soldetro.util.evaluator.TSEvaluationException;
	using TSEvaluatorManagerInterface = com.soldetro.util.evaluator.TSEvaluatorManagerInterface;
	
	// An expression node that returns the value of a particular attribute.
	// <p>
	// An example:
	// <pre>
	// {@code <label>}
	// </pre>
	// evaluates to the value of the attribute <tt>label</tt> of the given object.
	// @see com.soldetro.util.TSAttributedObject
	[Serializable()]
	[IKVM.Attributes.Implements(new System.String[]{"com.soldetro.common.INamedSerializable"})]
	public class AttributeExpression:EvaluatorExpression, java.io.Serializable.__Interface, IEvaluable, INamedSerializable
	{
		// The name of the attribute.
		internal System.String Expression;
		private const long SerialVersion = 1920854795930754990L;
		
		// Returns the name of the attribute.
		// @return the string containing the attribute
		// @see #SetExpression(String) 
		public virtual System.String GetDisplayName()
		{
			return this.Expression;
		}
		
		// Constructor.
		// @param tsemi the evaluator manager to use when evaluating this node.
		// @param str the attribute name, with escaping backslashes removed.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public AttributeExpression(TSEvaluatorManagerInterface tsemi, System.String str):base(tsemi)
		{
			// The stored name has its escaping backslashes already removed.
			this.Expression = com.soldetro.util.evaluator.TSExpressionScanner.handleSpecialCharacters(str);
		}
		
		// Return the attribute.
		// @param tsao The <tt>TSAttributedObject</tt> to retrieve from.
		// @param tsc The <tt>TSContext</tt> to evaluate this attribute with.
		// @return The attribute, or null if no attribute with this name.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		public override object Evaluate(com.soldetro.util.TSAttributedObject tsao, com.soldetro.util.TSContext tsc)
		{
			// tsao must not be null here, even though the base contract allows null for syntax
			// checks.
			return tsao.getAttributeValue(GetDisplayName());
		}
		
		// Sets the attribute name to check.
		// @param str The name of the attribute to check.
		// @see #GetDisplayName()
		protected internal virtual void  SetExpression(System.String str)
		{
			// The name is stored as given, without the backslash removal done in the constructor.
			this.Expression = str;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			System.String s = base.toString();
			// With no text set, the bracketed form is built, for example "<label>".
			if (s == null)
			{
				java.lang.StringBuffer stringbuffer = new java.lang.StringBuffer();
				stringbuffer.append(com.soldetro.util.evaluator.TSExpressionScanner.OpenBracketString);
				stringbuffer.append(GetDisplayName());
				stringbuffer.append(com.soldetro.util.evaluator.TSExpressionScanner.CloseBracketString);
				s = stringbuffer.toString();
			}
			return s;
		}
		
		[IKVM.Attributes.HideFromJava()]
		protected AttributeExpression(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
