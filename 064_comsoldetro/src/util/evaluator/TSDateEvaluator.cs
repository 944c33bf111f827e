/*
 * Evaluates date functions named in a TSEvaluatorData: the current time, conversion of a value to
 * a java.util.Date with optional format and locale, and formatting a date as text. evaluate
 * returns null when any argument is null or the attributed object or function name is missing, and
 * otherwise dispatches by name to one helper per function. The helpers check the argument count
 * through TSEvaluatorManager.checkParameterCount, convert through ConverterRegistry, and turn each
 * ConversionException into a TSEvaluationException carrying its message.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.util.evaluator;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;

namespace com.soldetro.util.evaluator
{
	[Implements(new string[]{"com.soldetro.util.evaluator.TSEvaluator"})]
	[System.Serializable]
	[SourceFile(null)]
	public class TSDateEvaluator : Object, Serializable.__Interface, ISerializable, TSEvaluator
	{
		// Returns null or an existing Date unchanged without consulting the converter; otherwise
		// resolves the locale, falling back to the default locale when no locale name is given,
		// and converts with or without an explicit format.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private java.util.Date parseDate(object value, string format, string localeName)
		{
			if (value == null || value is java.util.Date)
			{
				return (java.util.Date)value;
			}
			Locale locale;
			if (localeName == null)
			{
				locale = Locale.getDefault();
			}
			else
			{
				locale = TSLocaleHelper.getLocaleByXMLString(localeName);
			}

			java.util.Date result;
			try
			{
				java.util.Date converted;
				if (format == null)
				{
					converted = (java.util.Date)ConverterRegistry.Convert(value, ikvm.@internal.ClassLiteral<java.util.Date>.Value, locale);
				}
				else
				{
					converted = (java.util.Date)ConverterRegistry.Convert(value, ikvm.@internal.ClassLiteral<java.util.Date>.Value, format, locale);
				}
				result = converted;
			}
			catch (ConversionException exception)
			{
				// Only ConversionException is translated here; its message becomes the
				// TSEvaluationException message, and other exceptions pass through.
				ConversionException mappedException = ByteCodeHelper.MapException<ConversionException>(exception, ByteCodeHelper.MapFlags.NoRemapping);
				string message = Throwable.instancehelper_getMessage(mappedException);
				throw new TSEvaluationException(message);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateCurrentDate(object[] arguments)
		{
			// Takes no arguments; the Date is created at call time, so each evaluation yields the
			// instant of that call.
			TSEvaluatorManager.checkParameterCount("currentDate", 0, 0, arguments.Length);
			return new java.util.Date();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateConvertToDate(object[] arguments)
		{
			TSEvaluatorManager.checkParameterCount("convertToDate", 1, 1, arguments.Length);
			// One argument converts with no format; two use the second argument's text as the
			// format; any other count that passes the check yields null.
			if (arguments.Length == 1)
			{
				return parseDate(arguments[0], null, null);
			}
			if (arguments.Length == 2)
			{
				return parseDate(arguments[0], Object.instancehelper_toString(arguments[1]), null);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateConvertToDateInLocale(object[] arguments)
		{
			TSEvaluatorManager.checkParameterCount("convertToDateInLocale", 2, 1, arguments.Length);
			// Argument order is value, locale, then optional format, while parseDate takes format
			// before locale, so arguments[2] goes in the format slot and arguments[1] in the
			// locale slot.
			if (arguments.Length == 2)
			{
				return parseDate(arguments[0], null, Object.instancehelper_toString(arguments[1]));
			}
			if (arguments.Length == 3)
			{
				return parseDate(arguments[0], Object.instancehelper_toString(arguments[2]), Object.instancehelper_toString(arguments[1]));
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		private object evaluateFormatDate(object[] arguments)
		{
			TSEvaluatorManager.checkParameterCount("formatDate", 2, 1, arguments.Length);
			Locale locale = null;
			// The locale comes from an optional third argument; when it is absent, or the lookup
			// returns null, the default locale is used.
			if (arguments.Length == 3)
			{
				locale = TSLocaleHelper.getLocaleByXMLString(Object.instancehelper_toString(arguments[2]));
			}
			if (locale == null)
			{
				locale = Locale.getDefault();
			}
			java.util.Date date = TSEvaluatorManager.convertToDate(arguments[0]);
			string format = TSEvaluatorManager.convertToString(arguments[1]);

			object result;
			try
			{
				object formatted = ConverterRegistry.Convert(date, ikvm.@internal.ClassLiteral<String>.Value, format, locale);
				result = formatted;
			}
			catch (ConversionException exception)
			{
				ConversionException mappedException = ByteCodeHelper.MapException<ConversionException>(exception, ByteCodeHelper.MapFlags.NoRemapping);
				string message = Throwable.instancehelper_getMessage(mappedException);
				throw new TSEvaluationException(message);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSDateEvaluator()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{"com.soldetro.util.evaluator.TSEvaluationException"})]
		public virtual object evaluate(TSEvaluatorData tsed)
		{
			object result = null;
			string functionName = tsed.getFunctionName();
			TSAttributedObject attributedObject = tsed.getAttributedObject();
			object[] arguments = tsed.getArguments();
			// Once a null argument is seen the next iteration breaks, so the flag ends at 1 if any
			// argument is null, and evaluate then returns null even for convertToDate, whose
			// parseDate would otherwise return that null itself.
			int nullArgumentFound = 0;
			for (int i = 0; i < arguments.Length; i++)
			{
				if (nullArgumentFound != 0)
				{
					break;
				}
				nullArgumentFound = ((arguments[i] == null) ? 1 : 0);
			}
			if (nullArgumentFound == 0 && attributedObject != null && functionName != null)
			{
				if (String.instancehelper_equals("currentDate", functionName))
				{
					result = evaluateCurrentDate(arguments);
				}
				else if (String.instancehelper_equals("convertToDate", functionName))
				{
					result = evaluateConvertToDate(arguments);
				}
				else if (String.instancehelper_equals("convertToDateInLocale", functionName))
				{
					result = evaluateConvertToDateInLocale(arguments);
				}
				else if (String.instancehelper_equals("formatDate", functionName))
				{
					result = evaluateFormatDate(arguments);
				}
			}
			return result;
		}

		// Returns true for every name and index.
		public virtual bool evaluateArgument(string str, int i)
		{
			return true;
		}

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
		protected TSDateEvaluator(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// Dispatch in evaluate uses matching string literals, not these constants.
		public const string CURRENT_DATE = "currentDate";

		public const string CONVERT_TO_DATE = "convertToDate";

		public const string CONVERT_TO_DATE_IN_LOCALE = "convertToDateInLocale";

		public const string FORMAT_DATE = "formatDate";
	}
}
