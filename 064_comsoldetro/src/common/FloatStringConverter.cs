/*
 * Parses a String into a Float and formats a Float into a String, using the given locale both
 * ways. Null input yields null, and any other input class throws InvalidInputTypeException.
 */
using System;

namespace com.soldetro.common
{
	/// <summary>
	/// A class for conversion between <code>Float</code> and <code>String</code>.
	/// </summary>
	public class FloatStringConverter : NumberConverter
	{
		public FloatStringConverter()
		{
		}

		public override object Format(object value, java.util.Locale locale)
		{
			string text = null;
			if (value != null)
			{
				java.lang.Class @class = java.lang.Object.instancehelper_getClass(value);
				if ((object)@class == (object)ikvm.@internal.ClassLiteral<java.lang.String>.Value)
				{
					java.lang.Float @float = new java.lang.Float(ParseNumber((string) value, locale).floatValue());
					// A number beyond float range becomes infinite when floatValue narrows it, so
					// infinity here means the parsed text was out of range.
					if (@float.isInfinite())
					{
						throw new ConversionException("Input string " + value + " is out of valid value " + "range for Float value type.");
					}
					return @float;
				}
				if ((object)@class == (object)ikvm.@internal.ClassLiteral<java.lang.Float>.Value)
				{
					if (value is java.lang.Float)
					{
						java.lang.Float @float2 = (java.lang.Float) value;
						// Infinite values skip the locale formatter and use their plain ToString
						// form.
						if (@float2.isInfinite())
						{
							text = value.ToString();
						}
						else
						{
							text = NumberConverter.ConfigureFractionDigits(GetPlainFormat(locale)).format((double) ((float) @float2.floatValue()));
						}
					}
				}
				else
				{
					throw new InvalidInputTypeException("Conversion is not defined for input class: ", @class);
				}
			}
			return text;
		}
	}

}
