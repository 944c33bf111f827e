/*
 * Converts between a string and a java.math.BigDecimal in either direction, picking the direction
 * from the input's exact runtime class. A string is parsed into a BigDecimal, and a BigDecimal is
 * turned back into its string form. Null yields null, and any other class raises
 * InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class BigDecimalConverter : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BigDecimalConverter() : base()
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
                if (inputClass == ikvm.@internal.ClassLiteral<string>.Value)
                {
                    try
                    {
                        // Parsing keeps the written scale: "1.50" gives a BigDecimal with scale 2,
                        // which the BigDecimal branch turns back into "1.50".
                        return new global::java.math.BigDecimal((string)obj);
                    }
                    catch (global::java.lang.NumberFormatException)
                    {
                        // The library's NumberFormatException is replaced by ConversionException,
                        // so callers see one exception type for unparsable text such as "abc" or
                        // "".
                        string parseMessage = "Input string does not contain parsable big decimal.";
                        throw new ConversionException(parseMessage);
                    }
                }
                // The class is compared exactly, so an instance of a BigDecimal subclass does not
                // match here and ends in InvalidInputTypeException.
                if (inputClass == ikvm.@internal.ClassLiteral<global::java.math.BigDecimal>.Value)
                {
                    return obj.ToString();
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
            // The two-argument form always throws UnsupportedOperationException, because this
            // converter takes no customizing argument.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
