/*
 * A plain source–target pair that adds nothing to a spacing model. Equality and hashing depend on
 * its two endpoints, so pairs can be compared or used as keys.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{

    [SourceFile(null)]
    public class EndpointPair : EndpointPair3
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndpointPair(OrientedSegment source, OrientedSegment target)
            : base(source, target)
        {
        }

        /// <summary>
        /// When flag is set, prints the source-minus-target cross-coordinate difference if it is
        /// negative; for example, source 4 and target 9 print -5. Nothing else changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndpointPair(EditableSegment source, EditableSegment target, bool flag)
            : base(source, target)
        {
            if (flag)
            {
                double num = (double)(this.GetSource().GetCrossCoord() - this.GetTarget().GetCrossCoord());
                if (num < 0.0)
                {
                    com.soldetro.util.TSSystem.print(num, 1);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // XOR of the two endpoint hashes. A pair and its swapped pair therefore hash alike,
            // even though equals tells them apart.
            return java.lang.Object.instancehelper_hashCode((object)this.GetSource()) ^ java.lang.Object.instancehelper_hashCode((object)this.GetTarget());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            EndpointPair o = (EndpointPair)obj;
            return (object)o.GetSource() == (object)this.GetSource() && (object)o.GetTarget() == (object)this.GetTarget();
        }

        public override bool Accepts(SpacingModel model, Orientation orientation)
        {
            return false;
        }
    }
}
