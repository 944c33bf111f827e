/*
 * Converts between a delimited string and a list of strings in either direction. Splitting turns a
 * string into a TSArrayList of its non-empty pieces. Joining converts each list element to a
 * string through ConverterRegistry and concatenates the results with the delimiter between them.
 * The one-value Format takes its delimiter from the constructor, and the two-value Format takes it
 * from its second argument on each call. Null input gives null, and input that is neither a String
 * nor a java.util.List raises InvalidInputTypeException.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class StringListConverter : ConverterBase
    {
        /// <summary>
        /// The delimiter used by the locale-only Format overload; only the constructor sets it.
        /// </summary>
        private string separator;

        public const char DefaultSeparator = ';';

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringListConverter(string str) : base()
        {
            separator = str;
        }

        /// <summary>
        /// Shared worker for both Format overloads. The delimiter is matched as literal text, and
        /// the locale is used only when converting list elements.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                "com.soldetro.common.InvalidInputTypeException"
            })]
        private object Convert(object input, string delimiter, java.util.Locale locale)
        {
            object result = null;
            if (input != null)
            {
                java.lang.Class inputClass = java.lang.Object.instancehelper_getClass(input);
                if (inputClass == ikvm.@internal.ClassLiteral<string>.Value)
                {
                    com.soldetro.util.TSArrayList list = new com.soldetro.util.TSArrayList();
                    // A null delimiter skips splitting, so the result is an empty list rather than
                    // one holding the whole input.
                    if (delimiter != null)
                    {
                        delimiter = global::java.lang.String.instancehelper_replaceAll(delimiter, "\\\\", "\\\\\\\\");
                        // Wrapping the delimiter in \Q and \E makes split treat characters such as
                        // "." or "|" literally instead of as regex syntax.
                        string[] parts = global::java.lang.String.instancehelper_split((string)input, new java.lang.StringBuilder().append("\\Q").append(delimiter).append("\\E").toString());
                        int index = 0;
                        while (index < parts.Length)
                        {
                            // Empty pieces are dropped. With ";", the input ";a;;b" splits into
                            // "", "a", "", "b" and yields the list [a, b].
                            if (global::java.lang.String.instancehelper_length(parts[index]) != 0)
                            {
                                ((global::java.util.List)list).@add((object)parts[index]);
                            }
                            index++;
                        }
                    }
                    result = list;
                }
                else if (input is global::java.util.List)
                {
                    string joined = "";
                    // This branch is reached through an "is" test, so any java.util.List
                    // implementation is accepted, unlike the exact-class check used for String.
                    global::java.util.List items = (global::java.util.List)input;
                    global::java.util.Iterator iterator = items.iterator();
                    while (iterator.hasNext())
                    {
                        object item = iterator.next();
                        string text;
                        try
                        {
                            // Each element goes through the registry's conversion to string with
                            // the caller's locale, so any element type the registry handles can be
                            // joined.
                            text = (string)global::com.soldetro.common.ConverterRegistry.Convert(item, ikvm.@internal.ClassLiteral<string>.Value, locale);
                        }
                        catch (ConversionException)
                        {
                            // A failed element conversion is rethrown as InvalidInputTypeException
                            // naming that element's class.
                            string itemMessage = "Input list includes non String-convertible object: ";
                            throw new InvalidInputTypeException(itemMessage, java.lang.Object.instancehelper_getClass(item));
                        }
                        // Elements that convert to null are skipped and add no delimiter.
                        if (text != null)
                        {
                            // The first piece is taken as is, and each later piece is preceded by
                            // the delimiter: ["a", "b", "c"] with ";" gives "a;b;c". An empty
                            // result so far also counts as first, so a leading "" adds no
                            // delimiter.
                            if (global::java.lang.String.instancehelper_length(joined) == 0)
                            {
                                joined = text;
                            }
                            else
                            {
                                joined = new java.lang.StringBuilder().append(joined).append(delimiter).append(text).toString();
                            }
                        }
                    }
                    // An empty list yields "", not null.
                    result = joined;
                }
                else
                {
                    string message = "Conversion is not defined for input class: ";
                    throw new InvalidInputTypeException(message, inputClass);
                }
            }
            return result;
        }

        /// <summary>
        /// The default constructor uses ";" as the delimiter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringListConverter() : this(global::java.lang.String.valueOf(';'))
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                "com.soldetro.common.ConversionException"
            })]
        public override object Format(object obj, global::java.util.Locale l)
        {
            // Uses the delimiter fixed at construction.
            return Convert(obj, separator, l);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
                "com.soldetro.common.ConversionException"
            })]
        public override object Format(object obj1, object obj2, global::java.util.Locale l)
        {
            // The second argument is the delimiter for this call only. It is cast to string, so a
            // non-string value raises InvalidCastException.
            return Convert(obj1, (string)obj2, l);
        }
    }
}
