/*
 * Builds a string-valued expression from an ordered list of sub-expressions. Evaluating it
 * evaluates each sub-expression against the same script object and context, then joins their
 * string forms. AddTerm fills the list, Evaluate reads it, and toString lists the terms when the
 * base class gives no text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.runtime;

namespace com.soldetro.common
{
	
	[Serializable]
	public class ConcatenatedExpression : EvaluatorExpression
	{
		
		/// <summary>
		/// Holds terms in the order AddTerm received them; Evaluate casts every element to
		/// IEvaluable.
		/// </summary>
		private com.soldetro.util.TSDLList terms;
		
		private const long serialVersionUID = -1481134212271609234L;
		
		/// <summary>
		/// Returns the live list, not a copy, so a caller that adds to it changes what Evaluate
		/// produces.
		/// </summary>
		public virtual java.util.List GetTerms()
		{
			return terms;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConcatenatedExpression(com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi) : base(tsemi)
		{
			terms = new com.soldetro.util.TSDLList();
		}
		
		/// <summary>
		/// Another ConcatenatedExpression is not stored as one term; its terms are appended
		/// instead, so adding one holding x,y to a list holding a gives a,x,y.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddTerm(IEvaluable expression)
		{
			if (expression is ConcatenatedExpression)
			{
				ConcatenatedExpression iw2 = (ConcatenatedExpression) expression;
				terms.addAll(iw2.GetTerms());
			}
			else
			{
				terms.add(expression);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		public override object Evaluate(com.soldetro.util.TSAttributedObject scriptObject, com.soldetro.util.TSContext context)
		{
			int num = terms.size();
			if (num > 1)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				com.soldetro.util.TSDListCell tSDListCell = terms.firstCell();
				while (!ReferenceEquals(tSDListCell, null))
				{
					stringBuffer.append(com.soldetro.util.evaluator.TSEvaluatorManager.convertToString(((IEvaluable) tSDListCell.getObject()).Evaluate(scriptObject, context)));
					tSDListCell = tSDListCell.getNext();
				}
				return stringBuffer.toString();
			}
			// With exactly one term, its string form is returned without a buffer; with none, the
			// result is the empty string.
			if (num == 1)
			{
				IEvaluable expression = (IEvaluable) terms.firstCell().getObject();
				return com.soldetro.util.evaluator.TSEvaluatorManager.convertToString(expression.Evaluate(scriptObject, context));
			}
			return "";
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string objToString = base.toString();
			// A non-null text from the base class takes precedence over the term listing.
			if (objToString == null)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				java.util.Iterator iterator = terms.iterator();
				while (iterator.hasNext())
				{
					stringBuffer.append(iterator.next());
				}
				objToString = stringBuffer.toString();
			}
			return objToString;
		}
		
		[HideFromJava]
		protected ConcatenatedExpression(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
