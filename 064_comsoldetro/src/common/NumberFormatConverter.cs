/*
 * A number converter whose Format works in either direction depending on input type: a String is
 * parsed with the locale and returned as a Double, a Double is formatted to text using the
 * locale's plain format with fraction digits configured, null returns null, and any other class
 * throws InvalidInputTypeException carrying that class.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class NumberFormatConverter : NumberConverter
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
	  public NumberFormatConverter()
      {
      }

      [Throws(
        new string[] {"com.soldetro.common.ConversionException"})]
      [MethodImpl(MethodImplOptions.NoInlining)]
	  public override object Format(object obj, global::java.util.Locale l)
      {
        if (obj != null)
        {
          global::java.lang.Class cls = global::java.lang.Object.instancehelper_getClass(obj);
          // The class must match exactly, so other Number types such as Integer fall through to
          // the exception.
          if (cls == ikvm.@internal.ClassLiteral<global::java.lang.String>.Value)
          {
            return new global::java.lang.Double(ParseNumber((string)obj, l).doubleValue());
          }
          if (cls == ikvm.@internal.ClassLiteral<global::java.lang.Double>.Value)
            return ((global::java.text.Format)NumberConverter.ConfigureFractionDigits(GetPlainFormat(l))).format(obj);
          string str = "Conversion is not defined for input class: ";
          global::java.lang.Class cls1 = cls;
          throw new InvalidInputTypeException(str, cls1);
        }
        return null;
      }
	}
}
