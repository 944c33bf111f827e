/*
 * Converts between a single value and a list: a List becomes its first element, or null when it is
 * empty, and any other object, null included, becomes a new one-element list holding it.
 * ConverterRegistry registers it as the Object→List fallback, which serves both directions of that
 * pair.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace com.soldetro.common
{
    public class FirstItemConverter : com.soldetro.common.ConverterBase2
    {
        public override object Format(object obj)
        {
            object result = null;
            if (obj is global::java.util.List)
            {
                global::java.util.List list = (global::java.util.List)obj;
                if (list.isEmpty() == false)
                {
                    result = list.get(0);
                }
            }
            else
            {
                global::com.soldetro.util.TSArrayList wrapper = new global::com.soldetro.util.TSArrayList(1);
                ((global::java.util.List)wrapper).add(obj);
                result = wrapper;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FirstItemConverter()
        {
        }

        /// <summary>
        /// The argument is ignored, so both Format overloads give the same result.
        /// </summary>
        public override object Format(object obj, object argument)
        {
            return Format(obj);
        }
    }
}
