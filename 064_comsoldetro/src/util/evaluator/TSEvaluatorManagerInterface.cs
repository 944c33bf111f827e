/*
 * Contract for a serializable manager that evaluates strings against a TSAttributedObject and a
 * TSContext and keeps a registry of named functions. evaluate returns a raw object, the evaluateAs
 * methods return a string, integer, boolean, Double or List, and getSyntaxTree yields an
 * IEvaluable. Functions are added with registerFunction and removed singly or all at once. They
 * can be queried for parameters, parameter descriptions, optional-parameter counts, descriptions
 * and a group map.
 */
using System;
using System.Collections.Generic;
using IKVM.Attributes;

using com.soldetro.common;
namespace com.soldetro.util.evaluator
{
	[Implements(new string[] { "java.io.Serializable" })]
	public interface TSEvaluatorManagerInterface : global::java.io.Serializable.__Interface
	{
		TSEvaluator getEvaluator(string str);

		// Each evaluation method, and getSyntaxTree, declares TSEvaluationException through the
		// Throws attribute.
		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		object evaluate(string str, TSAttributedObject tsao, TSContext tsc);

		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		string evaluateAsString(string str, TSAttributedObject tsao, TSContext tsc);

		void registerFunctionParameters(string str, global::java.util.List l);

		global::java.util.List getFunctionParameters(string str);

		global::java.util.List getFunctionParameterDescriptions(string str);

		int getOptionalFunctionParameters(string str);

		void registerFunction(string str1, string str2, string str3, TSEvaluator tse, global::java.util.List l1, global::java.util.List l2, int i);

		void unregisterFunction(string str);

		void clearFunctions();

		string getDescription(string str);

		global::java.util.Map getFunctionGroupMap();

		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		int evaluateAsInteger(string str, TSAttributedObject tsao, TSContext tsc);

		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		bool evaluateAsBoolean(string str, TSAttributedObject tsao, TSContext tsc);

		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		global::java.lang.Double evaluateAsDouble(string str, TSAttributedObject tsao, TSContext tsc);

		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		global::java.util.List evaluateAsList(string str, TSAttributedObject tsao, TSContext tsc);

		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		IEvaluable getSyntaxTree(string str);
	}
}
