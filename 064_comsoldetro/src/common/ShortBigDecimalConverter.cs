using System.Runtime.CompilerServices;
using ikvm.@internal;

namespace com.soldetro.common
{
	/// <summary>
	/// Converts Short to BigDecimal and BigDecimal to Short; null passes through as null.
	/// </summary>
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
					return new java.math.BigDecimal((int)((java.lang.Short)value).shortValue());
				}
				if (obj == ClassLiteral<java.math.BigDecimal>.Value)
				{
					// shortValue drops any fraction and keeps only the low 16 bits of the integer
					// part, with no range check, so out-of-range values wrap silently.
					return new java.lang.Short(((java.math.BigDecimal)value).shortValue());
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
