/*
 * Orders weighted path entries by path length, shortest first, and breaks ties by sequence number,
 * so two entries compare equal only when both values match. For example lengths 3 and 5 give -1,
 * while equal lengths 4 and 4 with sequences 7 and 2 give 1.
 */
using System;

namespace com.soldetro.dotnet
{
    internal class CostComparer : java.lang.Object, java.util.Comparator
    {
        internal SortedPathsResult.GraphLayoutContext owner;
		
        internal CostComparer(SortedPathsResult.GraphLayoutContext context)
        {
            this.owner = context;
        }
        
        public virtual int compare(object arg_1, object arg_2)
        {
            WeightedEntry entry1 = (WeightedEntry)arg_1;
            WeightedEntry entry2 = (WeightedEntry)arg_2;
            if (entry1.GetPathLength() < entry2.GetPathLength())
            {
                return -1;
            }
            if (entry1.GetPathLength() > entry2.GetPathLength())
            {
                return 1;
            }
            if (entry1.GetSequence() < entry2.GetSequence())
            {
                return -1;
            }
            if (entry1.GetSequence() > entry2.GetSequence())
            {
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// Equality is identity-based through the Java object helper.
        /// </summary>
        bool java.util.Comparator.equals(object obj)
        {
            return java.lang.Object.instancehelper_equals(this, obj);
        }
    }
}
