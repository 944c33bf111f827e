/*
 * Static helpers for lists and maps: shallow copying, cloning, emptying a map along with the
 * collections it holds, counting elements across a list of lists, and wrapping a list as
 * read-only. CloneList first looks for a public clone method by reflection, using the caller
 * identity that GetCallerId creates lazily. If that lookup or call throws, CloneList falls back to
 * type-specific clone calls and then to a plain copy. CopyList and CloneList both return
 * vector-style results for vector-style inputs where they can.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{

    public class CollectionUtil : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::java.util.List CreateSingletonList(object obj)
        {
            return global::java.util.Collections.singletonList(obj);
        }

/// <summary>
/// Cached caller identity passed to the reflective getMethod and invoke calls in CloneList.
/// </summary>
[global::System.Runtime.CompilerServices.SpecialName]
        private static global::ikvm.@internal.CallerID callerId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::java.util.List CopyList(global::java.util.List l)
        {
            // Vector or TSVector inputs get a TSVector copy and every other list gets a
            // TSArrayList, each presized to l.size(), so l must not be null.
            global::java.util.AbstractList copy = (((l is java.util.Vector) || (l is global::com.soldetro.util.TSVector)) ? ((global::java.util.AbstractList)(new global::com.soldetro.util.TSVector(l.size()))) : ((global::java.util.AbstractList)(new global::com.soldetro.util.TSArrayList(l.size()))));
// Walks the source with ListCursor and adds each element in order, so the copy is shallow and its
// elements are shared with l.
global::com.soldetro.common.ListCursor cursor = new global::com.soldetro.common.ListCursor(l);
while (true)
{
if (!cursor.hasNext())
{
break;
}
((java.util.List)copy).add((object)cursor.next());
}
return copy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearMap(global::java.util.Map m)
        {
// A null map is ignored.
if (m != null)
{
    // Holds the map's monitor for the whole clear, so other code that locks on the same map never
    // sees it half emptied.
    lock (m)
    {
        global::java.util.Iterator keys = m.keySet().iterator();

        while (keys.hasNext())
        {
            // Collection and map values are emptied in place before the outer map is cleared, so
            // anyone else holding them also sees them empty; this goes only one level deep, and
            // other values are left as they are.
            object value = m.get((object)keys.next());
            if (value is java.util.Collection)
            {
                global::java.util.Collection collection = (java.util.Collection)value;
                collection.clear();
            }
            else if (value is java.util.Map)
            {
                global::java.util.Map map = (java.util.Map)value;
                map.clear();
            }
        }

        m.clear();
    }
}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] { "java.lang.CloneNotSupportedException" })]
        public static global::java.util.List CloneList(global::java.util.List l)
        {
// Null in, null out.
if (l == null)
{
    return null;
}
try
{
    // Looks up a public no-argument clone method on the runtime class; each checked exception
    // below is printed and swallowed, leaving the type checks further down as the fallback.
    java.lang.reflect.Method cloneMethod = global::java.lang.Object.instancehelper_getClass((object)l).getMethod("clone", (java.lang.Class[])null, GetCallerId());

    if (cloneMethod != null)
    {
        return (java.util.List)cloneMethod.invoke((object)l, (object[])null, GetCallerId());
    }
}
catch (java.lang.SecurityException exception)
{
    global::com.soldetro.util.TSSystem.printException(exception);
}
catch (java.lang.NoSuchMethodException exception2)
{
    global::com.soldetro.util.TSSystem.printException(exception2);
}
catch (java.lang.IllegalArgumentException exception3)
{
    global::com.soldetro.util.TSSystem.printException(exception3);
}
catch (java.lang.IllegalAccessException exception4)
{
    global::com.soldetro.util.TSSystem.printException(exception4);
}
catch (java.lang.reflect.InvocationTargetException exception5)
{
    global::com.soldetro.util.TSSystem.printException(exception5);
}

// The fallbacks use each known list type's own clone, and any other list becomes a new TSArrayList
// holding the same elements.
if (l is java.util.ArrayList)
{
    return (java.util.List)((java.util.ArrayList)l).clone();
}
if (l is java.util.Vector)
{
    return (java.util.List)((java.util.Vector)l).clone();
}
if (l is global::com.soldetro.util.TSVector)
{
    return (java.util.List)((global::com.soldetro.util.TSVector)l).clone();
}
if (l is global::com.soldetro.util.TSArrayList)
{
    return (java.util.List)((global::com.soldetro.util.TSArrayList)l).clone();
}

return new global::com.soldetro.util.TSArrayList((global::java.util.Collection)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CollectionUtil()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CountElements(global::java.util.List l)
        {
// Treats l as a list of lists and sums their sizes, e.g. [[a,b],[c]] gives 3; a null l gives 0,
// and every element must be a List.
int count = 0;
if (l != null)
{
    global::java.util.Iterator lists = l.iterator();

    while (lists.hasNext())
    {
        count += ((global::java.util.List)(object)lists.next()).size();
    }
}

return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::java.util.List AsUnmodifiable(global::java.util.List l)
        {
// An IObjectList supplies its own read-only view; other lists get the standard unmodifiable
// wrapper, which still reflects later changes made to l.
if (l is global::com.soldetro.common.IObjectList)
{
    return ((global::com.soldetro.common.IObjectList)l).unmodifiableList();
}

return global::java.util.Collections.unmodifiableList(l);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        private static global::ikvm.@internal.CallerID GetCallerId()
        {
// Created on first use and reused on later calls.
if (CollectionUtil.callerId == null)
{
    CollectionUtil.callerId = new global::com.soldetro.common.CollectionUtil.CallerIdImpl();
}

return CollectionUtil.callerId;
        }

        /// <summary>
        /// Empty CallerID subclass; its single cached instance is what CloneList passes to the
        /// reflective calls.
        /// </summary>
        private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
