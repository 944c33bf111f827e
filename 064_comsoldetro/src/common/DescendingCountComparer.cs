/*
 * Orders objects by the integer score that a NodeGroupingAlgorithm keeps for them, highest score
 * first, so a list sorted with it has its best-scoring group roots at the front.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace com.soldetro.common
{
    internal class DescendingCountComparer : java.lang.Object, java.util.Comparator
    {
        internal NodeGroupingAlgorithm Owner;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DescendingCountComparer(NodeGroupingAlgorithm owner)
        {
            Owner = owner;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
        {
            // Both arguments need an Integer entry in the owner's scores map. RankGroups writes
            // one for every node it leaves in groupRoots before sorting.
            int firstCount = ((java.lang.Integer)NodeGroupingAlgorithm.GetScores(Owner).@get(first)).intValue();
            int secondCount = ((java.lang.Integer)NodeGroupingAlgorithm.GetScores(Owner).@get(second)).intValue();
            if (firstCount > secondCount)
            {
                return -1;
            }
            else if (firstCount < secondCount)
            {
                return 1;
            }
            return 0;
        }

        [global::IKVM.Attributes.HideFromJava]
        bool java.util.Comparator.equals(object other)
        {
            return java.lang.Object.instancehelper_equals((object)this, other);
        }
    }
}
