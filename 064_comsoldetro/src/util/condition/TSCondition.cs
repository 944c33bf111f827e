using System;
using com.soldetro.common;

namespace com.soldetro.util.condition
{
	/// <summary>
	/// Interface defining an object to determine true and false.
	/// </summary>
	public interface TSCondition : java.io.Serializable.__Interface
	{

		/// <summary>
		/// Determines if the given object satisfies the condition defined by this instance of
		/// <code>TSCondition</code>.
		/// </summary>
		/// <param name="obj"> the object of which the condition is to be determined.
		/// </param>
		/// <param name="tsc"> the current context. </param>
		/// <returns> <code>true</code> when the condition is satisfied;
		/// otherwise <code>false</code>.
		/// </returns>
		bool isSatisfied(object obj, TSContext tsc);

		/// <summary>
		/// Determines if the given object satisfies the condition defined by this instance of
		/// <code>TSCondition</code>.
		/// </summary>
		/// <param name="tsemi"> the evaluator manager. </param>
		/// <param name="obj"> the object of which the condition is to be determined.
		/// </param>
		/// <param name="tsc"> the current context. </param>
		/// <returns> <code>true</code> when the condition is satisfied;
		/// otherwise <code>false</code>.
		/// </returns>
		bool isSatisfied(com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, TSContext tsc);
	} // TSCondition
} // com.soldetro.util.condition
