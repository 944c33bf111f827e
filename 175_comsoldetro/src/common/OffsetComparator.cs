/*
 * Orders two profiles by the offset needed to place the second after the first, against the offset
 * for the reverse, each adjusted by the profiles' slack. The profile whose forward offset is
 * smaller sorts first.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    internal class OffsetComparator : Object, Comparator
    {
        internal ConstraintAligner owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal OffsetComparator(ConstraintAligner aligner)
        {
            this.owner = aligner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
        {
            var profile = (Profile)first;
            var profile2 = (Profile)second;
            // Example: overlap(a,b) 4 with a.slack 2 and b.slack 1 gives 5; overlap(b,a) 3 with 1
            // - 2 gives 2; since 5 > 2, compare returns 1.
            var forwardOffset = (double)(owner.ComputeOverlap(profile, profile2) + profile.slack - profile2.slack);
            var backwardOffset = (double)(owner.ComputeOverlap(profile2, profile) + profile2.slack - profile.slack);
            if (forwardOffset < backwardOffset)
            {
                return -1;
            }
            if (forwardOffset > backwardOffset)
            {
                return 1;
            }
            return 0;
        }

        bool Comparator.equals(object obj)
        {
            // Equality is identity.
            return Object.instancehelper_equals(this, obj);
        }
    }
}
