/*
 * Converts a boxed Short to a BigDecimal and a BigDecimal back to a Short; null passes through as
 * null. The exact class is compared, so any other class, a BigDecimal subclass included, raises
 * InvalidInputTypeException.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;

namespace com.soldetro.common
{
	public class ShortBigDecimalConverter : ConverterBase2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortBigDecimalConverter()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object value)
		{
			if (value != null)
			{
				java.lang.Class obj = java.lang.Object.instancehelper_getClass(value);
				if (obj == ClassLiteral<java.lang.Short>.Value)
				{
					// The cast selects BigDecimal's int constructor, which holds every short value
					// exactly.
					return new java.math.BigDecimal((int)((java.lang.Short)value).shortValue());
				}
				if (obj == ClassLiteral<java.math.BigDecimal>.Value)
				{
					// shortValue drops any fraction; a value whose whole part does not fit in a
					// short fails instead of wrapping around.
					java.math.BigDecimal number = (java.math.BigDecimal)value;
					// The bounds are exclusive at 32768 and -32769, so 32767.9 passes and becomes
					// 32767, -32768.5 becomes -32768, and 32768 fails.
					if (number.compareTo(new java.math.BigDecimal(short.MaxValue + 1)) >= 0 || number.compareTo(new java.math.BigDecimal(short.MinValue - 1)) <= 0)
					{
						throw new ConversionException("Input string " + value + " is out of valid value " + "range for Short value type.");
					}
					return new java.lang.Short(number.shortValue());
				}
				string text = "Conversion is not defined for input class: ";
				throw new InvalidInputTypeException(text, obj);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object value, object pattern)
		{
			string msg = "This converter is not customizable.";
			throw new java.lang.UnsupportedOperationException(msg);
		}
	}
}
