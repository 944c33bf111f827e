/*
 * Converts a boxed Float to a Short, or a Short to a Float, through one Format method. Null input
 * returns null, and any other input class throws InvalidInputTypeException.
 */
using System;

namespace com.soldetro.common
{
	/// <summary>
	/// A class for conversion between <code>Short</code> and <code>Float</code>.
	/// </summary>
	public class FloatShortConverter : ConverterBase2
	{
		public override object Format(object value)
		{
			if (value != null)
			{
				java.lang.Class @class = java.lang.Object.instancehelper_getClass(value);
				if ((object)@class == (object)ikvm.@internal.ClassLiteral<java.lang.Float>.Value)
				{
					java.lang.Short @short = new java.lang.Short(((java.lang.Float)value).shortValue());
					// shortValue narrows like a Java cast and wraps large values, so 40000 becomes
					// -25536. Comparing the short's value with the Truncate result of the input is
					// what turns this wrap-around into a ConversionException.
					float truncated = (float)NumberConverter2.Truncate(((java.lang.Float)value).doubleValue());
					if (truncated != @short.floatValue())
					{
						throw new ConversionException("Input string " + value + " is out of valid value " + "range for Short value type.");
					}
					return @short;
				}
				if ((object)@class == (object)ikvm.@internal.ClassLiteral<java.lang.Short>.Value)
				{
					return new java.lang.Float(((java.lang.Short)value).floatValue());
				}
				throw new InvalidInputTypeException("Conversion is not defined for input class: ", @class);
			}
			return null;
		}

		public override object Format(object value, object options)
		{
			throw new java.lang.UnsupportedOperationException("This converter is not customizable.");
		}

		public FloatShortConverter()
		{
		}
	}

}
