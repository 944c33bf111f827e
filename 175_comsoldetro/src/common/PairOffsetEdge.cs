/*
 * A single-segment rule that, for its context's orientation, adds a squared term built from its
 * two stored offsets to an anchored model.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public partial class PairOffsetEdge : ContextRule
    {
        private double firstOffset;

        private double secondOffset;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PairOffsetEdge(EditableSegment segment, double d1, double d2)
            : base(segment)
        {
            firstOffset = (double)d1;
            secondOffset = (double)d2;
        }

        public virtual double GetFirstOffset()
        {
            return firstOffset;
        }

        public virtual double GetSecondOffset()
        {
            return secondOffset;
        }

        /// <summary>
        /// When the orientation matches, model must be an AnchoredModel or the cast throws
        /// InvalidCastException. Otherwise it returns false without touching the model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Accepts(SpacingModel model, Orientation orientation)
        {
            int num = 0;
            if (GetContext().GetOrientationNode() == orientation)
            {
                num = 1;
                ((AnchoredModel)model).AddSquaredTerm(GetContext(), firstOffset, secondOffset);
            }
            return num != 0;
        }
    }
}
