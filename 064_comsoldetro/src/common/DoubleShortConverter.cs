/*
 * Turns a java.lang.Double into a java.lang.Short and a Short back into a Double. Null input
 * returns null, and any other class throws InvalidInputTypeException. The two-argument Format
 * always throws UnsupportedOperationException.
 */
using java.lang;

namespace com.soldetro.common
{
	public class DoubleShortConverter : ConverterBase2
	{
		public DoubleShortConverter()
			: base()
		{
		}

		public override object Format(object obj)
		{
			if (obj != null)
			{
				java.lang.Class @class = java.lang.Object.instancehelper_getClass(obj);
				if (@class == ikvm.@internal.ClassLiteral<java.lang.Double>.Value)
				{
					java.lang.Short @short = new java.lang.Short(((java.lang.Double)obj).shortValue());
					double num = (double)NumberConverter2.Truncate(((java.lang.Double)obj).doubleValue());
					// The Double is rejected unless NumberConverter2.Truncate's result equals the
					// narrowed short; Java narrowing wraps out-of-range values, so 40000.0 becomes
					// -25536 and the two differ.
					if (num != @short.doubleValue())
					{
						throw new ConversionException("Input string " + obj + " is out of valid value " + "range for Short value type.");
					}
					return @short;
				}
				else
				{
					if (@class == ikvm.@internal.ClassLiteral<java.lang.Short>.Value)
					{
						return new java.lang.Double(((java.lang.Short)obj).doubleValue());
					}
					throw new InvalidInputTypeException("Conversion is not defined for input class: ", @class);
				}
			}
			return null;
		}

		public override object Format(object obj1, object obj2)
		{
			throw new UnsupportedOperationException("This converter is not customizable.");
		}
	}
}
