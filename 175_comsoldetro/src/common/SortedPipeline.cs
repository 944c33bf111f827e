/*
 * An ItemGroup that also carries the comparator SortingTask sorts its items with; the comparator
 * is null until SetComparator is called.
 */
using System;
using System.Runtime.CompilerServices;

using Comparator_ = java.util.Comparator;

namespace com.soldetro.common
{
    public class SortedPipeline : ItemGroup
    {
        private java.util.Comparator comparator;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SortedPipeline()
        {
            this.comparator = null;
            GC.KeepAlive(this);
        }

        public virtual void SetComparator(java.util.Comparator comparator)
        {
            this.comparator = comparator;
        }

        public virtual java.util.Comparator GetComparator()
        {
            return this.comparator;
        }
    }
}
