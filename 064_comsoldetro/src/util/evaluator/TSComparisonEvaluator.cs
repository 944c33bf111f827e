/*
 * Evaluates named boolean test functions over an argument array taken from a TSEvaluatorData:
 * logical and/or/not, null checks, list membership, and equality, ordering and substring tests on
 * numbers, dates and strings. evaluate first scans the arguments for nulls, then dispatches on the
 * function name to one private helper per family. Each helper checks the argument count, converts
 * the arguments through TSEvaluatorManager and returns a java.lang.Boolean. Count and conversion
 * problems surface as TSEvaluationException, while a null argument to most functions, a missing
 * attributed object or function name, or an unknown name makes evaluate return null instead.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.util.evaluator;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;


namespace com.soldetro.util.evaluator
{
	/// <summary>
	/// Holds no instance fields, so evaluate depends only on the TSEvaluatorData passed to it.
	/// </summary>
	[Implements(new string[]{"com.soldetro.util.evaluator.TSEvaluator"})]
	[System.Serializable]
	[SourceFile(null)]
	public class TSComparisonEvaluator : Object, Serializable.__Interface, ISerializable, TSEvaluator
	{
		// Requires an exact count; e.g. "and" with three arguments throws TSEvaluationException
		// with the message "Function and requires 2 parameter(s)." Functions that accept a range
		// of counts cannot use this helper.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private void checkParameterCount(string functionName, int expectedCount, int actualCount)
		{
			if (expectedCount != actualCount)
			{
				string message = new StringBuilder().append("Function ").append(functionName).append(" requires ").append(expectedCount).append(" parameter(s).").toString();
				throw new TSEvaluationException(message);
			}
		}

		// Handles the six date functions: both arguments go through
		// TSEvaluatorManager.convertToDate, then equality uses TSUtils.equal and the orderings use
		// Date.compareTo on the two converted values.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateDateComparison(string functionName, object[] arguments)
		{
			Boolean result = null;

			checkParameterCount(functionName, 2, arguments.Length);

			java.util.Date firstDate;
			java.util.Date secondDate;
			try
			{
				firstDate = TSEvaluatorManager.convertToDate(arguments[0]);
				secondDate = TSEvaluatorManager.convertToDate(arguments[1]);
			}
			catch (System.Exception exception)
			{
				// Failures that map to a Java Exception are reported as a TSEvaluationException
				// naming the two raw arguments; anything that does not map is rethrown unchanged.
				if (ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				string message = new StringBuilder().append(functionName).append(" operation not possible between ").append(arguments[0]).append(" and ").append(arguments[1]).toString();
				throw new TSEvaluationException(message);
			}
			// A name outside these six leaves result null, so the method returns null; evaluate
			// only routes the six date names here.
			if (String.instancehelper_equals("dateEquals", functionName))
			{
				result = Boolean.valueOf(TSUtils.equal(firstDate, secondDate));
			}
			else if (String.instancehelper_equals("dateNotEquals", functionName))
			{
				result = Boolean.valueOf(!TSUtils.equal(firstDate, secondDate));
			}
			else if (String.instancehelper_equals("dateGreaterThan", functionName))
			{
				// Date.compareTo orders by instant, so dateGreaterThan is TRUE only when the first
				// date is strictly later; equal instants give FALSE here and TRUE for
				// dateNotLessThan.
				result = Boolean.valueOf(firstDate.compareTo(secondDate) > 0);
			}
			else if (String.instancehelper_equals("dateLessThan", functionName))
			{
				result = Boolean.valueOf(firstDate.compareTo(secondDate) < 0);
			}
			else if (String.instancehelper_equals("dateNotGreaterThan", functionName))
			{
				result = Boolean.valueOf(firstDate.compareTo(secondDate) <= 0);
			}
			else if (String.instancehelper_equals("dateNotLessThan", functionName))
			{
				result = Boolean.valueOf(firstDate.compareTo(secondDate) >= 0);
			}
			object returnValue = result;
			return returnValue;
		}

		// The && short-circuits, so when the first argument converts to false the second is never
		// converted, and a bad second argument raises no error.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateAnd(object[] arguments)
		{
			checkParameterCount("and", 2, arguments.Length);
			return Boolean.valueOf(TSEvaluatorManager.convertToBoolean(arguments[0]).booleanValue() && TSEvaluatorManager.convertToBoolean(arguments[1]).booleanValue());
		}

		// Mirrors evaluateDateComparison for the six number functions, converting both arguments
		// with TSEvaluatorManager.convertToDouble and rewrapping conversion failures the same way.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateNumberComparison(string functionName, object[] arguments)
		{
			Boolean result = null;

			checkParameterCount(functionName, 2, arguments.Length);

			Double firstNumber;
			Double secondNumber;
			try
			{
				firstNumber = TSEvaluatorManager.convertToDouble(arguments[0]);
				secondNumber = TSEvaluatorManager.convertToDouble(arguments[1]);
			}
			catch (System.Exception exception)
			{
				if (ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				string message = new StringBuilder().append(functionName).append(" operation not possible between ").append(arguments[0]).append(" and ").append(arguments[1]).toString();
				throw new TSEvaluationException(message);
			}
			if (String.instancehelper_equals("numberEquals", functionName))
			{
				result = Boolean.valueOf(TSUtils.equal(firstNumber, secondNumber));
			}
			else if (String.instancehelper_equals("numberNotEquals", functionName))
			{
				result = Boolean.valueOf(!TSUtils.equal(firstNumber, secondNumber));
			}
			else if (String.instancehelper_equals("numberGreaterThan", functionName))
			{
				// Double.compareTo is a total order: e.g. 3.5 against 2.0 gives a positive result,
				// so numberGreaterThan is TRUE; NaN counts as greater than every other value and
				// -0.0 as less than 0.0, unlike the primitive operators.
				result = Boolean.valueOf(firstNumber.compareTo(secondNumber) > 0);
			}
			else if (String.instancehelper_equals("numberLessThan", functionName))
			{
				result = Boolean.valueOf(firstNumber.compareTo(secondNumber) < 0);
			}
			else if (String.instancehelper_equals("numberNotGreaterThan", functionName))
			{
				result = Boolean.valueOf(firstNumber.compareTo(secondNumber) <= 0);
			}
			else if (String.instancehelper_equals("numberNotLessThan", functionName))
			{
				result = Boolean.valueOf(firstNumber.compareTo(secondNumber) >= 0);
			}
			object returnValue = result;
			return returnValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateOr(object[] arguments)
		{
			checkParameterCount("or", 2, arguments.Length);
			return Boolean.valueOf(TSEvaluatorManager.convertToBoolean(arguments[0]).booleanValue() || TSEvaluatorManager.convertToBoolean(arguments[1]).booleanValue());
		}

		// Equality tests run on the converted texts directly; every other string function first
		// requires both texts to be non-null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateStringComparison(string functionName, object[] arguments)
		{
			Boolean result = null;

			checkParameterCount(functionName, 2, arguments.Length);
			string firstText = TSEvaluatorManager.convertToString(arguments[0]);
			string secondText = TSEvaluatorManager.convertToString(arguments[1]);
			if (String.instancehelper_equals("stringEquals", functionName))
			{
				result = Boolean.valueOf(TSSystem.equals(firstText, secondText));
			}
			else if (String.instancehelper_equals("stringNotEquals", functionName))
			{
				result = Boolean.valueOf(!TSSystem.equals(firstText, secondText));
			}
			else
			{
				// stringEquals and stringNotEquals skip this guard and leave null handling to
				// TSSystem.equals; the ordering and substring tests cannot take a null text, so
				// they fail with a TSEvaluationException instead.
				if (firstText == null || secondText == null)
				{
					string message = new StringBuilder().append(functionName).append(" operation not possible between ").append(firstText).append(" and ").append(secondText).toString();
					throw new TSEvaluationException(message);
				}

				if (String.instancehelper_equals("stringGreaterThan", functionName))
				{
					// String.compareTo compares UTF-16 code units, so the order is case-sensitive:
					// "apple" versus "banana" is negative (stringLessThan TRUE), and "Zebra" sorts
					// before "apple" because 'Z' has a smaller code than 'a'.
					result = Boolean.valueOf(String.instancehelper_compareTo(firstText, secondText) > 0);
				}
				else if (String.instancehelper_equals("stringLessThan", functionName))
				{
					result = Boolean.valueOf(String.instancehelper_compareTo(firstText, secondText) < 0);
				}
				else if (String.instancehelper_equals("stringNotGreaterThan", functionName))
				{
					result = Boolean.valueOf(String.instancehelper_compareTo(firstText, secondText) <= 0);
				}
				else if (String.instancehelper_equals("stringNotLessThan", functionName))
				{
					result = Boolean.valueOf(String.instancehelper_compareTo(firstText, secondText) >= 0);
				}
				else if (String.instancehelper_equals("startsWith", functionName))
				{
					result = Boolean.valueOf(String.instancehelper_startsWith(firstText, secondText));
				}
				else if (String.instancehelper_equals("endsWith", functionName))
				{
					result = Boolean.valueOf(String.instancehelper_endsWith(firstText, secondText));
				}
				else if (String.instancehelper_equals("contains", functionName))
				{
					// indexOf returns -1 when the second text is absent; an empty second text is
					// found at index 0, so contains, like startsWith and endsWith, is TRUE for it.
					result = Boolean.valueOf(String.instancehelper_indexOf(firstText, secondText) != -1);
				}
			}
			object returnValue = result;
			return returnValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateNot(object[] arguments)
		{
			checkParameterCount("not", 1, arguments.Length);
			return Boolean.valueOf(!TSEvaluatorManager.convertToBoolean(arguments[0]).booleanValue());
		}

		// Tests the raw argument reference without conversion, so only a true null counts;
		// evaluate lets a null through for this function and for isNotNull.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateIsNull(object[] arguments)
		{
			checkParameterCount("isNull", 1, arguments.Length);
			return Boolean.valueOf(arguments[0] == null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateIsNotNull(object[] arguments)
		{
			checkParameterCount("isNotNull", 1, arguments.Length);
			return Boolean.valueOf(arguments[0] != null);
		}

		// Converts the first argument to text and the second to a List, then walks the list and
		// returns TRUE at the first item whose toString equals the text; e.g. "b" against ["a",
		// "b"] matches on the second item, and an empty list gives FALSE.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateIsIn(object[] arguments)
		{
			checkParameterCount("isIn", 2, arguments.Length);
			string text = TSEvaluatorManager.convertToString(arguments[0]);
			List list = TSEvaluatorManager.convertToList(arguments[1]);
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (TSSystem.equals(Object.instancehelper_toString(item), text))
				{
					return Boolean.TRUE;
				}
			}
			return Boolean.FALSE;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSComparisonEvaluator()
		{
		}

		// Returns null without calling any helper when the attributed object or function name is
		// null, when a function outside the null-tolerant set receives a null argument, or when
		// the name matches none of the supported functions. The attributed object is only checked
		// for null; no helper reads it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		public virtual object evaluate(TSEvaluatorData tsed)
		{
			object result = null;
			string functionName = tsed.getFunctionName();
			TSAttributedObject attributedObject = tsed.getAttributedObject();
			object[] arguments = tsed.getArguments();
			int skipEvaluation = 0;
			// Stops scanning at the first null argument unless the function is null-tolerant, in
			// which case the flag is reset and scanning continues; e.g. numberGreaterThan(null, 5)
			// leaves the flag at 1 and the result null, while numberEquals(null, 5) reaches its
			// helper.
			for (int i = 0; i < arguments.Length; i++)
			{
				if (skipEvaluation != 0)
				{
					break;
				}
				if (arguments[i] == null)
				{
					skipEvaluation = 1;
					if (functionName != null)
					{
						// These names are the only ones allowed to receive null arguments; adding
						// a name here sends nulls on to its helper, which must then handle them.
						if (String.instancehelper_equals(functionName, "isNull") || String.instancehelper_equals(functionName, "isNotNull") || String.instancehelper_equals(functionName, "numberEquals") || String.instancehelper_equals(functionName, "numberNotEquals") || String.instancehelper_equals(functionName, "dateEquals") || String.instancehelper_equals(functionName, "dateNotEquals") || String.instancehelper_equals(functionName, "stringEquals") || String.instancehelper_equals(functionName, "stringNotEquals"))
						{
							skipEvaluation = 0;
						}
					}
				}
			}
			// Dispatch compares against string literals rather than the constants below, so
			// changing a constant's value does not change which names are recognized.
			if (skipEvaluation == 0 && attributedObject != null && functionName != null)
			{
				if (String.instancehelper_equals("and", functionName))
				{
					result = evaluateAnd(arguments);
				}
				else if (String.instancehelper_equals("or", functionName))
				{
					result = evaluateOr(arguments);
				}
				else if (String.instancehelper_equals("not", functionName))
				{
					result = evaluateNot(arguments);
				}
				else if (String.instancehelper_equals("isNull", functionName))
				{
					result = evaluateIsNull(arguments);
				}
				else if (String.instancehelper_equals("isNotNull", functionName))
				{
					result = evaluateIsNotNull(arguments);
				}
				else if (String.instancehelper_equals("isIn", functionName))
				{
					result = evaluateIsIn(arguments);
				}
				else if (String.instancehelper_equals("numberEquals", functionName) || String.instancehelper_equals("numberGreaterThan", functionName) || String.instancehelper_equals("numberLessThan", functionName) || String.instancehelper_equals("numberNotEquals", functionName) || String.instancehelper_equals("numberNotGreaterThan", functionName) || String.instancehelper_equals("numberNotLessThan", functionName))
				{
					result = evaluateNumberComparison(functionName, arguments);
				}
				else if (String.instancehelper_equals("dateEquals", functionName) || String.instancehelper_equals("dateGreaterThan", functionName) || String.instancehelper_equals("dateLessThan", functionName) || String.instancehelper_equals("dateNotEquals", functionName) || String.instancehelper_equals("dateNotGreaterThan", functionName) || String.instancehelper_equals("dateNotLessThan", functionName))
				{
					result = evaluateDateComparison(functionName, arguments);
				}
				else if (String.instancehelper_equals("stringEquals", functionName) || String.instancehelper_equals("stringGreaterThan", functionName) || String.instancehelper_equals("stringLessThan", functionName) || String.instancehelper_equals("stringNotEquals", functionName) || String.instancehelper_equals("stringNotGreaterThan", functionName) || String.instancehelper_equals("stringNotLessThan", functionName) || String.instancehelper_equals("startsWith", functionName) || String.instancehelper_equals("endsWith", functionName) || String.instancehelper_equals("contains", functionName))
				{
					result = evaluateStringComparison(functionName, arguments);
				}
			}
			return result;
		}

		// Returns true for every name and index.
		public virtual bool evaluateArgument(string str, int i)
		{
			return true;
		}

		// Hands the whole object to the IKVM serialization helper; the protected constructor below
		// reads it back the same way, so the two must stay paired.
		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected TSComparisonEvaluator(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// Function names recognized by evaluate; evaluate and the helpers spell these values out
		// as literals, so a change here must be repeated there.
		public const string NOT = "not";

		public const string AND = "and";

		public const string OR = "or";

		public const string IS_NULL = "isNull";

		public const string IS_NOT_NULL = "isNotNull";

		public const string STARTS_WITH = "startsWith";

		public const string ENDS_WITH = "endsWith";

		public const string CONTAINS = "contains";

		public const string IS_IN = "isIn";

		public const string STRING_EQUALS = "stringEquals";

		public const string STRING_NOT_EQUALS = "stringNotEquals";

		public const string STRING_LESS_THAN = "stringLessThan";

		public const string STRING_GREATER_THAN = "stringGreaterThan";

		public const string STRING_NOT_LESS_THAN = "stringNotLessThan";

		public const string STRING_NOT_GREATER_THAN = "stringNotGreaterThan";

		public const string NUMBER_EQUALS = "numberEquals";

		public const string NUMBER_NOT_EQUALS = "numberNotEquals";

		public const string NUMBER_LESS_THAN = "numberLessThan";

		public const string NUMBER_GREATER_THAN = "numberGreaterThan";

		public const string NUMBER_NOT_LESS_THAN = "numberNotLessThan";

		public const string NUMBER_NOT_GREATER_THAN = "numberNotGreaterThan";

		public const string DATE_EQUALS = "dateEquals";

		public const string DATE_NOT_EQUALS = "dateNotEquals";

		public const string DATE_LESS_THAN = "dateLessThan";

		public const string DATE_GREATER_THAN = "dateGreaterThan";

		public const string DATE_NOT_LESS_THAN = "dateNotLessThan";

		public const string DATE_NOT_GREATER_THAN = "dateNotGreaterThan";
	}
}
