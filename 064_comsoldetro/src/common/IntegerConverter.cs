/*
 * Two-way converter for Integer values built on NumberConverterBase. Format turns a String into an
 * Integer through the base class's parsing, rounding and range checks, and turns an Integer into
 * text with the locale's plain format. Null input yields null, and any other input class raises
 * InvalidInputTypeException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Number=java.lang.Number;
using Object=java.lang.Object;
using Integer=java.lang.Integer;
using Math=java.lang.Math;
using Locale=java.util.Locale;

namespace com.soldetro.common
{
    [SourceFile((string)null)]
    public class IntegerConverter : NumberConverterBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntegerConverter()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new[] {"com.soldetro.common.ConversionException"})]
        public override object Format(object obj1, object obj2, Locale l)
        {
            object result = null;
            if (obj1 != null)
            {
                var getClass = Object.instancehelper_getClass(obj1);
                // Exact class comparison decides the direction: a String is parsed into a number,
                // while an Integer is formatted into text.
                if (getClass == ikvm.@internal.ClassLiteral<java.lang.String>.Value)
                {
                    // obj2 becomes ParseNumber's strict flag; only a Boolean true there turns on
                    // the strict check.
                    result = ParseNumber(obj1, l, obj2);
                }
                else if (getClass == ikvm.@internal.ClassLiteral<Integer>.Value)
                {
                    result = GetPlainFormat(l).format((long) ((Integer) obj1).intValue());
                }
                else
                {
                    throw new InvalidInputTypeException("Conversion is not defined for input class: ", getClass);
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override Number RoundValue(Number n)
        {
            // Rounding goes through double, and out-of-range values saturate at the Integer bounds.
            return new Integer((int) Math.max((long) int.MinValue, Math.min((long) int.MaxValue, Math.round(n.doubleValue()))));
        }

        /// <summary>
        /// Fills the type name in the base class's out-of-range message, giving "... range for
        /// Integer value type."
        /// </summary>
        protected internal override string TypeName()
        {
            return "Integer";
        }
    }
}
