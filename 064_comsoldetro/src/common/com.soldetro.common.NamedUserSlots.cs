/*
 * Keeps a maximum named-user slot count for each feature set and renders the counts as sorted
 * text. Counts live in a HashMap keyed by feature set, and GetFeatureSets returns those keys
 * sorted with FeatureIdComparer. toString builds one entry per key that also carries the shared
 * user-slot timeout and the eviction protection period. GetText supplies the element name that
 * SlotSetXmlWriter uses for this set.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{

    [global::IKVM.Attributes.Implements(new string[] { "com.soldetro.common.ITextProvider" })]
    public sealed class NamedUserSlots : global::java.lang.Object, ITextProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::java.util.List GetFeatureSets()
        {
// Copies the keys into a new list so sorting leaves the map untouched; changing the result does
// not affect the counts.
global::java.util.LinkedList list = new global::java.util.LinkedList((java.util.Collection)counts.keySet());
global::com.soldetro.licensing.util.TSSort.sort((java.util.List)list, (java.util.Comparator)new global::com.soldetro.common.FeatureIdComparer(this));
return (java.util.List)list;
        }

        private java.util.Map counts;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount(global::com.soldetro.licensing.TSFeatureSet tsfs)
        {
// A feature set with no entry counts as 0.
global::java.lang.Integer integer = (global::java.lang.Integer)counts.get((object)tsfs);
if (integer == null)
{
    return 0;
}
return integer.intValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NamedUserSlots()
        {
counts = new java.util.HashMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCount(global::com.soldetro.licensing.TSFeatureSet tsfs, int i)
        {
// Replaces any earlier count stored for the same feature set.
counts.put((object)tsfs, new global::java.lang.Integer(i));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            global::java.util.LinkedList linkedList = new global::java.util.LinkedList();
java.util.Iterator featureSets = GetFeatureSets().iterator();

while (featureSets.hasNext())
{
    global::com.soldetro.licensing.TSFeatureSet tsfs = (global::com.soldetro.licensing.TSFeatureSet)featureSets.next();
    // Each entry reads featureSet-count-timeout-evictProtection, using the user-slot timeout; e.g.
    // a count of 2 with periods 30000 and 5000 ends in -2-30000-5000.
    linkedList.add((object)new java.lang.StringBuilder().append((object)tsfs).append("-").append(GetCount(tsfs)).append("-").append(global::com.soldetro.licensing.util.TSUserSlot.getTimeOutPeriod()).append("-").append(global::com.soldetro.licensing.util.TSSlot.getEvictProtectedPeriod()).toString());
}

// The strings are sorted again as plain text, so the final order can differ from the comparer
// order used above.
global::com.soldetro.licensing.util.TSSort.sort((java.util.List)linkedList);
return linkedList.toString();
        }

        public string GetText()
        {
            return "namedUsers";
        }
    }
}
