/*
 * Converts between text and long values, choosing the direction from the input's runtime class. A
 * String is parsed by the base class's ParseNumber with the locale and the second argument. A
 * java.lang.Long is formatted to text with the locale's plain format. Null input gives null.
 */
namespace com.soldetro.common {
public class LongFormatConverter : global::com.soldetro.common.NumberConverterBase {
    
    public LongFormatConverter() {
    }
    
    [global::IKVM.Attributes.Throws(new string[] { "com.soldetro.common.ConversionException" })]
    public override object Format(object obj1, object obj2, global::java.util.Locale loc) {
        object result = null;
        if (obj1 != null)
        {
            global::java.lang.Class @class = global::java.lang.Object.instancehelper_getClass(obj1);
            // Class objects are compared by reference, so only exact String or Long instances
            // match; an Integer or Double input takes the exception branch.
            if (((object)@class) == (object)global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value)
            {
                result = this.ParseNumber(obj1, loc, obj2);
            }
            else if (((object)@class) == (object)global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value)
            {
                result = this.GetPlainFormat(loc).format(((global::java.lang.Long)obj1).longValue());
            }
            else
            {
                throw new global::com.soldetro.common.InvalidInputTypeException("Conversion is not defined for input class: ", @class);
            }
        }
        return result;
    }
    
    protected internal override global::java.lang.Number RoundValue(global::java.lang.Number number)
    {
        // Rounds through a double with Math.round, which rounds halves up: 2.5 becomes 3 and -2.5
        // becomes -2. Magnitudes above 2^53 may not pass through the double exactly.
        return new global::java.lang.Long(global::java.lang.Math.round(number.doubleValue()));
    }
    
    protected internal override string TypeName() {
        return "Long";
    }

}

}
