using System;
using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface describing an evaluatable expression or function.
	/// </summary>
	public interface IEvaluable : java.io.Serializable.__Interface
	{
		/// <summary>
		/// Returns the priority.
		/// </summary>
		int GetPriority();

		/// <summary>
		/// Returns the flags.
		/// </summary>
		int GetFlags();

		/// <summary>
		/// Sets the name.
		/// </summary>
		/// <param name="str">The name.</param>
		void SetName(string str);

		/// <summary>
		/// Evaluates in the given object context.
		/// </summary>
		/// <param name="tsao"> The object for which to evaluate. </param>
		/// <param name="tsc"> The context. </param>
		/// <returns> The result of the evaluation. </returns>
		/// <exception cref="com.soldetro.util.evaluator.TSEvaluationException"> If the evaluation fails. </exception>
		object Evaluate(com.soldetro.util.TSAttributedObject tsao, com.soldetro.util.TSContext tsc);
	} // IEvaluable

} // com.soldetro.common
