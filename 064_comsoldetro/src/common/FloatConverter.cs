/*
 * Converts between java.lang.Float and java.math.BigDecimal in either direction, chosen by the
 * input's exact class. Null returns null, and any other class, strings included, raises
 * InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class FloatConverter : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FloatConverter() : base()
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
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.lang.Float>.Value)
                {
                    // Widening to double is exact, and BigDecimal(double) keeps the full binary
                    // value. So 0.1f becomes 0.100000001490116119384765625 rather than 0.1.
                    return new global::java.math.BigDecimal((double)((global::java.lang.Float)obj).floatValue());
                }
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.math.BigDecimal>.Value)
                {
                    // floatValue rounds to the nearest float. A magnitude beyond float's range
                    // becomes infinity and a very small one can become zero, with no exception
                    // raised here.
                    return new global::java.lang.Float(((global::java.math.BigDecimal)obj).floatValue());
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
            // Always throws UnsupportedOperationException, since no customizing argument is
            // supported.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
