/*
 * Converts between Integer and Short in both directions, rejecting Integer values that do not fit
 * in a Short. A null input returns null, and any other input class throws
 * InvalidInputTypeException. The two-argument form always throws.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ShortIntegerConverter : ConverterBase2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortIntegerConverter()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.soldetro.common.ConversionException"
		})]
		public override object Format(object obj)
		{
			if (obj != null)
			{
				Class inputClass = Object.instancehelper_getClass(obj);
				// The class is compared exactly, so the conversion direction depends only on the
				// runtime type of the input.
				if (inputClass == ClassLiteral<Integer>.Value)
				{
					Short result = new Short(((Integer)obj).shortValue());
					// shortValue keeps only the low 16 bits, so a round trip exposes overflow:
					// 40000 becomes -25536, the values differ, and the conversion fails.
					if (((Integer)obj).intValue() != result.intValue())
					{
						string message = new StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Short value type.").toString();
						throw new ConversionException(message);
					}
					return result;
				}
				if (inputClass == ClassLiteral<Short>.Value)
				{
					return new Integer(((Short)obj).intValue());
				}
				string notDefinedMessage = "Conversion is not defined for input class: ";
				throw new InvalidInputTypeException(notDefinedMessage, inputClass);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.soldetro.common.ConversionException"
		})]
		public override object Format(object obj1, object obj2)
		{
			string message = "This converter is not customizable.";
			throw new UnsupportedOperationException(message);
		}
	}
}
