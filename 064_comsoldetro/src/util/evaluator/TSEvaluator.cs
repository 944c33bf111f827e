using System;
using com.soldetro.common;

namespace com.soldetro.util.evaluator
{
	/// <summary>
	/// Interface to allow evaluation of an associated expression string.
	/// </summary>
	public interface TSEvaluator : java.io.Serializable.__Interface
	{

		/// <summary>
		/// Evaluates the associated expression.
		/// </summary>
		/// <param name="tsed">The evaluator data.</param>
		/// <exception cref="TSEvaluationException">If the evaluation fails.</exception>
		/// <returns> The evaluated value. </returns>
		object evaluate(TSEvaluatorData tsed);

		/// <summary>
		/// Evaluates an argument of this evaluator.
		/// </summary>
		bool evaluateArgument(string str, int i);
	} // TSEvaluator
} // com.soldetro.util.evaluator
