/*
 * Evaluates a fixed set of named string, number, date and conditional functions. evaluate reads
 * the function name, attributed object and argument array from a TSEvaluatorData. It returns null
 * without running anything when any argument, the object or the name is null, and otherwise picks
 * one private helper by exact name. Helpers convert raw arguments through TSEvaluatorManager or
 * ConverterRegistry and mostly report a wrong argument count or a failed conversion by returning
 * null, while formatDate and split let conversion exceptions propagate. evaluateArgument tells the
 * caller which arguments to evaluate before evaluate runs, so if receives its branches
 * unevaluated. The class has no instance fields, only constants.
 */
using java.lang;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using com.soldetro.common;

namespace com.soldetro.util.evaluator
{
	/// <summary>
	/// Serializable although it holds no instance fields; what state there is goes through
	/// Serialization in GetObjectData and in the protected deserializing constructor.
	/// </summary>
	[Implements(new string[] { "com.soldetro.util.evaluator.TSEvaluator" })]
	[Serializable]
	public class TSBasicEvaluator : java.lang.Object, java.io.Serializable.__Interface, ISerializable, TSEvaluator
	{
		// Function names that evaluate matches with case-sensitive string equality, so
		// "tolowercase" matches nothing and returns null. DOUBLE holds the name "number" and is
		// sent to evaluateNumber.
		public const string TO_LOWER_CASE = "toLowerCase";

		public const string TO_UPPER_CASE = "toUpperCase";

		public const string LENGTH = "length";

		public const string SUBSTRING = "substring";

		public const string INDEX_OF = "indexOf";

		public const string LAST_INDEX_OF = "lastIndexOf";

		public const string FORMAT_DATE = "formatDate";

		public const string SPLIT = "split";

		public const string IF = "if";

		public const string STRING = "string";

		public const string DOUBLE = "number";

		public const string NEWLINE = "newline";

		public const string TRIM = "trim";

		private const long serialVersionUID = -6732234845797865489L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBasicEvaluator()
		{
		}

		// A branch is taken only when m[0] equals Boolean.TRUE; any other value, such as
		// Boolean.FALSE or the string "true", takes the else path. m[1] and m[2] are cast to
		// IEvaluable because evaluateArgument left them unevaluated, and only the chosen one runs
		// against the attributed object and context. With two arguments a false condition gives
		// the empty string; any other count gives null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		private object evaluateIf(object[] m, TSAttributedObject attributedObject, TSContext context)
		{
			object val = null;
			if (m.Length == 3)
			{
				if (java.lang.Object.instancehelper_equals(m[0], java.lang.Boolean.TRUE))
				{
					val = ((IEvaluable)m[1]).Evaluate(attributedObject, context);
				}
				else
				{
					val = ((IEvaluable)m[2]).Evaluate(attributedObject, context);
				}
			}
			else if (m.Length == 2)
			{
				if (java.lang.Object.instancehelper_equals(m[0], java.lang.Boolean.TRUE))
				{
					val = ((IEvaluable)m[1]).Evaluate(attributedObject, context);
				}
				else
				{
					val = "";
				}
			}
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateToLowerCase(object[] m)
		{
			object val = null;
			// Exactly one argument is required; any other count or a failed conversion yields
			// null. The same rule holds for evaluateToUpperCase, evaluateTrim and evaluateLength.
			if (m.Length == 1)
			{
				try
				{
					val = java.lang.String.instancehelper_toLowerCase(TSEvaluatorManager.convertToString(m[0]));
				}
				catch (TSEvaluationException)
				{
					val = null;
				}
			}
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateToUpperCase(object[] m)
		{
			object val = null;
			if (m.Length == 1)
			{
				try
				{
					val = java.lang.String.instancehelper_toUpperCase(TSEvaluatorManager.convertToString(m[0]));
				}
				catch (TSEvaluationException)
				{
					val = null;
				}
			}
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateTrim(object[] m)
		{
			object val = null;
			if (m.Length == 1)
			{
				try
				{
					val = java.lang.String.instancehelper_trim(TSEvaluatorManager.convertToString(m[0]));
				}
				catch (TSEvaluationException)
				{
					val = null;
				}
			}
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateLength(object[] m)
		{
			object val = null;
			if (m.Length == 1)
			{
				try
				{
					val = new Integer(java.lang.String.instancehelper_length(TSEvaluatorManager.convertToString(m[0])));
				}
				catch (TSEvaluationException)
				{
					val = null;
				}
			}
			return val;
		}

		// Two arguments take the text from a start index to its end, and three take start
		// inclusive to end exclusive, so substring("hello", 1, 3) gives "el". Conversion failures
		// and out-of-range indices, as in substring("abc", 5), both yield null, as do counts other
		// than two or three.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateSubstring(object[] m)
		{
			object val = null;
			if (m.Length == 2 || m.Length == 3)
			{
				try
				{
					try
					{
						string text = TSEvaluatorManager.convertToString(m[0]);
						if (m.Length == 2)
						{
							val = java.lang.String.instancehelper_substring(text, TSEvaluatorManager.convertToInteger(m[1]));
						}
						else
						{
							val = java.lang.String.instancehelper_substring(text, TSEvaluatorManager.convertToInteger(m[1]), TSEvaluatorManager.convertToInteger(m[2]));
						}
					}
					catch (TSEvaluationException)
					{
						val = null;
					}
				}
				catch (StringIndexOutOfBoundsException)
				{
					val = null;
				}
			}
			return val;
		}

		// Returns the first position of m[1] within m[0] as an Integer, or -1 when it is absent; a
		// third argument sets where the search starts. indexOf("banana", "an") gives 1, and with
		// start 2 it gives 3. A failed conversion or a wrong count gives null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateIndexOf(object[] m)
		{
			object val = null;
			if (m.Length == 2 || m.Length == 3)
			{
				try
				{
					string text = TSEvaluatorManager.convertToString(m[0]);
					if (m.Length == 2)
					{
						val = new Integer(java.lang.String.instancehelper_indexOf(text, TSEvaluatorManager.convertToString(m[1])));
					}
					else
					{
						val = new Integer(java.lang.String.instancehelper_indexOf(text, TSEvaluatorManager.convertToString(m[1]), TSEvaluatorManager.convertToInteger(m[2])));
					}
				}
				catch (TSEvaluationException)
				{
					val = null;
				}
			}
			return val;
		}

		// Like evaluateIndexOf but searches backward: lastIndexOf("banana", "an") gives 3, and
		// with a third argument of 2 the search starts at index 2 and gives 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateLastIndexOf(object[] m)
		{
			object val = null;
			if (m.Length == 2 || m.Length == 3)
			{
				try
				{
					string text = TSEvaluatorManager.convertToString(m[0]);
					if (m.Length == 2)
					{
						val = new Integer(java.lang.String.instancehelper_lastIndexOf(text, TSEvaluatorManager.convertToString(m[1])));
					}
					else
					{
						val = new Integer(java.lang.String.instancehelper_lastIndexOf(text, TSEvaluatorManager.convertToString(m[1]), TSEvaluatorManager.convertToInteger(m[2])));
					}
				}
				catch (TSEvaluationException)
				{
					val = null;
				}
			}
			return val;
		}

		// m[0] is converted to a Date and m[1] is used as a SimpleDateFormat pattern. The
		// formatted text is appended to an empty buffer and returned as a String. Conversion
		// exceptions are not caught here and propagate to evaluate's caller, while a count other
		// than two gives null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		private object evaluateFormatDate(object[] m)
		{
			object val = null;
			if (m.Length == 2)
			{
				java.util.Date dateArg = TSEvaluatorManager.convertToDate(m[0]);
				string text = TSEvaluatorManager.convertToString(m[1]);
				java.text.SimpleDateFormat val2 = new java.text.SimpleDateFormat(text);
				java.text.FieldPosition position = new java.text.FieldPosition(0);
				StringBuffer toAppendTo = new StringBuffer();
				StringBuffer format = val2.format(dateArg, toAppendTo, position);
				val = format.toString();
			}
			return val;
		}

		// m[1] goes to Java String.split, so it is read as a regular expression, where "." matches
		// any character. m[2] picks a piece by zero-based index: split("a,b,c", ",", 1) gives "b",
		// while index 3 or -1 gives null. Java split drops trailing empty pieces, so split("a,,",
		// ",", 1) also gives null. Conversion exceptions propagate.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		private object evaluateSplit(object[] m)
		{
			object val = null;
			if (m.Length == 3)
			{
				string text = TSEvaluatorManager.convertToString(m[0]);
				string separator = TSEvaluatorManager.convertToString(m[1]);
				int integer = TSEvaluatorManager.convertToInteger(m[2]);
				string[] array = java.lang.String.instancehelper_split(text, separator);
				if (array != null && integer >= 0 && integer < array.Length)
				{
					val = array[integer];
				}
				else
				{
					val = null;
				}
			}
			return val;
		}

		// One argument converts m[0] to a String through ConverterRegistry. Two arguments also
		// pass a locale built from m[1]. If either conversion fails, the result falls back to
		// m[0].toString() instead of null. Other counts give null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateString(object[] m)
		{
			object val = null;
			try
			{
				if (m.Length == 1)
				{
					val = ConverterRegistry.Convert(m[0], ClassLiteral<java.lang.String>.Value);
				}
				else if (m.Length == 2)
				{
					string xmlString;
					try
					{
						// If the locale argument cannot become a string, the empty string is
						// passed to getLocaleByXMLString rather than failing the call.
						xmlString = TSEvaluatorManager.convertToString(m[1]);
					}
					catch (TSEvaluationException)
					{
						xmlString = "";
					}
					try
					{
						val = ConverterRegistry.Convert(m[0], ClassLiteral<java.lang.String>.Value, TSLocaleHelper.getLocaleByXMLString(xmlString));
						return val;
					}
					catch (ConversionException)
					{
						return java.lang.Object.instancehelper_toString(m[0]);
					}
				}
				return val;
			}
			catch (ConversionException)
			{
				return java.lang.Object.instancehelper_toString(m[0]);
			}
		}

		// Follows the same steps as evaluateString but converts to a Double, and any failed
		// conversion yields null instead of a fallback value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object evaluateNumber(object[] m)
		{
			object val = null;
			try
			{
				if (m.Length == 1)
				{
					val = ConverterRegistry.Convert(m[0], ClassLiteral<java.lang.Double>.Value);
				}
				else if (m.Length == 2)
				{
					string xmlString;
					try
					{
						xmlString = TSEvaluatorManager.convertToString(m[1]);
					}
					catch (TSEvaluationException)
					{
						xmlString = "";
					}
					try
					{
						val = ConverterRegistry.Convert(m[0], ClassLiteral<java.lang.Double>.Value, TSLocaleHelper.getLocaleByXMLString(xmlString));
						return val;
					}
					catch (ConversionException)
					{
						return null;
					}
				}
				return val;
			}
			catch (ConversionException)
			{
				return null;
			}
		}

		// The arguments are ignored, and the result is always a single line-feed character.
		private object evaluateNewline(object[] m)
		{
			return "\n";
		}

		// One null element in the argument array, a null attributed object or a null function name
		// makes the call return null before any helper runs. An unknown name also returns null,
		// which callers cannot tell apart from a helper's own null result. Only if receives the
		// context from tsed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.evaluator.TSEvaluationException" })]
		public virtual object evaluate(TSEvaluatorData tsed)
		{
			object val = null;
			string functionName = tsed.getFunctionName();
			TSAttributedObject attributedObject = tsed.getAttributedObject();
			object[] arguments = tsed.getArguments();
			int nullArgument = 0;
			for (int i = 0; i < arguments.Length; i++)
			{
				if (arguments[i] == null)
				{
					nullArgument = 1;
					break;
				}
			}
			if (nullArgument == 0 && attributedObject != null && functionName != null)
			{
				if (TO_LOWER_CASE.Equals(functionName))
				{
					val = evaluateToLowerCase(arguments);
				}
				else if (TO_UPPER_CASE.Equals(functionName))
				{
					val = evaluateToUpperCase(arguments);
				}
				else if (SUBSTRING.Equals(functionName))
				{
					val = evaluateSubstring(arguments);
				}
				else if (LENGTH.Equals(functionName))
				{
					val = evaluateLength(arguments);
				}
				else if (INDEX_OF.Equals(functionName))
				{
					val = evaluateIndexOf(arguments);
				}
				else if (LAST_INDEX_OF.Equals(functionName))
				{
					val = evaluateLastIndexOf(arguments);
				}
				else if (FORMAT_DATE.Equals(functionName))
				{
					val = evaluateFormatDate(arguments);
				}
				else if (SPLIT.Equals(functionName))
				{
					val = evaluateSplit(arguments);
				}
				else if (IF.Equals(functionName))
				{
					val = evaluateIf(arguments, attributedObject, tsed.getContext());
				}
				else if (STRING.Equals(functionName))
				{
					val = evaluateString(arguments);
				}
				else if (DOUBLE.Equals(functionName))
				{
					val = evaluateNumber(arguments);
				}
				else if (NEWLINE.Equals(functionName))
				{
					val = evaluateNewline(arguments);
				}
				else if (TRIM.Equals(functionName))
				{
					val = evaluateTrim(arguments);
				}
			}
			return val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool evaluateArgument(string str, int i)
		{
			// Only the condition of "if" (argument 0) is evaluated up front; the branches reach
			// evaluateIf still as IEvaluable and are evaluated there, so only the chosen branch
			// runs. Every argument of every other function is evaluated before the call.
			if (IF.Equals(str))
			{
				return i == 0;
			}
			return true;
		}

		// Lets an instance be passed wherever the Java Serializable interface type is expected.
		[HideFromJava]
		public static implicit operator java.io.Serializable(TSBasicEvaluator m)
		{
			return java.io.Serializable.Cast(m);
		}

		// Writes this object's serializable state into the SerializationInfo; the protected
		// constructor below reads it back with Serialization.readObject.
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo m, StreamingContext n)
		{
			Serialization.writeObject(this, m);
		}

		// The explicit interface member forwards to the protected virtual method, so a subclass
		// can override serialization.
		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected TSBasicEvaluator(SerializationInfo m, StreamingContext n)
		{
			Serialization.readObject(this, m);
		}
	}
}
