/*
 * Shared parsing for numeric converters. The two-argument Format calls the three-argument one with
 * Boolean.FALSE as the strict flag. ParseNumber turns a String into a Number of the subclass's
 * type by parsing with the locale, rounding through RoundValue and checking the result against
 * plain rounding. TypeName names the type in error messages. Null input returns null, and any
 * non-String input throws InvalidInputTypeException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Number=java.lang.Number;
using Object=java.lang.Object;
using Boolean=java.lang.Boolean;
using StringBuilder=java.lang.StringBuilder;
using Locale=java.util.Locale;

namespace com.soldetro.common
{
    [SourceFile((string) null)]
    public abstract class NumberConverterBase : NumberConverter
    {
        [Throws(new[] { "com.soldetro.common.ConversionException" })]
        public override abstract object Format(object obj1, object obj2, Locale l);

        protected internal abstract Number RoundValue(Number n);

        protected internal abstract string TypeName();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NumberConverterBase()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new[] { "com.soldetro.common.ConversionException" })]
        public override object Format(object obj, Locale l)
        {
            return Format(obj, (object) Boolean.FALSE, l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new[] { "com.soldetro.common.ConversionException" })]
        protected internal virtual object ParseNumber(object value, Locale l, object strict)
        {
            Number number = null;
            if (value != null)
            {
                var getClass = Object.instancehelper_getClass(value);
                if (getClass == ikvm.@internal.ClassLiteral<java.lang.String>.Value)
                {
                    var parsed = ParseNumber((string) value, l);
                    var rounded = RoundValue(parsed);
                    var truncated = (double) NumberConverter.Truncate(parsed);
                    // Strict mode applies only when strict is a Boolean holding true, and any
                    // other object or null skips it; it rejects input whose Truncate result
                    // differs from the parsed double.
                    if (strict is Boolean && ((Boolean) strict).booleanValue() && truncated != parsed.doubleValue())
                    {
                        var message = new StringBuilder().append("Input string ").append(value).append(" is not a valid integer number.").toString();
                        throw new ConversionException(message);
                    }
                    // Range check: if rounding to the target type differs from plain rounding, the
                    // input did not fit. For Integer, 3000000000 comes back as
                    // Integer.MAX_VALUE, so it is rejected.
                    if ((double) java.lang.Math.round(parsed.doubleValue()) != rounded.doubleValue())
                    {
                        var message = new StringBuilder().append("Input string ").append(value).append(" is out of valid value ").append("range for ").append(TypeName()).append(" value type.").toString();
                        throw new ConversionException(message);
                    }
                    // The subclass-rounded value is returned, so for Integer a non-strict input
                    // parsed as 2.6 yields 3.
                    number = rounded;
                }
                else
                {
                    throw new InvalidInputTypeException("Conversion is not defined for input class: ", getClass);
                }
            }
            return number;
        }
    }
}
