using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Number=java.lang.Number;
using Object=java.lang.Object;
using Boolean=java.lang.Boolean;
using StringBuilder=java.lang.StringBuilder;
using Locale=java.util.Locale;

namespace com.soldetro.common
{
    /// <summary>
    /// Shared string parsing for number converters; subclasses set the target type's rounding and
    /// name used in errors.
    /// </summary>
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
            // The two-argument form never demands an exact integer: it passes FALSE as the
            // strictness flag.
            return Format(obj, (object) Boolean.FALSE, l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new[] { "com.soldetro.common.ConversionException" })]
        protected internal virtual object ParseNumber(object obj1, Locale l, object obj2)
        {
            Number number = null;
            if (obj1 != null)
            {
                var getClass = Object.instancehelper_getClass(obj1);
                if (getClass == ikvm.@internal.ClassLiteral<java.lang.String>.Value)
                {
                    var number2 = ParseNumber((string) obj1, l);
                    var number3 = RoundValue(number2);
                    var truncated = (double) NumberConverter.Truncate(number2);
                    // In strict mode a fractional value such as "2.5" is rejected, not rounded.
                    if (obj2 is Boolean && ((Boolean) obj2).booleanValue() && truncated != number2.doubleValue())
                    {
                        var str = new StringBuilder().append("Input string ").append(obj1).append(" is not a valid integer number.").toString();
                        throw new ConversionException(str);
                    }
                    // Range check: if rounding to the target type differs from plain rounding, the
                    // input did not fit. For Integer, 3000000000 comes back as
                    // Integer.MAX_VALUE, so it is rejected.
                    if ((double) java.lang.Math.round(number2.doubleValue()) != number3.doubleValue())
                    {
                        var str2 = new StringBuilder().append("Input string ").append(obj1).append(" is out of valid value ").append("range for ").append(TypeName()).append(" value type.").toString();
                        throw new ConversionException(str2);
                    }
                    // The rounded value is returned, so "2.6" gives 3 when not strict.
                    number = number3;
                }
                else
                {
                    var str3 = "Conversion is not defined for input class: ";
                    var obj3 = getClass;
                    throw new InvalidInputTypeException(str3, obj3);
                }
            }
            return number;
        }
    }
}
