/*
 * Converts between java.lang.Integer and java.lang.Long in either direction, based on the input's
 * exact class. Integer to Long always succeeds. Long to Integer succeeds only when the value fits
 * in 32 bits and otherwise raises ConversionException. Null gives null, and other classes raise
 * InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class IntegerLongConverter : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IntegerLongConverter() : base()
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
                    return new global::java.lang.Long(((global::java.lang.Integer)obj).longValue());
                }
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value)
                {
                    // intValue keeps only the low 32 bits, so this can already hold a wrapped
                    // value; the next check detects that.
                    global::java.lang.Integer result = new global::java.lang.Integer(((global::java.lang.Long)obj).intValue());
                    // Widening the narrowed value back to long exposes lost bits. 4294967297
                    // narrows to 1, which differs, so it fails. -5 narrows to -5, matches, and
                    // passes.
                    if (((global::java.lang.Long)obj).longValue() != result.longValue())
                    {
                        // The message carries the rejected Long's value after the fixed wording.
                        string rangeMessage = new java.lang.StringBuilder().append("Input string ").append(obj).append(" is out of valid value ").append("range for Integer value type.").toString();
                        throw new ConversionException(rangeMessage);
                    }
                    return result;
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
            // Always throws UnsupportedOperationException, because this converter accepts no
            // customizing argument.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
