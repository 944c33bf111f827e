/*
 * Gives the sorted pipeline an interval for each profile. GetWeight returns its start plus 0.001
 * and GetPenalty returns its end minus 0.001, so start 2 with length 4 yields 2.001 and 5.999.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace com.soldetro.common
{
    internal class ProfileBounds : Object, IWeightProvider
    {
        internal ConstraintAligner owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ProfileBounds(ConstraintAligner aligner)
        {
            this.owner = aligner;
        }

        public virtual double GetWeight(object obj)
        {
            var profile = (Profile)obj;
            return (double)profile.start + 0.001;
        }

        public virtual double GetPenalty(object obj)
        {
            var profile = (Profile)obj;
            return (double)(profile.start + profile.length) - 0.001;
        }
    }
}
