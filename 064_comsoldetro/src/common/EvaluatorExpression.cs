using System;
using ikvm.runtime;

namespace com.soldetro.common
{
	using TSAttributedObject = com.soldetro.util.TSAttributedObject;
	using TSContext = com.soldetro.util.TSContext;
	using TSEvaluationException = com.soldetro.util.evaluator.TSEvaluationException;
	using TSEvaluatorManagerInterface = com.soldetro.util.evaluator.TSEvaluatorManagerInterface;
	
	// This class provides a base for expression nodes that are evaluated with the help of an evaluator manager.
	// It keeps the text of the expression and its position and length in the source expression.
	[Serializable()]
	[IKVM.Attributes.Implements(new System.String[]{"com.soldetro.common.IEvaluable"})]
	public abstract class EvaluatorExpression : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable, IEvaluable
	{
		// Returns the text of this expression.
		// @return The text.
		protected internal virtual System.String GetText()
		{
			return Text;
		}
		
		// The particular instance of <tt>TSEvaluatorManagerInterface</tt> that we are calling from.
		protected internal TSEvaluatorManagerInterface EvaluatorManager;
		internal System.String Text;
		internal int Position, Length;
		private const long SerialVersion = 1L;
		
		// Evaluates this expression.
		// @param tsao the <tt>TSAttributedObject</tt> associated with this expression.  If the tree is only being accessed for syntax checking, this value
		// may be null.
		// @param tsc the context in which this expression is being evaluated. If the tree is only being accessed for syntax checking, this value
		// may be null.
		// @return an Object representing the result of this expression. May be null.
		[IKVM.Attributes.Throws(new System.String[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		public abstract object Evaluate(com.soldetro.util.TSAttributedObject tsao, com.soldetro.util.TSContext tsc);
		
		// Returns the evaluator manager of this expression, if any.
		// @return the evaluator manager to call upon.
		protected internal virtual com.soldetro.util.evaluator.TSEvaluatorManagerInterface GetEvaluatorManager()
		{
			// The check changes nothing, since null is returned either way.
			if (EvaluatorManager != null)
			{
				return EvaluatorManager;
			}
			return null;
		}
		
		// Creates a new expression with the given evaluator manager.
		// @param tsemi The evaluator manager from which to obtain evaluators.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal EvaluatorExpression(com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi)
		{
			EvaluatorManager = tsemi;
		}
		
		// This returns the position in the source expression, despite its name.
		public virtual int GetPriority()
		{
			return Position;
		}
		public virtual void SetPosition(int val)
		{
			Position = val;
		}
		// This returns the stored length.
		public virtual int GetFlags()
		{
			return Length;
		}
		public virtual void SetLength(int val)
		{
			Length = val;
		}
		public virtual void SetName(System.String str)
		{
			Text = str;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			// This returns null when no text was set; subclasses check for that and build text of
			// their own.
			return this.GetText();
		}
		
		// Finds an evaluator manager by first checking our actual member for one, then by checking the context for one.
		// @param tsc the context in which to find the evaluator manager
		// @return the evaluator manager to call upon.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual TSEvaluatorManagerInterface ResolveEvaluatorManager(TSContext tsc)
		{
			// The expression's own manager takes precedence over the one stored in the context.
			if (this.GetEvaluatorManager() != null)
			{
				return this.GetEvaluatorManager();
			}
			if (tsc != null)
			{
				// The context entry is cast without a check, so a value of another type under
				// "EVALUATOR" throws here.
				return (TSEvaluatorManagerInterface) tsc.get("EVALUATOR");
			}
			return null;
		}
		
		[IKVM.Attributes.HideFromJava()]
		[System.Security.SecurityCritical]
		protected virtual void  GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Serialization is handed to the IKVM helper so Java serialization rules apply to the
			// fields.
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[IKVM.Attributes.HideFromJava()]
		protected EvaluatorExpression(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base()
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
