/*
 * Converts a boxed Double into a Long and a boxed Long into a Double; null passes through as null.
 * The input's exact class is compared, so any other class, a subclass included, raises
 * InvalidInputTypeException.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;

namespace com.soldetro.common
{
	public class DoubleLongConverter : ConverterBase2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DoubleLongConverter()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object value)
		{
			if (value != null)
			{
				java.lang.Class obj = java.lang.Object.instancehelper_getClass(value);
				if (obj == ClassLiteral<java.lang.Double>.Value)
				{
					java.lang.Long longValue = new java.lang.Long(((java.lang.Double)value).longValue());
					// The Long, turned back into a double, must equal the input as returned by
					// NumberConverter2.Truncate; longValue clamps values beyond the Long range,
					// e.g. 1e19 becomes Long.MAX_VALUE, which no longer matches and leads to
					// ConversionException.
					double truncated = NumberConverter2.Truncate(((java.lang.Double)value).doubleValue());
					if (truncated != longValue.doubleValue())
					{
						string text = new System.Text.StringBuilder().Append("Input string ").Append(value).Append(" is out of valid value ").Append("range for Long value type.")
							.ToString();
						throw new ConversionException(text);
					}
					return longValue;
				}
				if (obj == ClassLiteral<java.lang.Long>.Value)
				{
					return new java.lang.Double(((java.lang.Long)value).doubleValue());
				}
				string message = "Conversion is not defined for input class: ";
				throw new InvalidInputTypeException(message, obj);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object value, object pattern)
		{
			// The pattern overload always throws.
			string msg = "This converter is not customizable.";
			throw new java.lang.UnsupportedOperationException(msg);
		}
	}
}
