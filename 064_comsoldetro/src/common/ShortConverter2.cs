/*
 * Converts between java.lang.Long and java.lang.Short in either direction, based on the input's
 * exact class. Long to Short succeeds only for values from -32768 to 32767 and otherwise raises
 * ConversionException. Short to Long always succeeds. Null gives null, and other classes raise
 * InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class ShortConverter2 : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ShortConverter2() : base()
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
                    // shortValue keeps only the low 16 bits, so an out-of-range value wraps
                    // around; the comparison below catches that.
                    global::java.lang.Short result = new global::java.lang.Short(((global::java.lang.Long)obj).shortValue());
                    // Widening the narrowed value back to long exposes lost bits. 70000 narrows to
                    // 4464, which differs, so it fails. -32768 comes back unchanged and passes.
                    if (((global::java.lang.Long)obj).longValue() != result.longValue())
                    {
                        string rangeMessage = new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Short value type.").toString();
                        throw new ConversionException(rangeMessage);
                    }
                    return result;
                }
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.lang.Short>.Value)
                {
                    // Widening is exact for every short value.
                    return new global::java.lang.Long(((global::java.lang.Short)obj).longValue());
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
            // Always throws UnsupportedOperationException, because this converter takes no
            // customizing argument.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
