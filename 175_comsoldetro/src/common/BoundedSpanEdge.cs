/*
 * Models a source–target edge that carries a limit and a tolerance. When a spacing model asks for
 * the matching orientation, the edge adds a weighted length between its two segments. The
 * three-argument constructor leaves the limit at negative infinity, which the model receives as an
 * unlimited edge. IsWithinLimit compares the current cross-coordinate gap with that limit.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{

    [SourceFile(null)]
    public partial class BoundedSpanEdge : EndpointPair3
    {
        /// <summary>
        /// IsWithinLimit compares this against the target-minus-source cross-coordinate gap;
        /// negative infinity means unlimited.
        /// </summary>
        private double limit;

        private double tolerance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BoundedSpanEdge(OrientedSegment source, OrientedSegment target, double d)
            : base(source, target)
        {
            tolerance = (double)d;
            limit = (double)double.NegativeInfinity;
        }

        /// <summary>
        /// Mind the argument order: d1 becomes the limit and d2 the tolerance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BoundedSpanEdge(OrientedSegment source, OrientedSegment target, double d1, double d2)
            : base(source, target)
        {
            tolerance = (double)d2;
            limit = (double)d1;
        }

        public virtual double GetLimit()
        {
            return limit;
        }

        public virtual double GetTolerance()
        {
            return tolerance;
        }

        /// <summary>
        /// True when target minus source cross coordinate exceeds limit minus d. For example,
        /// source 10, target 25, limit 20 and d 3 give 15 &gt; 17, so the result is false. With the
        /// default negative-infinity limit, any finite gap passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsWithinLimit(double d)
        {
            return GetTarget().GetCrossCoord() - GetSource().GetCrossCoord() > limit - (double)d;
        }

        public virtual void SetTolerance(double d)
        {
            tolerance = (double)d;
        }

        public virtual void SetLimit(double d)
        {
            limit = (double)d;
        }

        /// <summary>
        /// Adds nothing and returns false unless the source's orientation node is the given
        /// orientation object. Any infinite limit, positive or negative, reaches the model as
        /// negative infinity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Accepts(SpacingModel model, Orientation orientation)
        {
            if (GetSource().GetOrientationNode() == orientation)
            {
                // An unlimited edge sends negative infinity first and the tolerance second,
                // matching the order used for a finite limit.
                if (java.lang.Double.isInfinite(limit))
                {
                    model.AddWeightedLength(GetSource(), GetTarget(), double.NegativeInfinity, tolerance);
                }
                else
                {
                    // Finite limit: the limit goes first, then the tolerance.
                    model.AddWeightedLength(GetSource(), GetTarget(), limit, tolerance);
                }
                return true;
            }
            return false;
        }
    }
}
