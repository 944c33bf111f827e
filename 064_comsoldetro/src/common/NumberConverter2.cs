/*
 * Converts boxed numbers in both directions: a Double becomes an Integer only when its value
 * truncated toward zero fits exactly, an Integer becomes a Double, null passes through as null,
 * and any other class raises InvalidInputTypeException. The two-argument Format always throws
 * UnsupportedOperationException.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class NumberConverter2 : ConverterBase2
	{
		/// <summary>
		/// Rounds toward zero: -2.7 gives -2.0 and 2.7 gives 2.0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static double Truncate(double d)
		{
			if (d < 0.0)
			{
				return java.lang.StrictMath.ceil(d);
			}
			return java.lang.StrictMath.floor(d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NumberConverter2()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object obj)
		{
			if (obj != null)
			{
				java.lang.Class inputClass = java.lang.Object.instancehelper_getClass(obj);
				java.lang.Class doubleClass = ikvm.@internal.ClassLiteral<java.lang.Double>.Value;
				if (inputClass == doubleClass)
				{
					java.lang.Integer integer = new java.lang.Integer(((java.lang.Double)obj).intValue());
					double truncated = Truncate(((java.lang.Double)obj).doubleValue());
					// intValue narrows like a Java int cast, saturating out-of-range values and
					// turning NaN into 0, so a mismatch means overflow or NaN: 3.0E10 truncates to
					// 3.0E10 but intValue yields 2147483647, which differs and throws. A
					// fractional 2.5 passes, since both sides are 2.
					if (truncated != integer.doubleValue())
					{
						throw new ConversionException(new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Integer value type.").toString());
					}
					return integer;
				}
				java.lang.Class integerClass = ikvm.@internal.ClassLiteral<java.lang.Integer>.Value;
				if (inputClass == integerClass)
				{
					return new java.lang.Double(((java.lang.Integer)obj).doubleValue());
				}
				throw new InvalidInputTypeException("Conversion is not defined for input class: ", inputClass);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Format(object obj1, object obj2)
		{
			throw new java.lang.UnsupportedOperationException("This converter is not customizable.");
		}
	}
}
