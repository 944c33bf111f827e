/*
 * Converts between java.lang.Long and java.math.BigDecimal in either direction, according to the
 * input's exact class. A Long always widens exactly. A BigDecimal narrows to a Long with its
 * fraction cut off and raises ConversionException when the whole part leaves the long range. Null
 * gives null, and other classes raise InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class LongBigDecimalConverter : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LongBigDecimalConverter() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                "com.soldetro.common.ConversionException"
            })]
        public override object Format(object obj)
        {
            if (obj != null)
            {
                java.lang.Class inputClass = java.lang.Object.instancehelper_getClass(obj);
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value)
                {
                    // Every long maps exactly to a BigDecimal with scale 0; for example, -7
                    // becomes -7.
                    return new global::java.math.BigDecimal(((global::java.lang.Long)obj).longValue());
                }
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.math.BigDecimal>.Value)
                {
                    // longValue drops the fraction; a value whose whole part does not fit in a long
                    // fails instead of wrapping around.
                    global::java.math.BigDecimal value = (global::java.math.BigDecimal)obj;
                    // The bounds are 2^63 and -2^63 - 1, given as strings because neither fits in
                    // a long, and both are excluded. So 9223372036854775807.5 passes and becomes
                    // 9223372036854775807, -9223372036854775808.9 becomes -9223372036854775808,
                    // and 9223372036854775808 fails.
                    if (value.compareTo(new global::java.math.BigDecimal("9223372036854775808")) >= 0 || value.compareTo(new global::java.math.BigDecimal("-9223372036854775809")) <= 0)
                    {
                        // The message carries the rejected BigDecimal's string form after the
                        // fixed wording.
                        string rangeMessage = new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Long value type.").toString();
                        throw new ConversionException(rangeMessage);
                    }
                    return new global::java.lang.Long(value.longValue());
                }
                string message = "Conversion is not defined for input class: ";
                throw new InvalidInputTypeException(message, inputClass);
            }
            return null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                "com.soldetro.common.ConversionException"
            })]
        public override object Format(object obj1, object obj2)
        {
            // Always throws UnsupportedOperationException, because no customizing argument is
            // accepted.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
