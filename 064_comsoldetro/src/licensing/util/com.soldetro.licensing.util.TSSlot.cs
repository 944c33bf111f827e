/*
 * Base class for slots that keeps an index, a valid-after time, a last access time and a socket
 * label, and derives timeout and eviction state from the current clock in milliseconds. Subclasses
 * decide when a slot is free and how it renders and compares. The eviction protection period is
 * one static value shared by all slots.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.licensing.util
{

    [global::IKVM.Attributes.Implements(new string[] { "java.lang.Comparable" })]
    public abstract class TSSlot : global::java.lang.Object, global::java.lang.Comparable
    {
        public static long DEFAULT_EVICT_PROTECTION_PERIOD;

        public static long getEvictProtectedPeriod()
        {
            return TSSlot.evictProtectedPeriod;
        }

        public static void setEvictProtectedPeriod(long l)
        {
            TSSlot.evictProtectedPeriod = l;
        }

        public virtual int getIndex()
        {
            return index;
        }

        public virtual long getLastAccessed()
        {
            return lastAccessed;
        }

        public virtual long getValidAfter()
        {
            return validAfter;
        }

        public abstract bool isFree();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isEvictable()
        {
            // Evictable means occupied and last accessed at least the protection period ago; e.g.
            // last access 1000 with period 500 becomes evictable once the clock passes 1500.
            long num = getLastAccessed() + TSSlot.evictProtectedPeriod;
            return ((isFree() || num >= global::java.lang.System.currentTimeMillis()) ? false : true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isInTimeOut()
        {
            long num = global::java.lang.System.currentTimeMillis();
            // In timeout while the clock is strictly before validAfter; at exactly validAfter the
            // slot counts as usable.
            return (num < getValidAfter());
        }

        public virtual void setLastAccessed(long l)
        {
            lastAccessed = l;
        }

        public virtual void setValidAfter(long l)
        {
            validAfter = l;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSSlot()
        {
        }

        public virtual void setSocketLabel(string str)
        {
            socketLabel = str;
        }

        public abstract string toHtml();

        public abstract int CompareTo(object obj);

        internal int index;

        internal long validAfter;

        internal long lastAccessed;

        internal string socketLabel;

        // Sentinel last access time for a slot with no recorded access.
        public const long NEVER_ACCESSED = -9223372036854775807L;

        // Copied from DEFAULT_EVICT_PROTECTION_PERIOD once, when the type is initialized; after
        // that only setEvictProtectedPeriod changes it.
        private static long evictProtectedPeriod = DEFAULT_EVICT_PROTECTION_PERIOD;
    }
}
