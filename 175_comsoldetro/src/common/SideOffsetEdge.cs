/*
 * A single-segment rule that, when its context's orientation matches, adds an anchored length
 * linking two stored coordinates and the context segment. Which model method is called depends on
 * the constructor used.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public partial class SideOffsetEdge : ContextRule
    {
        private double firstCoordinate;

        private double secondCoordinate;

        /// <summary>
        /// Each constructor sets this: true when the segment came first in the arguments, which
        /// selects the reversed anchored-length call.
        /// </summary>
        private bool contextFirst;

        /// <summary>
        /// Segment in the middle: Accepts later calls AddAnchoredLength(first, context, second),
        /// keeping this argument order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SideOffsetEdge(double d1, EditableSegment segment, double d2) :
            base(segment)
        {
            firstCoordinate = d1;
            secondCoordinate = d2;
            contextFirst = (false);
        }

        /// <summary>
        /// Segment first: Accepts later calls AddReversedAnchoredLength(context, first, second).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SideOffsetEdge(EditableSegment segment, double d1, double d2) :
            base(segment)
        {
            firstCoordinate = d1;
            secondCoordinate = d2;
            contextFirst = (true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Accepts(SpacingModel model, Orientation orientation)
        {
            int num = 0;
            if (GetContext().GetOrientationNode() == orientation)
            {
                if (contextFirst)
                {
                    model.AddReversedAnchoredLength(GetContext(), firstCoordinate, secondCoordinate);
                }
                else
                {
                    model.AddAnchoredLength(firstCoordinate, GetContext(), secondCoordinate);
                }
                num = 1;
            }
            return num != 0;
        }

        public virtual double GetSecondCoordinate()
        {
            return secondCoordinate;
        }

        public virtual double GetFirstCoordinate()
        {
            return firstCoordinate;
        }
    }
}
