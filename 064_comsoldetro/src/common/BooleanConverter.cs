/*
 * Converts between strings and java.lang.Boolean in either direction, based on the input's exact
 * class. Text must read "true" or "false", ignoring case and surrounding whitespace, or
 * ConversionException is raised. A Boolean becomes its string form. Null passes through as null,
 * and any other class raises InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class BooleanConverter : ConverterBase2
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BooleanConverter() : base()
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
                    // Trimming first lets " TRUE " through: it becomes "TRUE", passes the
                    // case-insensitive check, and valueOf yields Boolean.TRUE.
                    string trimmed = global::java.lang.String.instancehelper_trim((string)obj);
                    // This check is needed because Boolean.valueOf maps every string other than
                    // "true" to false. Without it, "yes" or "" would quietly become false instead
                    // of failing.
                    if (global::java.lang.String.instancehelper_equalsIgnoreCase(trimmed, "true") || global::java.lang.String.instancehelper_equalsIgnoreCase(trimmed, "false"))
                    {
                        return java.lang.Boolean.valueOf(trimmed);
                    }
                    string parseMessage = "Input string does not contain parsable Boolean.";
                    throw new ConversionException(parseMessage);
                }
                if (inputClass == ikvm.@internal.ClassLiteral<java.lang.Boolean>.Value)
                {
                    // A Boolean is written as lowercase "true" or "false".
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
            // Always throws UnsupportedOperationException, because this converter accepts no
            // second, customizing argument.
            string message = "This converter is not customizable.";
            throw new global::java.lang.UnsupportedOperationException(message);
        }
    }
}
