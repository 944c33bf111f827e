/*
 * Converts between java.lang.Integer and java.math.BigDecimal in either direction, selected by the
 * input's exact class. Widening an Integer always succeeds. Narrowing a BigDecimal cuts off its
 * fraction and raises ConversionException when the whole part lies outside int's range. Null gives
 * null, and other classes raise InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class IntegerBigDecimalConverter : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IntegerBigDecimalConverter() : base()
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
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value)
                {
                    // Every int is represented exactly, so 42 becomes a BigDecimal of 42 with
                    // scale 0.
                    return new global::java.math.BigDecimal(((global::java.lang.Integer)obj).intValue());
                }
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.math.BigDecimal>.Value)
                {
                    // The fraction is dropped, and a value whose whole part does not fit in an int
                    // fails instead of wrapping around, in line with the range check in
                    // IntegerLongConverter.
                    global::java.math.BigDecimal value = (global::java.math.BigDecimal)obj;
                    // The bounds are computed in long so that adding or subtracting one cannot
                    // overflow int. They are 2147483648 and -2147483649, and both are excluded. So
                    // 2147483647.9 passes and becomes 2147483647, -2147483648.5 passes and becomes
                    // -2147483648, and 2147483648 fails.
                    if (value.compareTo(new global::java.math.BigDecimal(int.MaxValue + 1L)) >= 0 || value.compareTo(new global::java.math.BigDecimal(int.MinValue - 1L)) <= 0)
                    {
                        // The message carries the rejected BigDecimal's string form after the
                        // fixed wording.
                        string rangeMessage = new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Integer value type.").toString();
                        throw new ConversionException(rangeMessage);
                    }
                    return new global::java.lang.Integer(value.intValue());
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
            // Always throws UnsupportedOperationException, because no customized conversion exists
            // for this converter.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
