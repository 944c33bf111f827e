/*
 * A source–target edge that, for the source's orientation, adds a coupling with a start offset and
 * an end offset to an anchored model.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public partial class RangeOffsetEdge : EndpointPair3
    {
        private double startOffset;

        private double endOffset;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RangeOffsetEdge(OrientedSegment source, OrientedSegment target, double d1, double d2)
            : base(source, target)
        {
            startOffset = (double)d1;
            endOffset = (double)d2;
        }

        public virtual double GetEndOffset()
        {
            return endOffset;
        }

        public virtual double GetStartOffset()
        {
            return startOffset;
        }

        /// <summary>
        /// Only the source's orientation is checked. On a match, model must be an AnchoredModel or
        /// the cast throws InvalidCastException, and the offsets go in start-then-end order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Accepts(SpacingModel model, Orientation orientation)
        {
            int num = 0;
            if (GetSource().GetOrientationNode() == orientation)
            {
                num = 1;
                ((AnchoredModel)model).AddCoupling(GetSource(), GetTarget(), startOffset, endOffset);
            }
            return num != 0;
        }
    }
}
